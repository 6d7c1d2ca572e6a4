/*
 * Runs a world-selection screen built on a horizontal snap scroller. Each LateUpdate checks
 * whether the scroller's page has changed and, if so, refreshes the play or unlock controls
 * through LoadWorldInfo. The same pass scales and shifts every world card according to its
 * distance from the screen centre. LoadWorldInfo stores the shown world in _world, which
 * OnButtonPlay then reads to switch worlds, open the dancers menu, or ask to spend stars on an
 * unlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudWorld : BaseHUDScreen
{
	public static HudWorld Instance;
	public Image _button;
	public Image _iconStar;
	public Text _txtUnlok;
	public Text _txtPrice;
	public Text _txtPurchase;
	public UnityEngine.UI.Extensions.HorizontalScrollSnap _scorllBar;
	public WorldInterface[] _listWord;

	private int StateLoadModel;
	private int TargetPage;
	/// <summary>
	/// Starts at 0, so LateUpdate refreshes only on a page change; InitIn covers the first page
	/// shown.
	/// </summary>
	private int lastPage = 0;
	/// <summary>
	/// Index of the world last shown by LoadWorldInfo; OnButtonPlay acts on this value.
	/// </summary>
	private int _world;

	private void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		// The scroller opens on the page of the world last saved as played.
		_scorllBar.StartingScreen = SaveGame._this.dataSaveDetail._typeMapPlay;
	}

	public override void InitIn()
	{
		LoadWorldInfo(_scorllBar._currentPage);
	}

	public override void InitOut()
	{
	}

	public void LoadWorldInfo(int world)
	{
		// All three controls are hidden first, so each branch enables only what it needs.
		_iconStar.gameObject.SetActive(false);
		_txtUnlok.gameObject.SetActive(false);
		_button.gameObject.SetActive(false);
		_world = world;
		// Index 2 or higher keeps everything hidden and returns before the card rescale below.
		if (world >= 2)
		{
			return;
		}
		if (SaveGame._this.dataSaveDetail._listWorld[_world]._unlock)
		{
			_button.gameObject.SetActive(true);
			_button.transform.localPosition = new Vector2(0, -220);
			// On IphoneX layouts the button sits higher and is shrunk to 0.8.
			if (DeviceSpecific.IphoneX())
			{
				_button.transform.localPosition = new Vector2(0, -170);
				_button.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
			_txtPrice.text = "GO NOW!";
			_txtPurchase.gameObject.SetActive(false);
		}
		else if (!SaveGame._this.dataSaveDetail._listWorld[_world]._unlock)
		{
			switch (_world)
			{
				case 2:
					{
						break;
					}
				default:
					{
						string t1 = " Unlock this World by reaching Professional Area\nin \"Mars Sky land\", or unlock now by";
						_txtUnlok.text = t1;
						_txtPurchase.gameObject.SetActive(true);
						_txtUnlok.gameObject.SetActive(true);
						_iconStar.gameObject.SetActive(true);
						// The price is the world's star cost from design data, formatted with "n0"
						// thousands separators, e.g. 12500 becomes "12,500" under an English
						// culture.
						_txtPrice.text = GameDesign.Instance._FileSkyDance_World._SheetWorld._propertyDetail[_world].star.ToString("n0");
						_button.gameObject.SetActive(true);
						_button.transform.localPosition = new Vector2(0, -240);
						if (DeviceSpecific.IphoneX())
						{
							_txtUnlok.transform.localPosition = new Vector2(0, -130);
							_txtUnlok.fontSize = 20;
							_button.transform.localPosition = new Vector2(0, -195);
							_button.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
						}
						break;
					}
			}
		}
		if (DeviceSpecific.IphoneX())
		{
			for (int i = 0; i < _listWord.Length; i++)
			{
				_listWord[i]._rect.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
	}

	private bool CanLoadModel()
	{
		// True only when the user isn't dragging, the snap isn't lerping and horizontal scroll
		// speed is at most 20.
		return (!_scorllBar._pointerDown && !_scorllBar._lerp && Mathf.Abs(_scorllBar._scroll_rect.velocity.x) <= 20);
	}

	public void OnButtonPlay()
	{
		if (SaveGame._this.dataSaveDetail._listWorld[_world]._unlock)
		{
			// Choosing a different world saves it as played and starts HudController's
			// ChangeWorld; choosing the current world opens the dancers menu.
			if (SaveGame._this.dataSaveDetail._typeMapPlay != _world)
			{
				SaveGame._this.dataSaveDetail._typeMapPlay = _world;
				HudController.Instance.StartCoroutine(HudController.Instance.ChangeWorld());
			}
			else
			{
				HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
			}
		}
		else
		{
			var tmp = GameDesign.Instance._FileSkyDance_World._SheetWorld._propertyDetail[_world];

			string title = "Unlock Ice Skyland";
			string detail = "Are you sure you want to unlock Ice Skyland? This cost " + tmp.star.ToString("n0") + " star.";

			// Only world 1 has an unlock path here; a press on any other locked index does
			// nothing.
			switch (_world)
			{
				case 1:
					{ 
						// With enough stars, an Unlock_World dialog opens with the world index as
						// its payload; otherwise a star popup shows the cost.
						if (SaveGame._this.dataSaveDetail._star >= tmp.star)
						{
							HudController.Instance.InitDialog(Dialog.TypeDialog.Unlock_World,
							title,
							detail,
							null,
							(object)_world,
							true,
							true,
							"No",
							"Yes");
						}
						else
						{
							HudController.Instance.PopupDialogStar(tmp.star);
						}
						break;
					}
				
			}
		}
	}

	/// <summary>
	/// Shows the loader, waits for it to finish, reloads segment and sun data for the saved world,
	/// frees memory, then hides the loader.
	/// </summary>
	private IEnumerator ChangeWorld()
	{
		LoadingMini.Instance.SetInLoading(1f, null);
		while (LoadingMini.Instance._isLoading)
		{
			yield return null;
		}

		yield return new WaitForSeconds(1f);
		SegmentManager._this.LoadSegmentWorldConfig(SaveGame._this.GetCurrentWorldPlay(), true);
		SunFollow._this.Init(SaveGame._this.GetCurrentWorldPlay());
		// The collection runs before UnloadUnusedAssets so that dropped managed references no
		// longer keep the previous world's assets alive.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(1f);
		LoadingMini.Instance.SetOutLoading();
	}

	private void LateUpdate()
	{
		if (lastPage != _scorllBar._currentPage)
		{
			lastPage = _scorllBar._currentPage;
			LoadWorldInfo(_scorllBar._currentPage);
		}
		// With distance 420, a card at the centre gets scale 1 and offset 0; at 210 px away, size
		// is 0.5, scale 0.7 and offset 225; at 420 px or more, scale clamps to 0.4 and offset to
		// 450.
		float pianX = Screen.width / 2f;
		int distance = 420;
		for (int i = 0; i < _listWord.Length; i++)
		{
			float posX = _listWord[i]._scale.transform.position.x;
			float deltaX = Mathf.Abs(posX - pianX);
			float size = (distance - deltaX) / distance;
			float sizeF = 0.4f + 0.6f * size;
			if (sizeF < 0.4f)
			{
				sizeF = 0.4f;
			}
			if (sizeF > 1)
			{
				sizeF = 1;
			}
			_listWord[i]._scale.transform.localScale = new Vector3(sizeF, sizeF, sizeF);
			float posDistance = 450 - 450 * size;
			if (posDistance < 0)
			{
				posDistance = 0;
			}
			if (posDistance > 450)
			{
				posDistance = 450;
			}
			// Distance is read from _scale's world x, but the offset goes on _rect; cards right of
			// centre move left and cards left of it move right.
			if (posX > pianX)
			{
				posDistance = posDistance * -1;
			}
			_listWord[i]._rect.localPosition = new Vector3(posDistance, 0, 0);
		}
	}

	/// <summary>
	/// Corner 0 is bottom-left and corner 2 is top-right, so this returns the world-space width.
	/// </summary>
	private float GetWorldCornersWidth(RectTransform obj)
	{
		Vector3[] corners = new Vector3[4];
		obj.GetWorldCorners(corners);
		float width = corners[2].x - corners[0].x;
		return width;
	}

	/// <summary>
	/// Returns the world-space x of the left edge (the bottom-left corner).
	/// </summary>
	private float GetWorldCornersX(RectTransform obj)
	{
		Vector3[] corners = new Vector3[4];
		obj.GetWorldCorners(corners);
		var x = corners[0].x;
		return x;
	}
}
