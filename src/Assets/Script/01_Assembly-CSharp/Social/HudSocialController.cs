/*
 * Drives the social panel, which shows either a login prompt or a scrolling friend list and is
 * reachable through the static Instance. Start hides the panel. InitSocial picks the view from
 * network reachability and the saved login flag and creates the row list. InitFriendList then
 * shows the panel, clears old rows and asks SocialController to sort scores. SetIn and SetOut
 * slide and fade the whole panel in and out with LeanTween.
 */
using UnityEngine;
using UnityEngine.UI ;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;



    public class HudSocialCotroller : MonoBehaviour
    {
        public static HudSocialCotroller Instance;
        public RectTransform _rectLogin;
        
        public ScrollRect _rectFriend;
        public RectTransform _content;
        
        public FriendInterface _friendItem;


        /// <summary>
        /// Created by InitSocial, so it is null until that runs.
        /// </summary>
        List<FriendInterface> _listFriend ; 
        bool _isUdpate = false;

        public bool _firstInit = true;

        private void Awake()
        {
            Instance = this;
            _firstInit = true;
        }


        private void Start() 
        {
          // The panel starts hidden and fully transparent; InitFriendList and SetIn reactivate it.
          this.gameObject.SetActive(false);
          this.gameObject.GetComponent<CanvasGroup>().alpha = 0 ;
        }
        private int _currentIndex = 0;
        public void InitSocial()
        {

            // With no network both views are hidden and the alpha is left as it was.
            if( Application.internetReachability == NetworkReachability.NotReachable )
            {
                _rectLogin . gameObject.SetActive(false);
                _rectFriend.gameObject.SetActive(false);
            }
            else 
            {
                if (SaveGame._this.dataSaveDetail._isLoginFB)
                {
                    _rectLogin.gameObject.SetActive(false);
                    _rectFriend.gameObject.SetActive(true);
                    _isUdpate = true;
                    

                  
                }
                else
                {
                    _rectLogin.gameObject.SetActive(true);
                    _rectFriend.gameObject.SetActive(false);
                    // Only the login view forces full alpha here; the friend view waits for
                    // InitFriendList to fade it in.
                    this.gameObject.GetComponent<CanvasGroup>().alpha = 1 ;
                }
            }
           

            _listFriend = new List<FriendInterface>();

        }
    string TrimName(string name)
    {

        StringBuilder sb = new StringBuilder();
        // Names longer than nine characters keep their first nine plus an ellipsis, so
        // "abcdefghijkl" becomes "abcdefghi...".
        if( name.Length > 9 )
        {
            string str = name.Substring(0,9);
            sb.Append(str);
            sb.Append("...");
        }
        else  sb.Append(name);
        return sb.ToString();

        
    }


        public void InitFriendList()
        {


            if(!this.gameObject.activeSelf )
                this.gameObject.SetActive( true );

            // Only the first call after Awake fades the panel in over 0.35 seconds; later calls
            // keep the current alpha.
            if( _firstInit )
            {

                    LeanTween.alphaCanvas(this.gameObject.GetComponent<CanvasGroup>(), 1.0F, 0.35F);
                    _firstInit = false ;
            }
            ClearAllFriend();


            SocialController.Instance.SortTopScore();

            // With fewer than five rows, horizontal scrolling is turned off.
            if( _listFriend.Count < 5 )
            {
                _rectFriend.horizontal = false;
            }
            else 
            {
                _rectFriend.horizontal = true ;
            }
        }


        float GetWorldCornersWidth( RectTransform obj)
        {
            // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that
            // order, so corners 2 and 0 give the world-space width.
            Vector3[] corners = new Vector3[4];
                   obj.GetWorldCorners(corners);
            float width = corners[2].x - corners[0].x; 
            return width ;
        }
      
        IEnumerator DownloadAvatar(Image avatar,string url,float time)
        {
            

            // Waits time seconds before the request starts, so several calls can be staggered.
            yield return new WaitForSeconds(time);

            WWW www = new WWW( url );
            
            yield return www ;
            
            // The sprite spans the whole texture with a centered pivot; any failure while building
            // it is logged and the avatar keeps its old sprite.
            if ( www.isDone && www.bytesDownloaded > 0 )
            {
                try 
                {
                    
                    avatar.sprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width, www.texture.height),new Vector2(0.5F,0.5F)) ;
                    
                }
                catch(System.Exception e)
                {

                    Debug.Log("DownloadAvatar: "+e.ToString());
                }

                
            }
            
        }


        void ClearAllFriend()
        {

            if( _listFriend != null )
            {
                // Walks backwards so RemoveAt never shifts an entry that has not been visited yet;
                // Destroy takes effect at the end of the frame.
                for( int i = _listFriend.Count -1 ; i >= 0 ; i--)
                {
                    Destroy(_listFriend[i].gameObject);
                    _listFriend.RemoveAt(i);
                }
                _listFriend.Clear();
            }
        }



         public void SetIn() 
        {
            // SetIn does nothing until the tutorial is complete.
            if( SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete )
            {
                if (!gameObject.activeSelf) gameObject.SetActive(true);
                StartCoroutine(PlayIn());
                
            }
            
        }
        
        public void SetOut() 
        {
            if (gameObject.activeSelf)
            {
          
                // The object stays active after the fade-out; only its alpha and position change.
                StartCoroutine(PlayOut());
            }
        }

        private IEnumerator PlayIn()
        {
            var rect = transform.GetComponent<RectTransform>();
            var pos = rect.anchoredPosition;
            // Starts 100 above the current position and slides to a fixed y of -36, so from y =
            // -36 it moves from 64 back to -36 over 0.35 seconds.
            pos.y += 100f;
            rect.anchoredPosition = pos;
            LeanTween.value(gameObject, rect.anchoredPosition.y, -36, 0.35f)
                .setOnUpdate((float val) =>
                {
                    rect.anchoredPosition = new Vector2( rect.anchoredPosition.x, val );
                });
            gameObject.GetComponent<CanvasGroup>().alpha = 0;
            LeanTween.alphaCanvas(gameObject.GetComponent<CanvasGroup>(), 1, 0.35f);
            yield return new WaitForSeconds(0.35f);
            gameObject.GetComponent<CanvasGroup>().alpha = 1;

             _isUdpate = true;
          
        }

        private IEnumerator PlayOut()
        {
            _isUdpate  = false ;
            var rect = transform.GetComponent<RectTransform>();
            var pos = rect.anchoredPosition;
            // Slides up 100 from wherever the panel is while fading to transparent.
            pos.y += 100f;
            LeanTween.value(gameObject, rect.anchoredPosition.y, pos.y, 0.35f)
                .setOnUpdate((float val) =>
                {
                    rect.anchoredPosition = new Vector2( rect.anchoredPosition.x, val );
                });
            gameObject.GetComponent<CanvasGroup>().alpha = 1;
            LeanTween.alphaCanvas(gameObject.GetComponent<CanvasGroup>(), 0, 0.35f);
            yield return new WaitForSeconds(0.35f);
            gameObject.GetComponent<CanvasGroup>().alpha = 0;
        
        }





    }
