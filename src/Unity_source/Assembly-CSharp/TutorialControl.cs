/*
 * Runs a fixed sequence of tutorial steps, saved as SaveGame StateTutorial: Jump1, Jump2,
 * MoveRight, TurnLeftAtPlatform, TurnRightAtPlatform, Jump3, TrophyText, Complete. Each Start
 * method freezes play by setting Time.timeScale and the character animator speed to 0, fades in a
 * HUD hint and sets SubState to 1. The Can* gates, checked on jump and left or right touch input,
 * pass the input, block it, or move the step on, based on SubState and the saved state.
 * UpdateCheckTutorial fills progress images and finishes the timed turn steps. Each End method
 * hides its hint, restores speed 1, resets SubState to 0 and saves the next state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialControl : MonoBehaviour
{
	/// <summary>
	/// Picks which HUD set each step uses. Touch sets also have a Notice element, while keyboard
	/// steps leave Notice null and skip it.
	/// </summary>
	private enum enumTypeTutorial
	{
		keyboard,
		touch
	}

	/// <summary>
	/// Static handle to the instance, set in Awake; the last Awake to run replaces it.
	/// </summary>
	public static TutorialControl _this;

	/// <summary>
	/// Progress within the current step: 0 means no step is active and 1 means the hint is shown
	/// and waiting. 2 means a touch is held and play runs, 3 means the touch was released mid-step
	/// and play is frozen, and 10 means the step is finished so the release gate passes.
	/// </summary>
	[HideInInspector]
	public int SubState;

	private float TimeDelayMoveRight = 1.5f;

	/// <summary>
	/// Seconds of held touch needed to finish the turn-left step; UpdateCheckTutorial counts only
	/// while SubState is 2.
	/// </summary>
	private float TimeDelayTurnLeftAtPlatform = 0.3f;

	private float TimeDelayTurnRightAtPlatform = 0.3f;

	/// <summary>
	/// World x the character must reach for the move-right progress fill to be full.
	/// </summary>
	private float MoveRightEndX = 90f;

	/// <summary>
	/// Held time for the current turn step. Only the Start methods reset it, so time carries over
	/// across a release and re-press.
	/// </summary>
	private float CurrentTimeDelayAction;

	/// <summary>
	/// While false, every Can* gate returns true and the tutorial blocks no input.
	/// </summary>
	private bool IsTutorial;

	private enumTypeTutorial typeTutorial;

	/// <summary>
	/// Character x when the move-right step starts, used as the zero point of its progress fill.
	/// </summary>
	private float MoveRightBaseX;

	private void Awake()
	{
		_this = this;
		SubState = 0;
		// Assigned only here within this class; every step picks its HUD variant from it.
		typeTutorial = enumTypeTutorial.touch;
	}

	/// <summary>
	/// Shows the first jump hint and freezes play. CanJumpBegin closes it when SubState is 1 and
	/// the saved state is Jump1.
	/// </summary>
	public void StartTutorialJump1()
	{
		Firebase_Analytics.Analytics_Tutorial_Step(1);
		CanvasGroup canvasGroup = HudManager._this.TutorialHintJump;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialHintJumpKeyBoard;
		}
		canvasGroup.gameObject.SetActive(value: true);
		canvasGroup.alpha = 0f;
		// setUseEstimatedTime makes the fade run on real time, which it needs because timeScale is
		// set to 0 just after.
		LeanTween.alphaCanvas(canvasGroup, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true);
		Time.timeScale = 0f;
		// Animator speed is zeroed alongside timeScale, and the matching End method restores it to
		// 1.
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
		SubState = 1;
	}

	/// <summary>
	/// Called from CanJumpBegin: undoes the freeze and saves Jump2 so the second jump hint can
	/// start.
	/// </summary>
	public void EndTutorialJump1()
	{
		CanvasGroup canvasGroup = HudManager._this.TutorialHintJump;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialHintJumpKeyBoard;
		}
		canvasGroup.gameObject.SetActive(value: false);
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
		SubState = 0;
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Jump2;
	}

	public void StartTutorialJump2()
	{
		Firebase_Analytics.Analytics_Tutorial_Step(2);
		CanvasGroup canvasGroup = HudManager._this.TutorialHintJumpAgain;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialHintJumpAgainKeyBoard;
		}
		canvasGroup.gameObject.SetActive(value: true);
		canvasGroup.alpha = 0f;
		LeanTween.alphaCanvas(canvasGroup, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true);
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
		SubState = 1;
	}

	/// <summary>
	/// Called from CanJumpBegin in the Jump2 step; saves MoveRight as the next step.
	/// </summary>
	public void EndTutorialJump2()
	{
		CanvasGroup canvasGroup = HudManager._this.TutorialHintJumpAgain;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialHintJumpAgainKeyBoard;
		}
		canvasGroup.gameObject.SetActive(value: false);
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
		SubState = 0;
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.MoveRight;
	}

	/// <summary>
	/// This step finishes on distance, not on a jump. The fill tracks x from MoveRightBaseX toward
	/// MoveRightEndX, and TutorialMoveRightEventEnd closes the step.
	/// </summary>
	public void StartTutorialMoveRight()
	{
		Firebase_Analytics.Analytics_Tutorial_Step(3);
		CanvasGroup canvasGroup = HudManager._this.TutorialMoveRight;
		RectTransform textLine = HudManager._this.TutorialMoveRightText1;
		RectTransform Notice = HudManager._this.TutorialMoveRightNotice;
		Image EffectImage = HudManager._this.TutorialMoveRightEffectImage;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialMoveRightKeyBoard;
			textLine = HudManager._this.TutorialMoveRightText1KeyBoard;
			EffectImage = HudManager._this.TutorialMoveRightEffectImageKeyBoard;
			Notice = null;
		}
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
		SubState = 1;
		canvasGroup.gameObject.SetActive(value: true);
		textLine.gameObject.SetActive(value: true);
		if (Notice != null)
		{
			Notice.gameObject.SetActive(value: true);
		}
		EffectImage.fillAmount = 0f;
		// The base x is captured at each start, so restarting the step resets the fill's zero
		// point.
		MoveRightBaseX = MainCharacter._this._transform.position.x;
		canvasGroup.alpha = 0f;
		LeanTween.alphaCanvas(canvasGroup, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true);
	}

	/// <summary>
	/// SubState goes to 10 before TouchRightEnd, because CanTouchRightEnd passes a release in this
	/// step only at 10. EndTutorialMoveRight then sets SubState back to 0 and saves
	/// TurnLeftAtPlatform.
	/// </summary>
	public void TutorialMoveRightEventEnd()
	{
		Firebase_Analytics.Analytics_Tutorial_Step(4);
		SubState = 10;
		MainCharacter._this.TouchRightEnd();
		EndTutorialMoveRight();
	}

	private void EndTutorialMoveRight()
	{
		CanvasGroup canvasGroup = HudManager._this.TutorialMoveRight;
		RectTransform textLine = HudManager._this.TutorialMoveRightText2;
		RectTransform Effect = HudManager._this.TutorialMoveRightEffect;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialMoveRightKeyBoard;
			textLine = HudManager._this.TutorialMoveRightText2KeyBoard;
			Effect = HudManager._this.TutorialMoveRightEffectKeyBoard;
		}
		Effect.gameObject.SetActive(value: false);
		canvasGroup.gameObject.SetActive(value: false);
		textLine.gameObject.SetActive(value: false);
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
		SubState = 0;
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.TurnLeftAtPlatform;
	}

	/// <summary>
	/// Runs on the first right touch of the move-right step. It swaps the first text line for the
	/// second, shows the effect and resumes play so the character can move.
	/// </summary>
	private void TutorialMoveRightBeginEffect()
	{
		RectTransform Notice = HudManager._this.TutorialMoveRightNotice;
		RectTransform textLine1 = HudManager._this.TutorialMoveRightText1;
		RectTransform textLine2 = HudManager._this.TutorialMoveRightText2;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			Notice = null;
			textLine1 = HudManager._this.TutorialMoveRightText1KeyBoard;
			textLine2 = HudManager._this.TutorialMoveRightText2KeyBoard;
		}
		if (Notice != null)
		{
			Notice.gameObject.SetActive(value: false);
		}
		textLine1.gameObject.SetActive(value: false);
		textLine2.gameObject.SetActive(value: true);
		HudManager._this.TutorialMoveRightEffect.gameObject.SetActive(value: true);
		TutorialMoveRightContinueTouch();
	}

	/// <summary>
	/// A release mid-step refreezes play; a new right touch with SubState 3 resumes it through
	/// TutorialMoveRightContinueTouch.
	/// </summary>
	private void TutorialMoveRightEndTouch()
	{
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
	}

	private void TutorialMoveRightContinueTouch()
	{
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
	}

	/// <summary>
	/// Resets the hold timer and waits for a left touch. UpdateCheckTutorial finishes the step
	/// after TimeDelayTurnLeftAtPlatform seconds of holding.
	/// </summary>
	public void StartTutorialTurnLeftAtPlatform()
	{
		Firebase_Analytics.Analytics_Tutorial_Step(5);
		CanvasGroup canvasGroup = HudManager._this.TutorialTurnLeftAtPlatform;
		RectTransform Notice = HudManager._this.TutorialTurnLeftAtPlatformNotice;
		Image EffectImage = HudManager._this.TutorialTurnLeftAtPlatformEffectImage;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialTurnLeftAtPlatformKeyBoard;
			Notice = null;
			EffectImage = HudManager._this.TutorialTurnLeftAtPlatformEffectImageKeyBoard;
		}
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
		SubState = 1;
		CurrentTimeDelayAction = 0f;
		canvasGroup.gameObject.SetActive(value: true);
		if (Notice != null)
		{
			Notice.gameObject.SetActive(value: true);
		}
		EffectImage.fillAmount = 0f;
		canvasGroup.alpha = 0f;
		LeanTween.alphaCanvas(canvasGroup, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true);
	}

	/// <summary>
	/// Called from UpdateCheckTutorial once the hold time is reached; saves TurnRightAtPlatform.
	/// </summary>
	private void EndTutorialTurnLeftAtPlatform()
	{
		CanvasGroup canvasGroup = HudManager._this.TutorialTurnLeftAtPlatform;
		RectTransform Effect = HudManager._this.TutorialTurnLeftAtPlatformEffect;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialTurnLeftAtPlatformKeyBoard;
			Effect = HudManager._this.TutorialTurnLeftAtPlatformEffectKeyBoard;
		}
		Effect.gameObject.SetActive(value: false);
		canvasGroup.gameObject.SetActive(value: false);
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
		SubState = 0;
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.TurnRightAtPlatform;
	}

	/// <summary>
	/// First left touch of the step: hides the touch Notice, shows the effect and resumes play so
	/// held time starts to count.
	/// </summary>
	private void TutorialTurnLeftAtPlatformBeginEffect()
	{
		RectTransform Notice = HudManager._this.TutorialTurnLeftAtPlatformNotice;
		RectTransform Effect = HudManager._this.TutorialTurnLeftAtPlatformEffect;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			Notice = null;
			Effect = HudManager._this.TutorialTurnLeftAtPlatformEffectKeyBoard;
		}
		if (Notice != null)
		{
			Notice.gameObject.SetActive(value: false);
		}
		Effect.gameObject.SetActive(value: true);
		TutorialTurnLeftAtPlatformContinueTouch();
	}

	private void TutorialTurnLeftAtPlatformEndTouch()
	{
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
	}

	private void TutorialTurnLeftAtPlatformContinueTouch()
	{
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
	}

	/// <summary>
	/// Mirror of the turn-left step for right touches, ended after TimeDelayTurnRightAtPlatform
	/// seconds of holding.
	/// </summary>
	public void StartTutorialTurnRightAtPlatform()
	{
		Firebase_Analytics.Analytics_Tutorial_Step(6);
		CanvasGroup canvasGroup = HudManager._this.TutorialTurnRightAtPlatform;
		RectTransform Notice = HudManager._this.TutorialTurnRightAtPlatformNotice;
		Image EffectImage = HudManager._this.TutorialTurnRightAtPlatformEffectImage;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialTurnRightAtPlatformKeyBoard;
			EffectImage = HudManager._this.TutorialTurnRightAtPlatformEffectImageKeyBoard;
			Notice = null;
		}
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
		SubState = 1;
		CurrentTimeDelayAction = 0f;
		canvasGroup.gameObject.SetActive(value: true);
		if (Notice != null)
		{
			Notice.gameObject.SetActive(value: true);
		}
		EffectImage.fillAmount = 0f;
		canvasGroup.alpha = 0f;
		LeanTween.alphaCanvas(canvasGroup, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true);
	}

	/// <summary>
	/// Called from UpdateCheckTutorial once the right hold completes; saves Jump3.
	/// </summary>
	private void EndTutorialTurnRightAtPlatform()
	{
		RectTransform Effect = HudManager._this.TutorialTurnRightAtPlatformEffect;
		CanvasGroup canvasGroup = HudManager._this.TutorialTurnRightAtPlatform;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			Effect = HudManager._this.TutorialTurnRightAtPlatformEffectKeyBoard;
			canvasGroup = HudManager._this.TutorialTurnRightAtPlatformKeyBoard;
		}
		canvasGroup.gameObject.SetActive(value: false);
		Effect.gameObject.SetActive(value: false);
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
		SubState = 0;
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Jump3;
	}

	private void TutorialTurnRightAtPlatformBeginEffect()
	{
		RectTransform Notice = HudManager._this.TutorialTurnRightAtPlatformNotice;
		RectTransform Effect = HudManager._this.TutorialTurnRightAtPlatformEffect;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			Notice = null;
			Effect = HudManager._this.TutorialTurnRightAtPlatformEffectKeyBoard;
		}
		if (Notice != null)
		{
			Notice.gameObject.SetActive(value: false);
		}
		Effect.gameObject.SetActive(value: true);
		TutorialTurnRightAtPlatformContinueTouch();
	}

	private void TutorialTurnRightAtPlatformEndTouch()
	{
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
	}

	private void TutorialTurnRightAtPlatformContinueTouch()
	{
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
	}

	/// <summary>
	/// Third jump step, using the trophy hint; CanJumpBegin closes it through EndTutorialJump3.
	/// </summary>
	public void StartTutorialJump3()
	{
		Firebase_Analytics.Analytics_Tutorial_Step(7);
		CanvasGroup canvasGroup = HudManager._this.TutorialCollectTrophy;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialCollectTrophyKeyBoard;
		}
		canvasGroup.gameObject.SetActive(value: true);
		canvasGroup.alpha = 0f;
		LeanTween.alphaCanvas(canvasGroup, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true);
		Time.timeScale = 0f;
		MainCharacter._this._currentCharacterModel._animator.speed = 0f;
		SubState = 1;
	}

	public void EndTutorialJump3()
	{
		CanvasGroup canvasGroup = HudManager._this.TutorialCollectTrophy;
		if (typeTutorial == enumTypeTutorial.keyboard)
		{
			canvasGroup = HudManager._this.TutorialCollectTrophyKeyBoard;
		}
		canvasGroup.gameObject.SetActive(value: false);
		Time.timeScale = 1f;
		MainCharacter._this._currentCharacterModel._animator.speed = 1f;
		SubState = 0;
		// Saves TrophyText, and StartTutorialTrophyText writes the same value again when it runs.
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.TrophyText;
	}

	public void StartTutorialTrophyText()
	{
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.TrophyText;
		StartCoroutine(PlayAnimTutorialTrophyText());
	}

	/// <summary>
	/// Fades in from the current alpha and stays up until 2.5 s after the start. It then fades out
	/// over 0.5 s and is disabled when that ends, 3 s in all. WaitForSeconds follows scaled time,
	/// so a timeScale of 0 would stall it.
	/// </summary>
	private IEnumerator PlayAnimTutorialTrophyText()
	{
		HudManager._this.TutorialTrophyText.gameObject.SetActive(value: true);
		LeanTween.alphaCanvas(HudManager._this.TutorialTrophyText, 1f, 0.5f);
		yield return new WaitForSeconds(2.5f);
		LeanTween.alphaCanvas(HudManager._this.TutorialTrophyText, 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		HudManager._this.TutorialTrophyText.gameObject.SetActive(value: false);
	}

	public void StartTutorialComplete()
	{
		StartCoroutine(PlayAnimTutorialComplete());
	}

	/// <summary>
	/// Same fade pattern over 4 s. Only after the waits does it end intro camera mode, save
	/// Complete, switch to ControlType1 and log step 8. If the coroutine stops early, for example
	/// because this object is disabled, none of that happens.
	/// </summary>
	private IEnumerator PlayAnimTutorialComplete()
	{
		HudManager._this.TutorialComplete.gameObject.SetActive(value: true);
		LeanTween.alphaCanvas(HudManager._this.TutorialComplete, 1f, 0.5f);
		yield return new WaitForSeconds(3.5f);
		LeanTween.alphaCanvas(HudManager._this.TutorialComplete, 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		HudManager._this.TutorialComplete.gameObject.SetActive(value: false);
		CameraControl._this.EndIntroMode();
		SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Complete;
		MainCharacter._this.OnSwitchControlType(MainCharacter.enumCharacterTypeControl.ControlType1);
		Firebase_Analytics.Analytics_Tutorial_Step(8);
	}

	/// <summary>
	/// Only the turn-left step accepts left touches. SubState 1 starts the hold and passes the
	/// touch. SubState 3 resumes a paused hold but returns false, so that press only resumes play.
	/// </summary>
	public bool CanTouchLeftBegin()
	{
		if (IsInTutorialState())
		{
			if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.TurnLeftAtPlatform)
			{
				return false;
			}
			if (SubState == 1)
			{
				SubState = 2;
				TutorialTurnLeftAtPlatformBeginEffect();
			}
			else
			{
				if (SubState != 3)
				{
					return false;
				}
				SubState = 2;
				TutorialTurnLeftAtPlatformContinueTouch();
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A release while holding (SubState 2) freezes play and is blocked. Only SubState 10, set when
	/// the hold time is reached, lets the release pass.
	/// </summary>
	public bool CanTouchLeftEnd()
	{
		if (IsInTutorialState())
		{
			if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.TurnLeftAtPlatform)
			{
				return false;
			}
			if (SubState == 2)
			{
				SubState = 3;
				TutorialTurnLeftAtPlatformEndTouch();
			}
			if (SubState != 10)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Same pattern as CanTouchLeftBegin, for the move-right and turn-right steps. Right touches in
	/// any other tutorial step are blocked.
	/// </summary>
	public bool CanTouchRightBegin()
	{
		if (IsInTutorialState())
		{
			if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.MoveRight)
			{
				if (SubState == 1)
				{
					SubState = 2;
					TutorialMoveRightBeginEffect();
				}
				else
				{
					if (SubState != 3)
					{
						return false;
					}
					SubState = 2;
					TutorialMoveRightContinueTouch();
					return false;
				}
			}
			else
			{
				if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.TurnRightAtPlatform)
				{
					return false;
				}
				if (SubState == 1)
				{
					SubState = 2;
					TutorialTurnRightAtPlatformBeginEffect();
				}
				else
				{
					if (SubState != 3)
					{
						return false;
					}
					SubState = 2;
					TutorialTurnRightAtPlatformContinueTouch();
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// A release while holding freezes play and is blocked, in either right step. It passes only at
	/// SubState 10, set by TutorialMoveRightEventEnd or by the turn-right timer.
	/// </summary>
	public bool CanTouchRightEnd()
	{
		if (IsInTutorialState())
		{
			if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.MoveRight)
			{
				if (SubState == 2)
				{
					SubState = 3;
					TutorialMoveRightEndTouch();
				}
				if (SubState != 10)
				{
					return false;
				}
			}
			else
			{
				if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.TurnRightAtPlatform)
				{
					return false;
				}
				if (SubState == 2)
				{
					SubState = 3;
					TutorialTurnRightAtPlatformEndTouch();
				}
				if (SubState != 10)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// A jump step with its hint up (SubState 1) is closed here and the jump is allowed; other
	/// steps and substates block jumps. Example: in Jump2 with SubState 1, EndTutorialJump2 runs,
	/// the state becomes MoveRight, SubState becomes 0, and true is returned.
	/// </summary>
	public bool CanJumpBegin()
	{
		if (IsInTutorialState())
		{
			if (SubState != 1)
			{
				return false;
			}
			switch (SaveGame._this.dataSaveDetail.StateTutorial)
			{
			case SaveGame.StateTutorial.Jump1:
				EndTutorialJump1();
				break;
			case SaveGame.StateTutorial.Jump2:
				EndTutorialJump2();
				break;
			case SaveGame.StateTutorial.Jump3:
				EndTutorialJump3();
				break;
			default:
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Passes only while a jump hint is up. Once CanJumpBegin has closed the step, SubState is 0,
	/// so the release of that jump returns false in tutorial mode.
	/// </summary>
	public bool CanJumpEnd()
	{
		if (IsInTutorialState())
		{
			if (SubState != 1)
			{
				return false;
			}
			if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Jump1 && SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Jump2 && SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Jump3)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsInTutorialState()
	{
		return IsTutorial;
	}

	/// <summary>
	/// The argument is stored as is into IsTutorial; true switches on every gate.
	/// </summary>
	public void ConfigTutorialState(bool isComplete)
	{
		IsTutorial = isComplete;
	}

	/// <summary>
	/// Updates the step whose SubState is 2. It uses Time.deltaTime, which is 0 while timeScale is
	/// 0, so the turn timers stop whenever a release has frozen play.
	/// </summary>
	public void UpdateCheckTutorial()
	{
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.MoveRight)
		{
			if (SubState == 2)
			{
				Image EffectImage = HudManager._this.TutorialMoveRightEffectImage;
				if (typeTutorial == enumTypeTutorial.keyboard)
				{
					EffectImage = HudManager._this.TutorialMoveRightEffectImageKeyBoard;
				}
				// InverseLerp clamps to 0..1. With base x 10 and the character at 50, fill is
				// (50-10)/(90-10) = 0.5. Past 90 it stays at 1, and left of the base it stays at
				// 0.
				EffectImage.fillAmount = Mathf.InverseLerp(MoveRightBaseX, MoveRightEndX, MainCharacter._this._transform.position.x);
			}
		}
		else if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.TurnLeftAtPlatform)
		{
			if (SubState == 2)
			{
				// At 60 frames per second, deltaTime is about 0.0167, so 0.3 s of holding takes
				// about 18 frames.
				CurrentTimeDelayAction += Time.deltaTime;
				if (CurrentTimeDelayAction >= TimeDelayTurnLeftAtPlatform)
				{
					// SubState 10 is set before TouchLeftEnd so that CanTouchLeftEnd passes this
					// release. The End call then drops SubState to 0 and saves the next step.
					SubState = 10;
					MainCharacter._this.TouchLeftEnd();
					EndTutorialTurnLeftAtPlatform();
				}
				Image EffectImage2 = HudManager._this.TutorialTurnLeftAtPlatformEffectImage;
				if (typeTutorial == enumTypeTutorial.keyboard)
				{
					EffectImage2 = HudManager._this.TutorialTurnLeftAtPlatformEffectImageKeyBoard;
				}
				// This also runs on the finishing frame, where the clamped value reaches 1 on the
				// now hidden image.
				EffectImage2.fillAmount = Mathf.InverseLerp(0f, TimeDelayTurnLeftAtPlatform, CurrentTimeDelayAction);
			}
		}
		else if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.TurnRightAtPlatform && SubState == 2)
		{
			// Mirror of the turn-left timer using TimeDelayTurnRightAtPlatform. On finishing it
			// releases the right touch and saves Jump3.
			CurrentTimeDelayAction += Time.deltaTime;
			if (CurrentTimeDelayAction >= TimeDelayTurnRightAtPlatform)
			{
				SubState = 10;
				MainCharacter._this.TouchRightEnd();
				EndTutorialTurnRightAtPlatform();
			}
			Image EffectImage3 = HudManager._this.TutorialTurnRightAtPlatformEffectImage;
			if (typeTutorial == enumTypeTutorial.keyboard)
			{
				EffectImage3 = HudManager._this.TutorialTurnRightAtPlatformEffectImageKeyBoard;
			}
			EffectImage3.fillAmount = Mathf.InverseLerp(0f, TimeDelayTurnRightAtPlatform, CurrentTimeDelayAction);
		}
	}
}
