// Stand-in for the Standard Assets image effect Bloom (UnityStandardAssets.ImageEffects), written from the game's calls: it only holds its intensity; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
        public float bloomIntensity;
    }
}
