/*
 * Plays a teleport effect around a character swap, reached through the static _this set in Awake.
 * StartEffect cancels any run in progress and starts a coroutine. The coroutine waits one second,
 * raises the effect from DistanceMoveOut below while fading its graphic in, and swaps the main
 * character's model after TimeChangeCharacter seconds. It then fades the effect out and sinks it
 * again. isEffectDoing stays true for the whole run, and the HUD teleport fields are reset at its
 * end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectTeleport : MonoBehaviour
{
    public static EffectTeleport _this;
    private void Awake()
    {
        _this = this;
    }
    public GameObject Effect;
    public MeshRenderer Gragphic;
    public float TimeModelAppear = 1;
    public float TimeModelDisAppear = 1;
    public float TimeMoveIn = 1;
    public float TimeMoveOut = 1;
    public float DistanceMoveOut = 30;
    public float TimeChangeCharacter = 3;
    /// <summary>
    /// Filled in Start, so StartEffect relies on Start having run.
    /// </summary>
    ParticleSystem[] _listPartical;
    Coroutine _currentCoroutine;
    bool isEffectDoing;

    private void Start()
    {
        _listPartical = Effect.GetComponentsInChildren<ParticleSystem>();

        isEffectDoing = false;
    }

    public bool IsEffectDoing()
    {
        return isEffectDoing;
    }

    /// <summary>
    /// Keeps RGB white and sets only alpha on the material's _Color property; the LeanTween value
    /// tweens call this each frame.
    /// </summary>
    void UpdateOpacity(float value)
    {
        Color color = Color.white;
        color.a = value;
        Gragphic.material.SetColor("_Color", color);
    }
    IEnumerator StartEffectCoroutine(int index)
    {
        isEffectDoing = true;
        Effect.transform.position = Vector3.zero;
        yield return new WaitForSeconds(1);
        CharacterSoundPlay._this.PlaySoundTeleportSwapCharacter();
        // The drop is applied to the local position left after the reset above, so the effect
        // starts DistanceMoveOut units lower, 30 with the default.
        Vector3 currentLocal = Effect.transform.localPosition;
        currentLocal += Vector3.down * DistanceMoveOut;
        Effect.transform.localPosition = currentLocal;
        Effect.SetActive(true);
        Gragphic.gameObject.SetActive(true);
        for (int i = 0; i < _listPartical.Length; i++)
        {
            _listPartical[i].Play();
        }
        LeanTween.value(Effect, UpdateOpacity, 0, 1, TimeModelAppear);
        LeanTween.moveLocalY(Effect, 0, TimeMoveIn);
        yield return new WaitForSeconds(TimeChangeCharacter);
        // Index 14, or index 0 while the debug character is 15 and skin 0 is playing, turns the
        // rock monkey on. Any other swap closes it if it is showing.
        if (index == 14 /*rock man */|| (index == 0 && MainCharacter._this._debugChar ==15 /*rock man model*/ && SaveGame._this.GetSkinCharacterPlaying(index) == 0))
        {
            CameraControl._this.InitRockMonkey();
        }
        else
        if(CameraControl._this.RockMonkey.activeSelf)
        {
            CameraControl._this.CloseRockMonkey();
        }
        MainCharacter._this.InitModel(index, SaveGame._this.GetSkinCharacterPlaying(index));

        LeanTween.value(Effect, UpdateOpacity, 1, 0, TimeModelDisAppear);
        LeanTween.moveLocalY(Effect, -DistanceMoveOut, TimeMoveOut);
        // Only TimeMoveOut is waited, so the effect hides then even if TimeModelDisAppear is
        // longer.
        yield return new WaitForSeconds(TimeMoveOut);
        Effect.SetActive(false);
        Gragphic.gameObject.SetActive(false);
        isEffectDoing = false;
        HudController.Instance._charTelePort = -1;
        HudController.Instance._characterPlayNow = false;
        // When the saved trophy conversion state is 1, a dialog reports the conversion after the
        // swap.
        if (SaveGame._this.dataSaveDetail._stateConvertTrophy == 1)
        {
            DialogInterface.BoxConfig configBox = new DialogInterface.BoxConfig(700, 430, 28, 25, new Color(0f, 0f, 0f, Pine.Util.StaticFunction.GetValueColor(50)));
            HudController.Instance.InitDialog(Dialog.TypeDialog.Convert_Trophies, "NO MORE TROPHIES!", "We've converted your trophies to stars\nYou will enjoy it!", configBox, null, false, true, "NO", "OK");
        }

    }
    public void StartEffect(int index)
    {
        // A restart halts the previous run and its particles, then begins again from the
        // one-second wait.
        if (_currentCoroutine != null)
        {
            StopCoroutine(_currentCoroutine);
            for (int i = 0; i < _listPartical.Length; i++)
            {
                _listPartical[i].Stop();
            }
        }
        _currentCoroutine = StartCoroutine(StartEffectCoroutine(index));
    }

}
