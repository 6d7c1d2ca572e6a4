// The developer's ad test popup (its buttons are TestAds' handlers), opened from the main menu's test button.
using UnityEngine;

public class HudTestAds : MonoBehaviour
{
    public void OpenPopup()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
}
