/*
 * Singleton that shows a trick-shot banner: PlayAnim sets the label and restarts the animation on
 * layer 0 from its start.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectTrickShot : MonoBehaviour
{
    public static EffectTrickShot _this;
    public Animator animator;
    public Text Text;
    private void Awake()
    {
        _this = this;
    }
    public void PlayAnim(string text)
    {
        Text.text = text;
        animator.Play("EffectTrickShot",0,0);
    }
}
