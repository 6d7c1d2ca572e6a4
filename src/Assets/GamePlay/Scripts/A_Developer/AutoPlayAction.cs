/*
 * Records the main character's position and rotation on every physics step, along with the touch
 * or jump input made in that step, and saves the list to a file with BinaryFormatter. Playback
 * writes those samples back one per FixedUpdate and fires the recorded inputs, while a coroutine
 * fades a scripted sequence of intro captions in and out. An int State shared by all the methods
 * selects the mode: 0 idle, 101 recording, 111 playing, 112 playback finished and 102 playback
 * stopped by EndRecord. Init has to run before StartRecord because Init creates the list, and
 * AddAction needs at least one sample already recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoPlayAction : MonoBehaviour
{
    public enum enumDesignMode
    {
        ModeNormal,
        ModeRecord,
        ModeForcePlayRecord
    }

    public enum enumAutoPlayAction
    {
        none,
        jump,
        jumpEnd,
        left,
        leftEnd,
        right,
        rightEnd,
    }

    /// <summary>
    /// Plain float triple marked [System.Serializable], so the recorded list can go through
    /// BinaryFormatter.
    /// </summary>
    [System.Serializable]
    public class Vector3Store
    {
        public float x;
        public float y;
        public float z;

        public Vector3Store(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }
        public Vector3 GetVector3()
        {
            return new Vector3(x, y, z);
        }
    }
    /// <summary>
    /// One sample per FixedUpdate. Action stays none unless an input arrived during that step.
    /// </summary>
    [System.Serializable]
    public class AutoPlayPositionStore
    {
        public Vector3Store Position;
        public Vector3Store Eul;
        public enumAutoPlayAction Action;
    }

    public static AutoPlayAction _this;

    public List<AutoPlayPositionStore> ListAutoPlayPosition;
    /// <summary>
    /// The intro coroutine uses slots 1 to 8; slot 0 is never touched.
    /// </summary>
    [SerializeField] private CanvasGroup[] ListIntroText = new CanvasGroup[9];
    public enumDesignMode DesignMode;

    private int State;
    private int currentIndex;
    public int IndexModelIntro = 1;

    private void Awake()
    {
        _this = this;
    }

    /// <summary>
    /// Replaces the list with a new empty one, which discards any earlier recording, and returns to
    /// idle.
    /// </summary>
    public void Init()
    {
        ListAutoPlayPosition = new List<AutoPlayPositionStore>();
        State = 0;
    }
    /// <summary>
    /// Ignored unless State is 101, so FixedUpdate can call it on every step.
    /// </summary>
    public void AddPosition(Vector3 position, Vector3 Eul)
    {
        if (State == 101)
        {
            AutoPlayPositionStore data = new AutoPlayPositionStore();
            data.Position = new Vector3Store(position.x, position.y, position.z);
            data.Eul = new Vector3Store(Eul.x, Eul.y, Eul.z);
            data.Action = enumAutoPlayAction.none;

            ListAutoPlayPosition.Add(data);
        }
    }
    /// <summary>
    /// Tags the newest sample with an input. If that sample already holds an input, two inputs fell
    /// in one physics step, so it logs and pauses the editor with Debug.Break. With an empty list,
    /// Count - 1 is -1 and the indexer throws.
    /// </summary>
    public void AddAction(enumAutoPlayAction action)
    {
        if (State == 101)
        {
            AutoPlayPositionStore data = ListAutoPlayPosition[ListAutoPlayPosition.Count - 1];
            if (data.Action == enumAutoPlayAction.none)
            {
                data.Action = action;
            }
            else
            {
                Debug.Log("Slow hand pls, Record again -.-' !!!!");
                Debug.Break();
            }
        }
    }

    public void StartRecord()
    {
        State = 101;
    }

    /// <summary>
    /// While recording, this returns to idle and writes the list to a path relative to the working
    /// directory. During playback it sets 102 instead, which stops FixedUpdate playback and makes
    /// IsPlayingRecord false.
    /// </summary>
    public void EndRecord()
    {
        if (State == 101)
        {
            State = 0;

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.FileStream file = System.IO.File.Create("Assets/GamePlay/Resources/Design/recordPlay.txt");
            bf.Serialize(file, ListAutoPlayPosition);
            file.Close();
        }
        else if (State == 111)
        {
            State = 102;
        }
    }

    /// <summary>
    /// Gravity is switched off so the rigidbody does not pull against the positions written on
    /// every step.
    /// </summary>
    public void StartPlayRecord()
    {
        currentIndex = 0;
        State = 111;
        MainCharacter._this._rigidbody.useGravity = false;

        StartCoroutine(PlayAnimIntroText());
    }

    public bool IsPlayingRecord()
    {
        return State == 111;
    }

    /// <summary>
    /// Consumes one sample per call. The transform is set before the input fires, so the input acts
    /// from the recorded pose.
    /// </summary>
    private void UpdatePlayRecordPosition()
    {
        AutoPlayPositionStore data = ListAutoPlayPosition[currentIndex];
        MainCharacter._this._transform.position = data.Position.GetVector3();
        MainCharacter._this._transform.eulerAngles = data.Eul.GetVector3();
        switch (data.Action)
        {
            case enumAutoPlayAction.jump:
                MainCharacter._this.Jump();
                break;
            case enumAutoPlayAction.jumpEnd:
                MainCharacter._this.JumpEnd();
                break;
            case enumAutoPlayAction.left:
                MainCharacter._this.TouchLeftBegin();
                break;
            case enumAutoPlayAction.leftEnd:
                MainCharacter._this.TouchLeftEnd();
                break;
            case enumAutoPlayAction.right:
                MainCharacter._this.TouchRightBegin();
                break;
            case enumAutoPlayAction.rightEnd:
                MainCharacter._this.TouchRightEnd();
                break;
        }

        currentIndex++;
        // Past the last sample the state becomes 112, so FixedUpdate stops reading the list.
        if (currentIndex >= ListAutoPlayPosition.Count)
        {
            State = 112;
        }
    }

    /// <summary>
    /// Recording and playback both happen here, so samples are taken and replayed at the same fixed
    /// timestep.
    /// </summary>
    private void FixedUpdate()
    {
        if (State == 101)
        {
            AddPosition(MainCharacter._this._transform.position, MainCharacter._this._transform.eulerAngles);
        }
        else if (State == 111)
        {
            UpdatePlayRecordPosition();
        }
    }
    /// <summary>
    /// The caption sequence. WaitForSeconds uses scaled time, so the first 2-second wait at
    /// timeScale 0.5 lasts about 4 real seconds before normal speed returns.
    /// </summary>
    private IEnumerator PlayAnimIntroText()
    {
        Time.timeScale = 0.5f;
        //===Text1===//
        int introIndex = 1;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 0.25f);
        yield return new WaitForSeconds(2);
        Time.timeScale = 1;
        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        ListIntroText[introIndex].gameObject.SetActive(false);
        //===Text2===//
        introIndex = 2;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(4);

        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        ListIntroText[introIndex].gameObject.SetActive(false);

        //===Text3===//
        introIndex = 3;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(3);

        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(1.25f);
        ListIntroText[introIndex].gameObject.SetActive(false);
        //===Text4===//
        introIndex = 4;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(2.5f);

        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        ListIntroText[introIndex].gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        //===Text5===//
        introIndex = 5;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(3.5f);

        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        ListIntroText[introIndex].gameObject.SetActive(false);
        //===Text6===//
        introIndex = 6;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(1.5f);

        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        ListIntroText[introIndex].gameObject.SetActive(false);
        //===Text7===//
        introIndex = 7;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(2);
        
        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        ListIntroText[introIndex].gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        //===Text8===//
        CharacterSoundPlay._this.PlaySoundFlyingLogo();
        // The last caption starts 100 units below its resting place and slides up to y = 0 over 2
        // seconds while it fades in.
        introIndex = 8;
        ListIntroText[introIndex].alpha = 0;
        ListIntroText[introIndex].gameObject.SetActive(true);
        Vector3 currentPosition = ListIntroText[introIndex].transform.localPosition;
        currentPosition.y = -100f;
        ListIntroText[introIndex].transform.localPosition = currentPosition;
        LeanTween.moveLocalY(ListIntroText[introIndex].gameObject, 0, 2).setEase(LeanTweenType.easeInOutQuad);
        LeanTween.alphaCanvas(ListIntroText[introIndex], 1, 2);
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(4);
        // After the last caption the background music stops and the camera leaves intro mode.
        SoundBackGroundManager._this.StopBackGroundMusic();
        CameraControl._this.EndIntroMode();
        LeanTween.alphaCanvas(ListIntroText[introIndex], 0, 0.5f);
        yield return new WaitForSeconds(1);
        ListIntroText[introIndex].gameObject.SetActive(false);
        // Only moves on from active playback, so it does not overwrite a 112 set when the samples
        // ran out or a 102 set by EndRecord.
        if (State == 111)
        {
            State = 112;
        }
    }
}
