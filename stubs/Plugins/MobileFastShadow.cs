// Stand-in for taecg's MobileFastShadow, written from the game's calls (MainCharacter turns its object on and off): a blank shadow component.
using UnityEngine;

namespace taecg.tools.mobileFastShadow
{
    public class MobileFastShadow : MonoBehaviour
    {
    }
}
