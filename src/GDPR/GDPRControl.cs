/*
 * Fades a consent panel in and out with DOTween, opens the terms and privacy pages, and starts a
 * Facebook login. Awake publishes the static instance. Start fetches the CanvasGroup that PlayIn
 * and PlayOut need, so it must run before either of them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GDPRControl : MonoBehaviour
{
    public RectTransform _rectTransform;
    public Button _loginFBBtn;
    public Image _imgBg;
    public Text _version;
    private CanvasGroup _canvasGroup;

    public static GDPRControl instance;

    private void Awake()
    {
        instance = this;

    }
    // Start is called before the first frame update
    void Start()
    {
        _canvasGroup = _rectTransform.GetComponent<CanvasGroup>();
    }


    public void PlayIn(Sprite _backgroundImg, string version)
    {
        _version.text = version;
        _imgBg.sprite = _backgroundImg;
        _canvasGroup.DOFade(1f, 0.5f);
        // The fade to alpha 1 over 0.5 s starts from whatever alpha the group already has.
        _canvasGroup.gameObject.SetActive(true);
    }
    public void PlayOut()
    {
        // Resetting alpha to 1 makes the fade-out always start from fully opaque; the object is
        // deactivated only when the tween completes.
        _canvasGroup.alpha = 1;
        _canvasGroup.DOFade(0f, 0.5f).OnComplete(()=>{
            _canvasGroup.gameObject.SetActive(false);
        });
    }

    public void OnClickTermOfSerivce (){
        // The default link is used when the remote setting is missing.
        string url = RemoteSettings.GetString(RemoteConfigConstant.url_term_of_service,"https://www.gamestudio.example/privacy-policy");
        Application.OpenURL(url);
    }
    public void OnClickPrivacyPolicy (){
        string url = RemoteSettings.GetString(RemoteConfigConstant.url_policy,"https://www.gamestudio.example/privacy-policy");
        Application.OpenURL(url);
    }

    public void OnLoginFacebook()
    {
        // Login starts only when the save data says Facebook is not already logged in.
        if (!SaveGame._this.dataSaveDetail._isLoginFB)
        {
            SocialController.Instance.stateLogin= 1;
            SocialController.Instance.StartCoroutine(SocialController.Instance.ProcessLoginFBInGame());
        }
        
    }
}
