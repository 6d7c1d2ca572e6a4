/*
 * Drives the pet shop screen: a carousel of pet cards the player swipes or taps through, a
 * buy/summon button, and two tab panels (Felix and Skill) that slide in and out. The first InitIn
 * builds the avatar list and a two-card pool, and later shows only re-sync to the saved chosen
 * pet. Swipes in LateUpdate and avatar taps change _currentIndex, a position in
 * _avatarPanel._listAvatar. InitNewPet then fades the visible card out while the other pooled card
 * slides in with the new pet's data. _isPlayEffect and _isAddMany block input while animations
 * run, and PetInterface reads the static Instance to update the price button.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using static GameDesign;
using static GameDesign.FileSkyDance_Pets;
using UnityEngine;
using UnityEngine.UI;


public class HudPetShop : BaseHUDScreen
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; PetInterface writes the buy button texts through it.
    /// </summary>
    public static HudPetShop Instance;

    private Tag _tag;
    /// <summary>
    /// Indexed by (int)Tag in SwitchTag, so element 0 must be the Felix button and element 1 the
    /// Skill button.
    /// </summary>
    public ButtonTitle[] _listTag = new ButtonTitle[2];
    public RectTransform _tagFelix;
    public RectTransform _tagSkill;

    
    [HeaderAttribute("Pet")]
    public HudAvatarPet _avatarPanel;
    /// <summary>
    /// Card pool filled in InitShop with _item plus one clone. The active card is the one on
    /// screen, and the animations pick the first active or first inactive entry.
    /// </summary>
    public List<PetInterface> _listPet;
    public PetInterface _item;
    public Image _iconPrice;
    public Text _strPrice;
    public Text _strPurchase;
    public Button _buyPet;

    /// <summary>
    /// Position of the shown pet in _avatarPanel._listAvatar, not the pet's data index;
    /// GetIndexPetByShop converts it.
    /// </summary>
    [HideInInspector]
    public int _currentIndex;
    /// <summary>
    /// Slot passed to PetInterface.LoadInfo; reset to 0 on each show and set to the skin argument
    /// whenever a card is added.
    /// </summary>
    [HideInInspector]
    public int _slotChoose;
    
    
    [HeaderAttribute("Data")]
    public ListSprite[] _listSpritePetAvatar;
    
    public Sprite _skillCoin;
    public Sprite _skillStar;
    public Sprite _skillLure;

    public UnityEngine.U2D.SpriteAtlas listSprite;

    enum DirecMove { Left_To_Right, Right_To_Left }

    public enum Tag 
    { 
        Felix, 
        Skill
    }
    
    [System.Serializable]
    public class ListSprite
    {
        public Sprite[] _sprite;

    }

    /// <summary>
    /// False until the first InitIn, which does the one-time sprite loading, layout and pool
    /// creation.
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// True while a card swap animation runs; swipes, avatar taps and the buy button are ignored
    /// meanwhile.
    /// </summary>
    private bool _isPlayEffect;
    private bool _isAddMany;
    /// <summary>
    /// LateUpdate only handles swipes while this is 0.
    /// </summary>
    private int _type;

    void Awake()
    {
        Instance = this;
        _listPet = new List<PetInterface>();
        // One ListSprite per saved pet, filled by LoadSpriteBG on the first InitIn.
        _listSpritePetAvatar = new ListSprite[SaveGame._this.dataSaveDetail._listPet.Count];
    }

    public override void InitIn()
    {
     
        if (!isInited)
        {
            LoadSpriteBG();
            // iPhone X gets a different layout for the buy button and avatar panel; iPad and other
            // devices keep the scene layout.
            if (DeviceSpecific.IphoneX())
            {
                _buyPet.transform.localPosition = new Vector2(-179.0f, -120.0f);
                _avatarPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 12.0f);
                
                float xPos = _buyPet.GetComponent<RectTransform>().anchoredPosition.x;
                float yPos = _buyPet.GetComponent<RectTransform>().anchoredPosition.y;
                // Shifts the buy button 175 right and 50 down from the anchored position it has
                // after the previous lines.
                _buyPet.GetComponent<RectTransform>().anchoredPosition = new Vector2(xPos + 175f, yPos -50f);
            }
            else if (DeviceSpecific.Ipad())
            {
                
            }
            isInited = true;
            InitShop();
        }
        else
        {
            // Later shows re-sync to the saved chosen pet and animate its card in instead of
            // rebuilding the pool.
            _currentIndex = GetIndexPetByDes(SaveGame._this.GetIndexPetChoosing());
            _slotChoose = 0;
            InitNewPet(GetIndexPetByShop(_currentIndex));
            ChangePet(SaveGame._this.GetIndexPetChoosing(), true);
        } 
        // Both panels are hidden first because the non-animated SwitchTag only activates the
        // selected one.
        _tagFelix.gameObject.SetActive(false);
        _tagSkill.gameObject.SetActive(false);
        SwitchTag(Tag.Felix, false);
    }

    public override void InitOut()
    {
    }


    /// <summary>
    /// Loads one avatar sprite per saved pet from the atlas, using the avatar name
    /// HudCharacter3dModel gives for that index; each entry's array has length 1.
    /// </summary>
    void LoadSpriteBG()
    {
        for (int i = 0, imax = SaveGame._this.dataSaveDetail._listPet.Count; i < imax; i++)
        {
            _listSpritePetAvatar[i] = new ListSprite();
            _listSpritePetAvatar[i]._sprite = new Sprite[1];

            _listSpritePetAvatar[i]._sprite[0] = listSprite.GetSprite(HudCharacter3dModel._this.GetPetAvatar(i));
        }
    }

    public static Sprite SetSpriteAvatar(int indexPet, UnityEngine.U2D.SpriteAtlas list)
    {
        StringBuilder str = new StringBuilder();
        str.AppendFormat(HudCharacter3dModel._this.GetPetAvatar(indexPet));
        return list.GetSprite(str.ToString());
    }

    /// <summary>
    /// Reads the cache built by LoadSpriteBG; indexSkin must be 0 since each entry holds a single
    /// sprite.
    /// </summary>
    public Sprite SetSpriteAvatar(int indexChar, int indexSkin)
    {
        return _listSpritePetAvatar[indexChar]._sprite[indexSkin];
    }

    /// <summary>
    /// Maps a carousel position to the pet data index stored on that avatar.
    /// </summary>
    public int GetIndexPetByShop(int indexShop)
    {
        return _avatarPanel._listAvatar[indexShop]._index;
    }

    public int GetIndexPetByShop()
    {
        return _avatarPanel._listAvatar[_currentIndex]._index;
    }

    /// <summary>
    /// Reverse of GetIndexPetByShop: returns the first carousel position whose avatar has this data
    /// index, or 0 when none matches, for example for -1.
    /// </summary>
    public int GetIndexPetByDes(int indexDes)
    {
        int index = 0;
        for (int i = 0; i < _avatarPanel._listAvatar.Count; i++)
        {
            if (_avatarPanel._listAvatar[i]._index == indexDes)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public void InitShop()
    {
      
        // The avatar list must exist before GetIndexPetByDes searches it.
        _avatarPanel.InitListAvatar();
       
        _currentIndex = GetIndexPetByDes(SaveGame._this.GetIndexPetChoosing());
        // With no chosen pet (-1) the lookup above already fell back to position 0, so storing the
        // first avatar's data index as the chosen pet keeps the two in step.
        if (SaveGame._this.GetIndexPetChoosing() == -1 && _avatarPanel._listAvatar.Count > 0)
        {
            SaveGame._this.dataSaveDetail.indexPetChossing = _avatarPanel._listAvatar[0]._index;
        }
       
        _slotChoose = 0;
        SwitchTag(Tag.Felix, false);

        _listPet.Add(_item);
        _item._model.gameObject.SetActive(true);
        // Runs once, so the pool holds exactly two cards that take turns being the outgoing and
        // the incoming card.
        for (int j = 1; j < 2; j++)
        {
            PetInterface item = (PetInterface)Instantiate(_item);
            item.transform.SetParent(_tagFelix.transform, false);
            // The clone gets pet 1's data without a 3D model and stays hidden until AddCharacter
            // uses it.
            item.LoadInfo(j,_slotChoose, false);
            item._model.gameObject.SetActive(false);
            item.gameObject.SetActive(false);
            _listPet.Add(item);
        }

        // _item shows the chosen pet and builds its 3D model, and is moved last among its siblings
        // so it draws on top.
        _item.LoadInfo(SaveGame._this.GetIndexPetChoosing(), _slotChoose, true);
        _item.transform.SetAsLastSibling();
        ChangePet(SaveGame._this.GetIndexPetChoosing(), true);
    }

    public void ChangePet(int indexPet, bool isFirst)
    {
        _avatarPanel.ChangeAvatarCharacterChoosing(indexPet, isFirst);
    }

    public void OnClickButtonBuy()
    {
        // Ignored while a card animation runs or while HudController blocks shop touches.
        if (_isPlayEffect || _isAddMany || !HudController.Instance._canTouchShop) return;
        if (SaveGame._this.dataSaveDetail._listPet[GetIndexPetByShop()]._state == SaveGame.Pets.enumPetState.locked)
        {
            HudController.Instance._canTouchShop = false;
            SheetPets.PropertyDetail i = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[GetIndexPetByShop()];
            
            string title = "Unlock " + i.name;
            string info = "Are you sure you want to unlock " + i.name + "? This cost " + i.star.ToString("n0")+" star.";
            // With enough stars a No/Yes confirmation dialog opens; otherwise PopupDialogStar is
            // called with the price.
            if (SaveGame._this.dataSaveDetail._star >= i.star)
            {
                HudController.Instance.InitDialog(Dialog.TypeDialog.Buy_Pet, title, info, null, null, true, true, "No", "Yes");
            }
            else
            {
                HudController.Instance.PopupDialogStar(i.star);
            }
        }
        else if (SaveGame._this.dataSaveDetail._listPet[GetIndexPetByShop()]._state == SaveGame.Pets.enumPetState.bough)
        {
            // A bought pet becomes the chosen one and the in-game pet is rebuilt, so the button
            // now offers to unsummon it.
            SaveGame._this.SetPetChoosing(GetIndexPetByShop());
            MainCharacter._this.InitPet();
            _strPrice.text = "Unsummon";
        }
        else if (SaveGame._this.dataSaveDetail._listPet[GetIndexPetByShop()]._state == SaveGame.Pets.enumPetState.chossing)
        {
            // Unsummoning writes the state straight back to bough and rebuilds the in-game pet.
            _strPrice.text = "Summon";
            SaveGame._this.dataSaveDetail._listPet[GetIndexPetByShop()]._state = SaveGame.Pets.enumPetState.bough;
            MainCharacter._this.InitPet();
        }
    }

    /// <summary>
    /// Reloads the visible card with the given pet and slot without rebuilding its 3D model; does
    /// nothing if no card is active.
    /// </summary>
    public void ReLoadPet(int index, int slot)
    {
        PetInterface petReLoad = null;
        for (int i = 0; i < _listPet.Count; i++)
        {
            if (_listPet[i].gameObject.activeSelf)
            {
                petReLoad = _listPet[i];
                break;
            }
        }
        if (petReLoad != null)
        {
            petReLoad.LoadInfo(index, slot, false);
        }
    }


    void LateUpdate()
    {
        // A swipe is acted on only after the touch is released, with _type 0 and no animation
        // running; the offset is reset so one release moves at most one pet.
        if (_type == 0 && TouchHudControl.Instance._touchState == CameraControl.TouchState.TOUCH_UP &&
            !_isPlayEffect && !_isAddMany)
        {
            // A drag of more than 10 units to the left (negative offset) goes to the next pet,
            // e.g. offset -25 at position 2 moves to 3; at the last position the offset is cleared
            // and nothing else changes.
            if (TouchHudControl.Instance._offsetMove < -10)
            {
                TouchHudControl.Instance._offsetMove = 0;
                if (_currentIndex < _avatarPanel._listAvatar.Count - 1)
                {
                    _currentIndex += 1;
                    InitNewPet(GetIndexPetByShop(_currentIndex));
                }
            }
            else if (TouchHudControl.Instance._offsetMove > 10)
            {
                TouchHudControl.Instance._offsetMove = 0;
                if (_currentIndex > 0)
                {
                    _currentIndex -= 1;
                    InitNewPet(GetIndexPetByShop(_currentIndex));
                }
            }
        }
    }

    /// <summary>
    /// Fades out and slides away the first active card over 0.5 s, then deactivates it so the pool
    /// search can reuse it. The card ends at 105 (150 * 0.7) for SCROLL_RIGHT, otherwise at -105.
    /// Does nothing if no card is active.
    /// </summary>
    IEnumerator DestoryOldChar(CameraControl.DirectionScroll direc)
    {
        PetInterface item = null;
        for (int i = 0; i < _listPet.Count; i++)
        {
            if (_listPet[i].gameObject.activeSelf)
            {
                item = _listPet[i];
                break;
            }
        }
        if (item != null)
        {
            _isPlayEffect = true;
            item._model.gameObject.SetActive(false);

            LeanTween.alphaCanvas(item._canvasGroup, 0.0f, 0.5f).setEase(LeanTweenType.easeOutQuad);
            int posX = -150;
            if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT)
            {
                posX = 150;
            }
            LeanTween.value(item.gameObject, item._rectTranform.anchoredPosition.x, posX * 0.7f, 0.5f).
                setEase(LeanTweenType.easeOutQuad).
                setOnUpdate(delegate(float val)
                {
                    Vector2 pos = new Vector2(val, item._rectTranform.anchoredPosition.y);
                    item._rectTranform.anchoredPosition = pos;
                });

            yield return new WaitForSeconds(0.5f);
            item.gameObject.SetActive(false);
            _isPlayEffect = false;
        }   
    }
    
    /// <summary>
    /// Waits 0.1 s, then takes the first inactive pool card, which is the other card while the old
    /// one is still fading. It loads the pet with its 3D model and slides from 300 on the opposite
    /// side to 0 over 0.75 s; e.g. SCROLL_RIGHT starts it at -300 while the old card leaves toward
    /// 105.
    /// </summary>
    IEnumerator AddCharacter(int indexPet, int skin, CameraControl.DirectionScroll direc)
    {
        _isPlayEffect = true;
        yield return new WaitForSeconds(0.1f);

        PetInterface item = null;
        for (int i = 0; i < _listPet.Count; i++)
        {
            if (!_listPet[i].gameObject.activeSelf)
            {
                item = _listPet[i];
                break;
            }
        }
        if (item != null)
        {
            item.gameObject.SetActive(true);
            item.transform.SetAsLastSibling();
            ChangePet(indexPet, false);
            item.LoadInfo(indexPet,skin, true);
            _slotChoose = skin;
            // The model stays hidden until the slide completes, when OnComplete shows it and
            // clears both input locks.
            item._model.gameObject.SetActive(false);
            item._canvasGroup.alpha = 0.0f;
            item._canvasGroup.DOFade(1.0f, 0.75f).SetEase(Ease.OutQuart);
            int posX = -150;
            if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT)
            {
                posX = 150;
            }
            Vector2 pos = new Vector2(-posX * 2, item._rectTranform.anchoredPosition.y);
            item._rectTranform.anchoredPosition = pos;
            item._rectTranform.DOAnchorPosX(0, 0.75f).SetEase(Ease.OutQuart).
                OnComplete(delegate() {
                    _isPlayEffect = false;
                    _isAddMany = false;
                    item._model.gameObject.SetActive(true);
                });
            
        }
    }

    /// <summary>
    /// Variant of AddCharacter for stepping through several pets in a row: the card slides in over
    /// time seconds, flashes in and out when end is false, and builds the 3D model only when end is
    /// true. After time seconds, destroy fades the card out over 0.3 s and returns it to the pool,
    /// while end instead clears _isAddMany and shows the model.
    /// </summary>
    IEnumerator AddManyCharacter(int indexPet, int skin, CameraControl.DirectionScroll direc, bool destroy, float time, bool end)
    {
        _isPlayEffect = true;
        PetInterface item = null;
        for (int i = 0; i < _listPet.Count; i++)
        {
            if (!_listPet[i].gameObject.activeSelf)
            {
                item = _listPet[i];
                break;
            }
        }
        if (item != null)
        {
            item.gameObject.SetActive(true);
            item.transform.SetAsLastSibling();
            ChangePet(indexPet, false);
            item.LoadInfo(indexPet, skin, end);
            _slotChoose = skin;
            item._model.gameObject.SetActive(false);
            item._canvasGroup.alpha = 0.0f;
            if (!end)
            {
                LeanTween.alphaCanvas(item._canvasGroup, 1.0f, time*0.5f).
                    setEase(LeanTweenType.easeOutQuart).
                    setOnComplete(delegate()
                    {
                        LeanTween.alphaCanvas(item._canvasGroup, 0.0f, time*0.5f).setEase(LeanTweenType.easeOutQuart);
                    });
            }
            else
            {
                LeanTween.alphaCanvas(item._canvasGroup, 1.0f, time).setEase(LeanTweenType.easeOutQuart);
            }
            int posX = -150;
            if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT)
            {
                posX = 150;
            }
            Vector2 pos = new Vector2(-posX * 2, item._rectTranform.anchoredPosition.y);
            item._rectTranform.anchoredPosition = pos;
            LeanTween.value(item.gameObject, item._rectTranform.anchoredPosition.x, 0, time).
                setEase(LeanTweenType.easeOutQuart).
                setOnUpdate(delegate (float val)
                {
                    Vector2 pos1 = new Vector2(val, item._rectTranform.anchoredPosition.y);
                    item._rectTranform.anchoredPosition = pos1;
                });

            yield return new WaitForSeconds(time);

            // _isPlayEffect is cleared before the optional fade-out, so the next step can start
            // while this card is still fading.
            _isPlayEffect = false;
            if (destroy)
            {
                LeanTween.alphaCanvas(item._canvasGroup, 0.0f, 0.3f).setEase(LeanTweenType.easeOutQuad);
                yield return new WaitForSeconds(0.3f);

                item.gameObject.SetActive(false);
            }
            else if (end)
            {
                _isAddMany = false;
                item._model.gameObject.SetActive(true);
            }
        }
    }

    void InitNewPet(int index)
    {
        // Both coroutines start in the same frame with the current swipe direction, so the old
        // card leaves while the new one enters from the other side.
        StartCoroutine(DestoryOldChar(TouchHudControl.Instance._directionScroll));
        StartCoroutine(AddCharacter(index, 0, TouchHudControl.Instance._directionScroll));
    }

    private void InitNewManyChar(int index, CameraControl.DirectionScroll direc, bool destroy, float time, bool end)
    {
        StartCoroutine(AddManyCharacter(index, 0, direc, destroy, time, end));
    }


    /// <summary>
    /// Picks the avatar whose transform position is closest to the pointer and shows it if it is
    /// not already current. Needs at least one avatar, and ties keep the lower position because the
    /// comparison is strict.
    /// </summary>
    public void OnClickAvatar()
    {
        if (!_isAddMany && !_isPlayEffect)
        {
            int minIndex = 0;
            float distToMouse = Vector3.Distance(Input.mousePosition, _avatarPanel._listAvatar[minIndex].transform.position);
            for (int i = 1; i < _avatarPanel._listAvatar.Count; i++)
            {
                if (distToMouse > Vector3.Distance(Input.mousePosition, _avatarPanel._listAvatar[i].transform.position))
                {
                    distToMouse = Vector3.Distance(Input.mousePosition, _avatarPanel._listAvatar[i].transform.position);
                    minIndex = i;
                }
            }
            if (_currentIndex != minIndex)
            {
                _currentIndex = minIndex;
                InitNewPet(GetIndexPetByShop(_currentIndex));
            }
        }
    }
    
    void OnDestroy()
    {
        _listSpritePetAvatar = null;
        _listPet = null;
        Instance = null;
    }

    public void OnClickButtonPet()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Felix, true);
    }

    public void OnClickButtonPetSkill()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Skill, true);
    }

    /// <summary>
    /// Styles the tab buttons on every call, then either animates the panel change or snaps the
    /// chosen panel into place; with playEffect and the same tag, only the button styles change.
    /// </summary>
    public void SwitchTag(Tag tag, bool playEffect)
    {
        Tag tagLast = _tag;
        _tag = tag;
        for (int i = 0; i < _listTag.Length; i++)
        {
            // Every button is disabled with 20 and the selected one enabled with 24, so _listTag's
            // order must follow Tag.
            _listTag[i].Disable(20);
        }
        _listTag[(int)_tag].Enable(24);
        if (playEffect)
        {
            if (tagLast == _tag)return;

            DirecMove direcOut = DirecMove.Left_To_Right;
            DirecMove direcIn = DirecMove.Left_To_Right;
            // Going to a lower tag (Skill to Felix) uses Left_To_Right for both panels and going
            // higher uses Right_To_Left; e.g. Felix to Skill sends Felix out to +300 and brings
            // Skill in from -200.
            if (_tag < tagLast)
            {
                direcOut = DirecMove.Left_To_Right;
                direcIn = DirecMove.Left_To_Right;
            }
            else
            {
                direcOut = DirecMove.Right_To_Left;
                direcIn = DirecMove.Right_To_Left;
            }
            
            switch (tagLast)
            {
                case Tag.Felix:
                    StartCoroutine(PlayOut(_tagFelix.GetComponent<RectTransform>(), _tagFelix.GetComponent<CanvasGroup>(), direcOut));
                    break;
                case Tag.Skill:
                    StartCoroutine(PlayOut(_tagSkill.GetComponent<RectTransform>(), _tagSkill.GetComponent<CanvasGroup>(), direcOut));
                    break;
            }
            
            switch (_tag)
            {
                case Tag.Felix:
                    StartCoroutine(PlayIn(_tagFelix.GetComponent<RectTransform>(), _tagFelix.GetComponent<CanvasGroup>(), direcIn));
                    break;
                case Tag.Skill:
                    StartCoroutine(PlayIn(_tagSkill.GetComponent<RectTransform>(), _tagSkill.GetComponent<CanvasGroup>(), direcIn));
                    break;
            }
        }
        else
        {
            // Without animation the chosen panel is activated at the origin with full alpha; the
            // other panel is not hidden here.
            switch (_tag)
            {
                case Tag.Felix:
                    _tagFelix.gameObject.SetActive(true);
                    _tagFelix.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
                    _tagFelix.GetComponent<CanvasGroup>().alpha = 1.0f;
                    break;
                case Tag.Skill:
                    _tagSkill.gameObject.SetActive(true);
                    _tagSkill.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
                    _tagSkill.GetComponent<CanvasGroup>().alpha = 1.0f;
                    break;
            }
        }
    }

    /// <summary>
    /// Waits 0.2 s so the outgoing panel starts first, then activates the panel at +200 for
    /// Left_To_Right or -200 otherwise and slides and fades it in over 0.75 s.
    /// </summary>
    IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        yield return new WaitForSeconds(0.2f);
        rect.gameObject.SetActive(true);
        canvas.alpha = 0.0f;
        int posX = -200;
        if (direc == DirecMove.Left_To_Right)
        {
            posX = 200;
        }
        Vector2 posNew = new Vector2(posX, rect.anchoredPosition.y);
        rect.anchoredPosition = posNew;
        LeanTween.value(rect.gameObject, rect.anchoredPosition.x, 0.0f, 0.75f).
            setEase(LeanTweenType.easeOutQuart).
            setOnUpdate(delegate(float val)
            {
                posNew = new Vector2(val, rect.anchoredPosition.y);
                rect.anchoredPosition = posNew;
            });
        LeanTween.alphaCanvas(canvas, 1.0f, 0.75f).setEase(LeanTweenType.easeOutQuad);
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Slides the panel to -300 for Left_To_Right or +300 otherwise while fading it out over 0.5 s.
    /// </summary>
    IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        int posX = 300;
        if (direc == DirecMove.Left_To_Right)
        {
            posX = -300;
        }
        LeanTween.value(rect.gameObject, rect.anchoredPosition.x, posX, 0.5f).
            setEase(LeanTweenType.easeOutQuart).
            setOnUpdate(delegate (float val)
            {
                Vector2 posNew = new Vector2(val, rect.anchoredPosition.y);
                rect.anchoredPosition = posNew;
            });
        LeanTween.alphaCanvas(canvas, 0.0f, 0.5f).setEase(LeanTweenType.easeOutQuad);
        yield return new WaitForSeconds(0.5f);
        // The panel is deactivated only if it is not the selected tag's panel by then, so
        // switching back during the fade keeps it visible.
        if (rect != (_tag == Tag.Felix ? _tagFelix : _tagSkill))
        {
            rect.gameObject.SetActive(false);
        }
        
    }
    
   
}
