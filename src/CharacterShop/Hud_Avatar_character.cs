/*
 * Builds and maintains a grid of character avatars from the saved shop list. Avatars for
 * characters that are not locked go under one container, and avatars for locked characters go
 * under another. InitListAvatarNew creates one AvatarInterface per shown character, in the order
 * SortChar produces, and keeps them in _listAvatar, which every later method works from.
 * ReloadListAvatar re-parents and refreshes those same objects after save data changes.
 * ChangeAvatarCharacterChoosing updates sprites, lock overlays and grayscale, and SetCursor
 * highlights one entry and can scroll the view to its row. Shard progress compares the save data's
 * currentShard with the shard sheet's requirement at the same character index.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class HudAvatarCharacter : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other components reach the most recently awakened instance through it.
    /// </summary>
    public static HudAvatarCharacter Instance;

    /// <summary>
    /// Container for avatars of characters that are not locked; avatars of locked characters go
    /// under _rectNotAvaille.
    /// </summary>
    public RectTransform _rectReadyUse;

    public RectTransform _rectNotAvaille;

    /// <summary>
    /// Holding parent that ReloadListAvatar moves every avatar into before distributing them again.
    /// </summary>
    public RectTransform _rectTmp;

    public AvatarInterface _avatar;

    /// <summary>
    /// Filled by InitListAvatarNew; each entry's _index is the character's position in the save
    /// data's listCharacterShop and in the design sheets.
    /// </summary>
    public List<AvatarInterface> _listAvatar;

    /// <summary>
    /// Applied to the image of locked characters; setting the material to null restores the
    /// default.
    /// </summary>
    public Material _grayScale;

    private float _min = 150f;

    private float _max = 155f;

    public ScrollRect _scrollRect;

    /// <summary>
    /// Character indices: every non-Lock character first, then every Lock character, each group in
    /// save-list order.
    /// </summary>
    private List<int> _sortList;

    private void Awake()
    {
        Instance = this;
        _listAvatar = new List<AvatarInterface>();
        _sortList = new List<int>();
    }

    /// <summary>
    /// Appends to _sortList without clearing it, so each call adds another full pass. Example:
    /// three characters with only index 1 locked append 0, 2, 1.
    /// </summary>
    private void SortChar()
    {
        for (int i = 0; i < SaveGame._this.dataSaveDetail.listCharacterShop.Count; i++)
        {
            if (SaveGame._this.dataSaveDetail.listCharacterShop[i].state != SaveGame.CharacterShop.enumCharacterShopState.Lock)
            {
                _sortList.Add(i);
            }
        }
        for (int j = 0; j < SaveGame._this.dataSaveDetail.listCharacterShop.Count; j++)
        {
            if (SaveGame._this.dataSaveDetail.listCharacterShop[j].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
            {
                _sortList.Add(j);
            }
        }
    }

    public void InitListAvatarNew()
    {
        SortChar();
        bool flag = false;
        if (_listAvatar != null)
        {
            for (int i = 0; i < _sortList.Count; i++)
            {
                // Design row for the character, read at the same index as the save entry.
                global::GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail propertyDetail = global::GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_sortList[i]];
                // A character of type 4 is shown only when its save state is nonzero; characters
                // of any other type are always shown.
                bool flag2 = false;
                if (propertyDetail.type != 4)
                {
                    flag2 = true;
                }
                else if (SaveGame._this.dataSaveDetail.listCharacterShop[_sortList[i]].state != 0)
                {
                    flag2 = true;
                }
                if (!flag2)
                {
                    continue;
                }
                // flag picks both the parent container and which progress widgets are shown below.
                if (SaveGame._this.dataSaveDetail.listCharacterShop[_sortList[i]].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
                AvatarInterface avatarInterface = Object.Instantiate(_avatar);
                avatarInterface.transform.SetParent(flag ? _rectReadyUse.transform : _rectNotAvaille, worldPositionStays: false);
                avatarInterface._index = _sortList[i];
                // The sprite follows the skin currently saved for that character.
                avatarInterface._img.sprite = HudDancer.Instance.SetSpriteAvatar(avatarInterface._index, SaveGame._this.GetSkinCharacterPlaying(avatarInterface._index));
                avatarInterface.gameObject.name = propertyDetail.name;
                // Three display cases. An unlocked character hides all progress widgets. A locked
                // character with enough shards shows only the ready image and raises the dancer
                // notification flag. Otherwise the shard count and fill bar are shown.
                if (flag)
                {
                    avatarInterface.fillprocess.SetActive(value: false);
                    avatarInterface.fillShardImg.gameObject.SetActive(value: false);
                    avatarInterface.readyImg.gameObject.SetActive(value: false);
                }
                else if (isReadyToUnlock(avatarInterface._index))
                {
                    avatarInterface.fillprocess.SetActive(value: false);
                    avatarInterface.fillShardImg.gameObject.SetActive(value: false);
                    avatarInterface.readyImg.gameObject.SetActive(value: true);
                    SaveGame._this.dataSaveDetail._notifyDancer = true;
                }
                else
                {
                    avatarInterface.fillprocess.SetActive(value: true);
                    avatarInterface.fillShardImg.gameObject.SetActive(value: true);
                    avatarInterface.txtShard.text = getProcessStr(avatarInterface._index);
                    avatarInterface.readyImg.gameObject.SetActive(value: false);
                    avatarInterface.fillShardImg.fillAmount = getProcessFloat(avatarInterface._index);
                }
                _listAvatar.Add(avatarInterface);
            }
        }
    }

    /// <summary>
    /// Reports whether the saved shard count meets the requirement from the shard sheet; when it
    /// does, it also clamps the saved count down to the requirement. For a requirement of 10 and a
    /// saved count of 12, the save entry becomes 10 and the method returns true.
    /// </summary>
    private bool isReadyToUnlock(int index)
    {
        int shard = global::GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[index].shard;
        if (SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard >= shard)
        {
            SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard = shard;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Progress label as saved count over required count: 3 of 10 gives "3/10".
    /// </summary>
    private string getProcessStr(int index)
    {
        int shard = global::GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[index].shard;
        int currentShard = SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard;
        return currentShard + "/" + shard;
    }

    /// <summary>
    /// Fill fraction for the shard bar: 3 of 10 gives 0.3. The division is in float, so a
    /// requirement of 0 gives a non-finite value rather than an exception.
    /// </summary>
    private float getProcessFloat(int index)
    {
        int shard = global::GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[index].shard;
        float currentShard = SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard;
        return currentShard / (float)shard;
    }

    /// <summary>
    /// Reorders only _listAvatar, not the scene hierarchy. The order is ascending by save state,
    /// with ties broken by ascending shard progress. SetCursor addresses avatars by list position,
    /// so a position taken before a sort may point at a different avatar afterwards.
    /// </summary>
    public void SortListAvatar()
    {
        if (_listAvatar != null)
        {
            _listAvatar.Sort(delegate (AvatarInterface x, AvatarInterface y)
            {
                int result = SaveGame._this.dataSaveDetail.listCharacterShop[x._index].state.CompareTo(SaveGame._this.dataSaveDetail.listCharacterShop[y._index].state);
                if (result == 0)
                {
                    result = getProcessFloat(x._index).CompareTo(getProcessFloat(y._index));
                }
                return result;
            });
        }
    }

    /// <summary>
    /// Redistributes every existing avatar between the two containers after save changes. Parking
    /// them all under _rectTmp first empties both containers. SetAsFirstSibling then puts each
    /// placed avatar in front, so within each container the final order is the reverse of
    /// _listAvatar.
    /// </summary>
    public void ReloadListAvatar()
    {
        SortChar();
        if (_listAvatar != null)
        {
            foreach (AvatarInterface item in _listAvatar)
            {
                item.transform.SetParent(_rectTmp.transform);
            }
            foreach (AvatarInterface item2 in _listAvatar)
            {
                // A nonzero state counts as usable here, and only the avatar whose index matches
                // _newCharIndex shows the new badge.
                if (SaveGame._this.dataSaveDetail.listCharacterShop[item2._index].state != 0)
                {
                    item2.transform.SetParent(_rectReadyUse);
                    item2.transform.SetAsFirstSibling();
                    item2.fillShardImg.gameObject.SetActive(value: false);
                    item2.readyImg.gameObject.SetActive(value: false);
                    item2.fillprocess.gameObject.SetActive(value: false);
                    item2.newImg.gameObject.SetActive(value: false);
                    if (item2._index == SaveGame._this.dataSaveDetail._newCharIndex)
                    {
                        item2.newImg.gameObject.SetActive(value: true);
                    }
                    continue;
                }
                item2.newImg.gameObject.SetActive(value: false);
                item2.transform.SetParent(_rectNotAvaille);
                item2.transform.SetAsFirstSibling();
                // Same ready-or-progress choice as in InitListAvatarNew, including clamping the
                // saved shard count.
                if (isReadyToUnlock(item2._index))
                {
                    item2.fillShardImg.gameObject.SetActive(value: false);
                    item2.readyImg.gameObject.SetActive(value: true);
                    SaveGame._this.dataSaveDetail._notifyDancer = true;
                }
                else
                {
                    item2.fillShardImg.gameObject.SetActive(value: true);
                    item2.txtShard.text = getProcessStr(item2._index);
                    item2.readyImg.gameObject.SetActive(value: false);
                    item2.fillShardImg.fillAmount = getProcessFloat(item2._index);
                }
            }
        }
    }

    /// <summary>
    /// Gives the chosen character its skin sprite, then refreshes the lock overlay and grayscale
    /// material on every avatar. The cursor moves to that character's list position only when some
    /// avatar matches; otherwise it is left unchanged.
    /// </summary>
    public void ChangeAvatarCharacterChoosing(int indexChar, int skin, bool first)
    {
        int cursorIndex = -1;
        for (int i = 0; i < _listAvatar.Count; i++)
        {
            if (_listAvatar[i]._index == indexChar)
            {
                _listAvatar[i]._img.sprite = HudDancer.Instance.SetSpriteAvatar(indexChar, skin);
                cursorIndex = i;
            }
            if (SaveGame._this.dataSaveDetail.listCharacterShop[_listAvatar[i]._index].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
            {
                _listAvatar[i]._lock.gameObject.SetActive(value: true);
                _listAvatar[i]._img.material = _grayScale;
            }
            else
            {
                _listAvatar[i]._lock.gameObject.SetActive(value: false);
                _listAvatar[i]._img.material = null;
            }
        }
        if (cursorIndex >= 0)
        {
            SetCursor(cursorIndex, first);
        }
    }

    private float GetTargetPos(int index)
    {
        return 0f;
    }

    private IEnumerator MoveToCenter(int index, bool isFirst)
    {
        float time = 1.5f;
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Shows the cursor only on the avatar at list position index and records that avatar's sibling
    /// index within its own container. With isFirst, it sorts the list and scrolls toward that row,
    /// assuming three avatars per row.
    /// </summary>
    public void SetCursor(int index, bool isFirst)
    {
        int num = 0;
        for (int i = 0; i < _listAvatar.Count; i++)
        {
            if (i == index)
            {
                num = _listAvatar[i].transform.GetSiblingIndex();
                _listAvatar[i].cursor.gameObject.SetActive(value: true);
            }
            else
            {
                _listAvatar[i].cursor.gameObject.SetActive(value: false);
            }
        }
        if (isFirst)
        {
            SortListAvatar();
            // Example: 12 avatars give 12 / 3 = 4 rows in integer division, so each row is 0.25 of
            // the scroll range. Sibling index 7 is row 2, so the target is 1 - 2 * 0.25 = 0.5.
            // With fewer than 3 avatars the divisor is 0, and the float division gives infinity.
            float num2 = 1f / (float)(_listAvatar.Count / 3);
            int num3 = num / 3;
            Debug.Log("<== SCROLL ROW: " + num3);
            float to = 1f - (float)num3 * num2;
            // The tween always starts from 0, the bottom of the ScrollRect, rather than from the
            // current position, and lasts 0.5 seconds.
            LeanTween.value(_scrollRect.gameObject, 0f, to, 0.5f).setEase(LeanTweenType.linear).setOnUpdate(delegate (float val)
            {
                _scrollRect.verticalNormalizedPosition = val;
            });
        }
    }

    /// <summary>
    /// Looks up the avatar sprite in the given atlas by the name MainCharacter.GetNameAvatar builds
    /// for the character and skin.
    /// </summary>
    public static Sprite SetSpriteAvatar(int indexChar, int indexSkin, SpriteAtlas list)
    {
        return list.GetSprite("" + MainCharacter.GetNameAvatar(indexChar, indexSkin));
    }

    private void LateUpdate()
    {
    }

    /// <summary>
    /// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so element 0 gives the
    /// rectangle's left edge in world space.
    /// </summary>
    private float GetWorldCornersX(RectTransform obj)
    {
        Vector3[] array = new Vector3[4];
        obj.GetWorldCorners(array);
        return array[0].x;
    }
}
