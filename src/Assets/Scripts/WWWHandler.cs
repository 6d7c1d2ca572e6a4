// Downloads an image by its url into a UI Image (the cross-promotion banner and icon). Lives on a root of the loading
// scene and is kept across scenes.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WWWHandler : MonoBehaviour
{
    public static WWWHandler _this;

    void Awake()
    {
        if (_this != null && _this != this)
        {
            Destroy(gameObject);
            return;
        }
        _this = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadUrlToImage(string url, Image image)
    {
        StartCoroutine(Download(url, image));
    }

    IEnumerator Download(string url, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone && www.bytesDownloaded > 0)
        {
            image.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
