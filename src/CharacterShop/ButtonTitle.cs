// A tab's title button in the shop, setting and top-run screens: the chosen tab is lit (its highlight on, full colour,
// its larger font), the others are dimmed.
using UnityEngine;
using UnityEngine.UI;

public class ButtonTitle : MonoBehaviour
{
    public Text _text;
    public GameObject _highlight;

    // fontSize 0 keeps the current size.
    public void Enable(int fontSize = 0)
    {
        Set(true, fontSize);
    }

    public void Disable(int fontSize = 0)
    {
        Set(false, fontSize);
    }

    void Set(bool chosen, int fontSize)
    {
        _highlight.SetActive(chosen);
        if (fontSize > 0) _text.fontSize = fontSize;
        _text.color = new Color(1f, 1f, 1f, chosen ? 1f : 0.5f);
    }
}
