/*
 * Spawns copies of one of seven prefabs, then flies them one at a time toward a target's world
 * position. Init builds a new list of copies. AddMore and AddDouble append more copies to the
 * list. Each entry starts idle (state 0). AddFlyingCoin picks one idle entry, marks it playing (1)
 * and starts PlayAnimator. PlayAnimator moves and shrinks the copy each frame, then marks it done
 * (2), hides it and plays the score sound. IsComplete reports whether every entry reached state 2.
 * Entries are only ever appended, so the index held by a running coroutine keeps pointing at the
 * same entry.
 */
using DG.Tweening;
using Pine.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectFlyingCoin : MonoBehaviour
{

    /// <summary>
    /// Prefab templates: AddCoin clones the one that matches the current TypeObject and copies its
    /// local scale onto the clone.
    /// </summary>
    public GameObject ModelCoin;
    public GameObject ModelStar;
    public GameObject ModelSlomo;
    public GameObject ModelCoinMagnet;
    public GameObject ModelHeadStar;
    public GameObject ModelDouble;
    public GameObject ModelBigCoin;

    public enum TypeObject
    {
        _coin,
        _star,
        _slomo,
        _coinMagnet,
        _headstart,
        _doublescore,
        _bigCoin,
    }
    /// <summary>
    /// The world positions of these RectTransforms are the flight destinations: TargetCoin for
    /// coins and big coins, TargetStar for stars.
    /// </summary>
    public RectTransform TargetCoin;
    public RectTransform TargetStar;

    /// <summary>
    /// Shared by AddCoin and PlayAnimator and read on every frame of a flight, so a later Init or
    /// AddMore with another type also changes how entries already in flight move.
    /// </summary>
    TypeObject _typeObject;
    /// <summary>
    /// One spawned copy: its instance, the point its flight starts from, its running coroutine if
    /// it has one, and its progress state.
    /// </summary>
    [System.Serializable]
    public class ModelDetail
    {
        public GameObject pointer;
        public Vector2 basePosition;
        public Coroutine currentCoroutine;
        public int _state; //0=local 1=playing 2=done
        public float _size;

    }
    public List<ModelDetail> listModel;
    Vector2 targetPosition = Vector2.zero; //topright  

    float _w;
    float _h;
    Vector2 _center;
    /// <summary>
    /// Replaces listModel with num new idle copies of typeObject, spread over a w-by-h box around
    /// center.
    /// </summary>
    public void Init(TypeObject typeObject, int num, Vector2 center, float w, float h)
    {
        _typeObject = typeObject;
        _center = center;
        _w = w;
        _h = h;
        listModel = new List<ModelDetail>();
        for (int i = 0; i < num; i++)
        {
            AddCoin();
        }
        // With a fresh list no coroutine is recorded yet, so this Clear stops nothing.
        Clear();
        // On devices that DeviceSpecific.IphoneX reports, both targets move to fixed anchored
        // positions before any flight reads them.
        if (DeviceSpecific.IphoneX())
        {
            TargetCoin.GetComponent<RectTransform>().anchoredPosition = new Vector2(103, -40);
            TargetStar.GetComponent<RectTransform>().anchoredPosition = new Vector2(103, -94);
        }
    }
    /// <summary>
    /// Puts one copy at each given point. The Vector3-to-Vector2 conversion drops z, and _center,
    /// _w and _h keep their earlier values.
    /// </summary>
    public void Init(TypeObject typeObject, List<Vector3> listPost)
    {
        _typeObject = typeObject;
        listModel = new List<ModelDetail>();
        for (int i = 0; i < listPost.Count; i++)
        {
            AddCoin(listPost[i]);
        }

        Clear();
        if (DeviceSpecific.IphoneX())
        {
            TargetCoin.GetComponent<RectTransform>().anchoredPosition = new Vector2(103, -40);
            TargetStar.GetComponent<RectTransform>().anchoredPosition = new Vector2(103, -94);
        }
    }
    /// <summary>
    /// Appends to the existing list instead of replacing it, so an Init call must have created
    /// listModel first.
    /// </summary>
    public void AddMore(TypeObject typeObject, int num, Vector2 center, float w, float h)
    {
        _typeObject = typeObject;

        _center = center;
        _w = w;
        _h = h;
        for (int i = 0; i < num; i++)
        {
            AddCoin();
        }
        // Here Clear also stops flights already running on older entries, and their _state stays
        // at 1.
        Clear();
        if (DeviceSpecific.IphoneX())
        {
            TargetCoin.GetComponent<RectTransform>().anchoredPosition = new Vector2(103, -40);
            TargetStar.GetComponent<RectTransform>().anchoredPosition = new Vector2(103, -94);
        }
    }
    void AddCoin()
    {
        ModelDetail model = new ModelDetail();
        // All seven TypeObject values are matched, so pointer is assigned before it is used below.
        if (_typeObject == TypeObject._coin)
        { model.pointer = Instantiate(ModelCoin); model.pointer.transform.localScale = ModelCoin.transform.localScale; }
        else if (_typeObject == TypeObject._star)
        { model.pointer = Instantiate(ModelStar); model.pointer.transform.localScale = ModelStar.transform.localScale; }
        else if (_typeObject == TypeObject._slomo)
        { model.pointer = Instantiate(ModelSlomo); model.pointer.transform.localScale = ModelSlomo.transform.localScale; }
        else if (_typeObject == TypeObject._coinMagnet)
        { model.pointer = Instantiate(ModelCoinMagnet); model.pointer.transform.localScale = ModelCoinMagnet.transform.localScale; }
        else if (_typeObject == TypeObject._headstart)
        { model.pointer = Instantiate(ModelHeadStar); model.pointer.transform.localScale = ModelHeadStar.transform.localScale; }
        else if (_typeObject == TypeObject._doublescore)
        { model.pointer = Instantiate(ModelDouble); model.pointer.transform.localScale = ModelDouble.transform.localScale; }
        else if(_typeObject == TypeObject._bigCoin)
        {
            model.pointer = Instantiate(ModelBigCoin);
            model.pointer.transform.localScale = ModelBigCoin.transform.localScale;
        }
        model.pointer.transform.SetParent(this.transform);
        model.currentCoroutine = null;
        //random in area
        float addw = Random.Range(-_w / 2, _w / 2);
        float addh = Random.Range(-_h / 2, _h / 2);
        float posw = _center.x + addw;
        float posh = _center.y + addh;

        // Power-up types ignore the random offset and all start exactly at center.
        if (_typeObject == TypeObject._slomo
        || _typeObject == TypeObject._coinMagnet
        || _typeObject == TypeObject._headstart
        || _typeObject == TypeObject._doublescore)
        {
            posw = _center.x;
            posh = _center.y;
        }
        Vector2 post = new Vector2(posw, posh);

        model.pointer.SetActive(true);
        model.basePosition = post;
        model.pointer.transform.position = (Vector3)post;
        // New entries start idle, so AddFlyingCoin can pick them.
        model._state = 0;
        model._size = 1.1f;
        listModel.Add(model);
    }
    void AddCoin(Vector2 post)
    {
        ModelDetail model = new ModelDetail();
        if (_typeObject == TypeObject._coin)
        { model.pointer = Instantiate(ModelCoin); model.pointer.transform.localScale = ModelCoin.transform.localScale; }
        else if (_typeObject == TypeObject._star)
        { model.pointer = Instantiate(ModelStar); model.pointer.transform.localScale = ModelStar.transform.localScale; }
        else if (_typeObject == TypeObject._slomo)
        { model.pointer = Instantiate(ModelSlomo); model.pointer.transform.localScale = ModelSlomo.transform.localScale; }
        else if (_typeObject == TypeObject._coinMagnet)
        { model.pointer = Instantiate(ModelCoinMagnet); model.pointer.transform.localScale = ModelCoinMagnet.transform.localScale; }
        else if (_typeObject == TypeObject._headstart)
        { model.pointer = Instantiate(ModelHeadStar); model.pointer.transform.localScale = ModelHeadStar.transform.localScale; }
        else if (_typeObject == TypeObject._doublescore)
        { model.pointer = Instantiate(ModelDouble); model.pointer.transform.localScale = ModelDouble.transform.localScale; }
        else if (_typeObject == TypeObject._bigCoin)
        {
            model.pointer = Instantiate(ModelBigCoin);
            model.pointer.transform.localScale = ModelBigCoin.transform.localScale;
        }
        model.pointer.transform.SetParent(this.transform);
        model.currentCoroutine = null;

        model.pointer.SetActive(true);
        model.basePosition = post;
        model.pointer.transform.position = (Vector3)post;
        model._state = 0;
        model._size = 1.1f;
        listModel.Add(model);
    }
    public void AddDouble()
    {

        // Count is read once, so the loop appends exactly as many copies as already exist, taking
        // 5 to 10. The new copies use the last stored type, center and box size.
        int count = listModel.Count;
        for (int i = 0; i < count; i++)
        {
            AddCoin();
        }

        Clear();
    }
    public int GetNumCoin()
    {
        return listModel.Count;
    }
    /// <summary>
    /// Hides entry i at x = -1000 without changing its _state, so IsComplete still counts it as
    /// unfinished if it never flew.
    /// </summary>
    public void SetPosOutScreen(int i)
    {
        Vector3 pos = Vector3.zero;
        pos.x = -1000;
        listModel[i].pointer.transform.position = pos;
        listModel[i].pointer.SetActive(false);
    }
    /// <summary>
    /// Stops every recorded flight coroutine but neither resets _state nor hides the object, so a
    /// stopped entry stays at state 1 wherever it was.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < listModel.Count; i++)
        {
            if (listModel[i].currentCoroutine != null)
            {
                StopCoroutine(listModel[i].currentCoroutine);
                listModel[i].currentCoroutine = null;
            }
        }
    }
    public void AddFlyingCoin()
    {
        // Scans from the end, so the most recently added idle entry flies first. At most one entry
        // starts per call, and nothing happens when no entry is idle.
        for (int i = listModel.Count - 1; i >= 0; i--)
        {
            if (listModel[i]._state == 0)
            {
                listModel[i]._state = 1;
                listModel[i].currentCoroutine = StartCoroutine(PlayAnimator(i));
                break;
            }

        }
    }
    IEnumerator PlayAnimator(int index)
    {
        // AddFlyingCoin sets state 1 before starting this coroutine, so this one-frame wait is
        // skipped on that path.
        if (listModel[index]._state == 0)
        {
            yield return null;
        }
        float currentTime = 0;
        // timePlay shrinks by the same deltaTime that currentTime grows by. The loop therefore
        // ends once currentTime passes about 0.5 s (0.5 = 1 - 0.5), not 1 s, and the 0.25 floor is
        // never reached before that.
        float timePlay = 1;
        while (currentTime <= timePlay)
        {
            float t = currentTime / timePlay;
            float newPosX = 0;
            float newPosY = 0;
            // The start is basePosition and the end is the target's world position, read again
            // each frame so a moving target is followed.
            if (_typeObject == TypeObject._coin || _typeObject == TypeObject._bigCoin)
            {
                newPosX = StaticFunction.EaseOutSine(listModel[index].basePosition.x, TargetCoin.position.x, t);
                newPosY = StaticFunction.EaseInSine(listModel[index].basePosition.y, TargetCoin.position.y, t);
            }
            else if (_typeObject == TypeObject._star)
            {
                newPosX = StaticFunction.EaseOutSine(listModel[index].basePosition.x, TargetStar.position.x, t);
                newPosY = StaticFunction.EaseInSine(listModel[index].basePosition.y, TargetStar.position.y, t);
            }
            Vector2 newPos = new Vector2(newPosX, newPosY);


            listModel[index].pointer.transform.position = (Vector3)newPos;
            //scale ---- 
            // Cal size
            var size = Mathf.Lerp(1.1f, 0.65f, Mathf.InverseLerp(0, timePlay, t));
            listModel[index].pointer.transform.localScale = new Vector3(size, size, size);
            currentTime += Time.deltaTime;
            timePlay -= Time.deltaTime;
            if (timePlay < 0.25f)
            {
                timePlay = 0.25f;
            }
            yield return null;
        }
        // Reached only when the loop finishes; a flight stopped by Clear never gets here.
        listModel[index]._state = 2;
        listModel[index].pointer.SetActive(false);
        CharacterSoundPlay._this.PlaySoundScore();
    }
    /// <summary>
    /// True only when every entry is done; an empty list also returns true.
    /// </summary>
    public bool IsComplete()
    {
        for (int i = 0; i < listModel.Count; i++)
        {
            if (listModel[i]._state < 2)
            {
                return false;
            }
        }
        return true;
    }
}
