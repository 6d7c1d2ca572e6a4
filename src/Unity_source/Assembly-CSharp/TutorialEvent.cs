/*
 * Tags an object with a tutorial step, Complete unless set otherwise.
 */
using UnityEngine;

public class TutorialEvent : MonoBehaviour
{
	public SaveGame.StateTutorial StateTutorial = SaveGame.StateTutorial.Complete;
}
