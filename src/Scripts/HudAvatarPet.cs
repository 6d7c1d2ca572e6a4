/*
 * Builds and maintains the row of pet avatars in the pet shop HUD, split between an available
 * container and a not-available one. InitListAvatar creates one avatar per eligible pet from the
 * save list and the design sheet. ReloadListAVavatar moves existing avatars between the containers
 * after a purchase, and ChangeAvatarCharacterChoosing moves the cursor and shows lock or grayscale
 * state. OnClickAvatar selects the avatar nearest the pointer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// that is work with avatar in hud pet shop
/// </summary>

public class HudAvatarPet : MonoBehaviour
{
    public static HudAvatarPet Instance;
    public AvatarInterface _avatar;
    public Material _grayScale;
    public List<AvatarInterface> _listAvatar;
    public RectTransform _rectAvailable;
    public RectTransform _headerAvailable;
    public RectTransform _rectNotAvailable;
    public int _currentIndex;
    void Awake()
    {
        Instance = this;
        // The list is created empty here, so InitListAvatar should be called only once, or avatars
        // would be duplicated.
        _listAvatar = new List<AvatarInterface>();
    }
    /// <summary>
    /// Counts avatars placed in the available container and decides whether that section and its
    /// header are shown. InitListAvatar never resets it.
    /// </summary>
    short countAvailable = 0;
    public void InitListAvatar()
    {
        // Save entry i and design row i are read in step, so the design sheet needs at least as
        // many rows as the saved pet list.
        if (_listAvatar != null)
        {
            for (int i = 0; i < SaveGame._this.dataSaveDetail._listPet.Count; i++)
            {
                GameDesign.FileSkyDance_Pets.SheetPets.PropertyDetail pets = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[i];
                bool kt = false;
                // Pets of type 0 are always listed, even when locked. Other types appear only
                // after they leave the locked state.
                if (pets.type == 0)
                {
                    kt = true;
                }
                else
                {
                    if (SaveGame._this.dataSaveDetail._listPet[i]._state != SaveGame.Pets.enumPetState.locked)
                    {
                        kt = true;
                    }
                }
                if (kt)
                {
                    bool add;
                    if (SaveGame._this.dataSaveDetail._listPet[i]._state == SaveGame.Pets.enumPetState.locked)
                    {
                        add = false;
                    }
                    else
                    {
                        add = true;
                    }
                    AvatarInterface avatar = Instantiate<AvatarInterface>(_avatar);
                    avatar.fillprocess.SetActive(false);
                    avatar.fillShardImg.gameObject.SetActive(false);
                    avatar.readyImg.gameObject.SetActive(false);



                    if (add == true)
                    {
                        countAvailable++;
                        avatar.transform.SetParent(_rectAvailable.transform, false);
                    }
                    else
                    {

                        avatar.transform.SetParent(_rectNotAvailable.transform, false);
                    }

                    // _index keeps the pet's position in the save list, not its position in
                    // _listAvatar, because skipped pets leave gaps.
                    avatar._index = i;
                    avatar._img.sprite = HudPetShop.Instance.SetSpriteAvatar(avatar._index, 0);
                    avatar.gameObject.name = pets.name;


                    _listAvatar.Add(avatar);
                }
            }
            if (countAvailable == 0)
            {
                _headerAvailable.gameObject.SetActive(false);
                _rectAvailable.gameObject.SetActive(false);
            }
            else
            {
                _headerAvailable.gameObject.SetActive(true);
                _rectAvailable.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// use when buy pet 
    /// </summary>
    public void ReloadListAVavatar()
    {
        // Each avatar's pet is found through HudPetShop.GetIndexPetByShop(i), not through its own
        // _index. The available section is only ever switched on here, never off.
        if (_listAvatar != null)
        {
            for (int i = 0; i < _listAvatar.Count; i++)
            {
                AvatarInterface avatar = _listAvatar[i];
                avatar.fillShardImg.gameObject.SetActive(false);
                avatar.readyImg.gameObject.SetActive(false);
                avatar.fillprocess.gameObject.SetActive(false);
                avatar.readyImg.gameObject.SetActive(false);
                if (SaveGame._this.dataSaveDetail._listPet[HudPetShop.Instance.GetIndexPetByShop(i)]._state != SaveGame.Pets.enumPetState.locked)
                {
                    _headerAvailable.gameObject.SetActive(true);
                    _rectAvailable.gameObject.SetActive(true);
                    // Unlike InitListAvatar, SetParent is called without false, so each avatar
                    // keeps its world position when moved.
                    avatar.transform.SetParent(_rectAvailable);
                }
                else
                {
                    avatar.transform.SetParent(_rectNotAvailable);
                }
            }
        }
    }
    /// <summary>
    /// Turns on the cursor only at list position index, so an index outside the list hides every
    /// cursor.
    /// </summary>
    public void SetCursor(int index)
    {
        for (int i = 0; i < _listAvatar.Count; i++)
        {
            if (i == index)
            {
                _listAvatar[i].cursor.gameObject.SetActive(true);
            }
            else
            {
                _listAvatar[i].cursor.gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// indexPet is matched against each avatar's _index, while SetCursor gets the list position i.
    /// Lock icons and the grayscale material are refreshed for every avatar on each call.
    /// </summary>
    public void ChangeAvatarCharacterChoosing(int indexPet, bool first)
    {

        for (int i = 0; i < _listAvatar.Count; i++)
        {
            if (_listAvatar[i]._index == indexPet)
            {

                //only change cursor when that is avail on hud show
                SetCursor(i);
                _listAvatar[i]._img.sprite = HudPetShop.Instance.SetSpriteAvatar(indexPet, 0);

                // Coroutines cannot start on an inactive object, so the centering step is skipped
                // while the HUD is hidden.
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(MoveToCenter(i, first));
                }

            }

            if (SaveGame._this.dataSaveDetail._listPet[_listAvatar[i]._index]._state == SaveGame.Pets.enumPetState.locked)
            {
                _listAvatar[i]._lock.gameObject.SetActive(true);
                _listAvatar[i]._img.material = _grayScale;
            }
            else
            {
                _listAvatar[i]._lock.gameObject.SetActive(false);
                _listAvatar[i]._img.material = null;
            }
        }
    }

    float GetTargetPos(int index)
    {
        return -100f;
    }
    IEnumerator MoveToCenter(int index, bool isFirst)
    {
        yield return null;
    }
    /// <summary>
    /// Picks the avatar whose transform is nearest the pointer position, keeping the earlier one on
    /// ties. It assumes at least one avatar exists, because element 0 is read before the loop.
    /// </summary>
    public void OnClickAvatar()
    {
        int indexMin = 0;
        float distance = Vector3.Distance(Input.mousePosition, _listAvatar[indexMin].transform.position);
        Debug.Log("ONCLICK AVATAR");
        for (int i = 1; i < _listAvatar.Count; i++)
        {
            if (distance > Vector3.Distance(Input.mousePosition, _listAvatar[i].transform.position))
            {
                distance = Vector3.Distance(Input.mousePosition, _listAvatar[i].transform.position);
                indexMin = i;
            }
        }

        if (_currentIndex != indexMin)
        {
            _currentIndex = indexMin;
        }
    }

}
