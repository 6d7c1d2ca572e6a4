/*
 * Owns the left and right NotifyEff badges and exposes itself through a static Instance set in
 * Awake. Start gives each badge an empty relic list and hides it at alpha 0. UpdateNotifyRelic
 * advances both badges one step per call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotifyRelic : MonoBehaviour
{
	public static NotifyRelic Instance;
	public NotifyEff _notifyLeft;
	public NotifyEff _notifyRight;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		_notifyLeft._listRelic = new List<NotifyEff.ListRelicNotify>();
		_notifyLeft._canvas.gameObject.SetActive(false);
		_notifyLeft._canvas.alpha = 0;
		_notifyRight._listRelic = new List<NotifyEff.ListRelicNotify>();
		_notifyRight._canvas.alpha = 0;
		_notifyRight._canvas.gameObject.SetActive(false);
	}

	public void AddEffect(SaveGame.Relic.typeRelic type, bool isLeft)
	{
	}

	public void UpdateNotifyRelic()
	{
		_notifyLeft.UpdateRelicActive();
		_notifyRight.UpdateRelicActive();
	}
}
