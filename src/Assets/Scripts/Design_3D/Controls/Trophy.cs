/*
 * A collectible pickup placed on a road segment. Init positions it and sets its pickup radius.
 * OnTakeTrophy acts once per Init, starting a coroutine on TrophyManager that pulls the pickup
 * toward the character, reports it to the manager and deactivates it. Because the manager hosts
 * the coroutine, it keeps running even if this object is hidden mid-flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trophy : MonoBehaviour
{
    [HideInInspector]
    public int CharacterIndex = -1;

    public MeshFilter MeshFillter;

    public int SegmentIndex;

    public ParticleSystem _starGL;

    public ParticleSystem _starGLEnd;

    public GameObject _model;

    public ItemConfig _items;

    private Transform _tranform;

    /// <summary>
    /// 0 means ready, 1 being collected and 2 collected; only Init sets it back to 0.
    /// </summary>
    private int State;

    private void Awake()
    {
        _tranform = base.transform;
    }

    public void Init(ItemConfig item, int characterIndex, Vector3 position, int segmentIndex)
    {
        _items = item;
        CharacterIndex = characterIndex;
        SegmentIndex = segmentIndex;
        _tranform.position = position;
        // The radius comes from the item config, which TrophyManager.AddTrophy scales by the
        // magnet power-up level before calling this.
        _tranform.GetComponentInChildren<SphereCollider>().radius = item._radius;
        State = 0;
        Animator animator = base.transform.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.speed = 1f;
        }
    }

    public void OnTakeTrophy()
    {
        if (State == 0)
        {
            State = 1;
            // Item types not listed start no coroutine, so they are never reported to the manager.
            switch (_items._typeItem)
            {
                case ItemConfig.TypeItem._Star_:
                    TrophyManager._this.StartCoroutine(PlayAnimTakeStar());
                    break;
                case ItemConfig.TypeItem._CoinMagnet:
                case ItemConfig.TypeItem._Chest:
                    TrophyManager._this.StartCoroutine(PlayAnimTakeTrophy());
                    break;
                case ItemConfig.TypeItem._Shard:
                    TrophyManager._this.StartCoroutine(PlayAnimTakeTrophy());
                    break;
            }

            CharacterSoundPlay._this.PlaySoundCollectStar();
        }
    }

    private IEnumerator PlayAnimTakeTrophy()
    {
        // The target point sits 1 unit above the character, or 3.75 units for chests.
        Vector3 charHeight = Vector3.up * 1f;
        if (_items._typeItem == ItemConfig.TypeItem._Chest)
        {
            charHeight = Vector3.up * 3.75f;
        }

        Vector3 offsetDistance = _tranform.position - (MainCharacter._this._transform.position + charHeight);
        float timeMove = 0.25f;
        float currentTime = timeMove;
        while (currentTime > 0f)
        {
            // t falls from 1 toward 0 over timeMove seconds, and the position is rebuilt from the
            // character's current position each frame so the pickup follows a moving character.
            float t = currentTime / timeMove;
            Vector3 currentDistance = Vector3.zero;
            currentDistance.x = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.x, t);
            currentDistance.y = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.y, t);
            currentDistance.z = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.z, t);
            currentTime -= Time.deltaTime;
            _tranform.position = MainCharacter._this._transform.position + charHeight + currentDistance;
            yield return null;
        }

        TrophyManager._this.OnTakeTrophy(_items, CharacterIndex);
        // Chest and shard pickups start their HUD collect effect from the final position.
        if (_items._typeItem == ItemConfig.TypeItem._Chest)
        {
            MainTopHud.Instance.StartCollectChest(_tranform.position);
        }
        else if (_items._typeItem == ItemConfig.TypeItem._Shard)
        {
            MainTopHud.Instance.StartCollectShard(_tranform.position);
        }

        base.gameObject.SetActive(false);
        State = 2;
    }

    private IEnumerator PlayAnimTakeStar()
    {
        // Stars play a coin pickup sound here in addition to the collect sound in OnTakeTrophy.
        CharacterSoundPlay._this.PlaySoundCoinPickup();
        Vector3 charHeight = Vector3.up * 1f;
        Vector3 offsetDistance = _tranform.position - (MainCharacter._this._transform.position + charHeight);
        float timeMove = 0.4f;
        float currentTime = timeMove;
        while (currentTime > 0f)
        {
            float t = currentTime / timeMove;
            Vector3 currentDistance = Vector3.zero;
            currentDistance.x = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.x, t);
            currentDistance.y = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.y, t);
            currentDistance.z = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.z, t);
            currentTime -= Time.deltaTime;
            _tranform.position = MainCharacter._this._transform.position + charHeight + currentDistance;
            // The shrink is per frame, not per second: at 60 fps the 0.4 s flight takes about 24
            // frames, reducing each axis by about 0.24.
            Vector3 scale = _tranform.localScale;
            scale.x -= 0.01f;
            scale.y -= 0.01f;
            scale.z -= 0.01f;
            _tranform.localScale = scale;
            yield return null;
        }

        _starGL.gameObject.SetActive(false);
        _model.gameObject.SetActive(false);
        _starGLEnd.gameObject.SetActive(true);
        TrophyManager._this.OnTakeTrophy(_items, CharacterIndex);
        base.gameObject.SetActive(false);
        State = 2;
    }
}
