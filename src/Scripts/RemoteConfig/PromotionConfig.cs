/*
 * Keeps the promotion setup in a persistent singleton and stores it in promotion.json under
 * persistentDataPath. The file holds a PromotionRemote whose fields are JSON strings:
 * Newtonsoft.Json handles the outer object, while JsonUtility handles the daily flow, retention
 * flow and each pack detail nested inside. DataLoad reads the file, and PareJsion unpacks those
 * strings into the working fields. When the file is missing or unreadable, DataDefault builds
 * everything from the GameDesign promotion sheets and DataSave writes it out.
 */
using System;
using System.IO;
using UnityEngine;

public class PromotionConfig : MonoBehaviour {

	public static PromotionConfig Instance;
	/// <summary>
	/// Serialized form: the source that PareJsion unpacks and the only object DataSave writes.
	/// </summary>
	public PromotionRemote _promtion;
	/// <summary>
	/// Unpacked working copies, rebuilt from _promtion by PareJsion or from the design sheets by
	/// DataDefault.
	/// </summary>
	public DailyFlow _dailyFlow;
	public RetentionFlow _retentionFlow;
	public PromotionDetail[] _promotionDetail;
	/// <summary>
	/// Set in Awake, so DataLoad and DataSave need Awake to have run first.
	/// </summary>
	public string SavePathJSON = string.Empty;

	/// <summary>
	/// DataDefault casts each sheet row index to this enum, so values 0 to 14 follow the sheet row
	/// order; None and the values after it start at 100.
	/// </summary>
	public enum Promotion{
		Head_Start,
		Double_Head_Start,
		Coin_Magnet,
		Double_Coin_Magnet,
		Slo_Mo,
		Double_Slo_Mo,
		Score_Doubler,
		Double_Score_Doubler,
		Best_Price,
		Double_Best_Price,
		Best_Seller,
		Coin_Tripler,
		Star_Doubler,
		Remove_Ads,
		Collector_Pack,
		None             	= 100,
		Remove_Ads_Nor 		= 101,
		Collector_Nor		= 102,
	}

	void Awake()
	{
		// Only the first instance survives: it sets the save path, starts with an empty
		// PromotionRemote and persists across scene loads, while later copies destroy their own
		// GameObject.
		if (Instance == null) {
			Instance = this;
			SavePathJSON = Application.persistentDataPath + "/promotion.json";
			Reset ();
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is added or reset,
	/// which likewise leaves an empty PromotionRemote.
	/// </summary>
	void Reset()
	{
		_promtion = new PromotionRemote();
	}

	/// <summary>
	/// When pareJsion is true, the working fields are rebuilt from _promtion before writing. The
	/// file is replaced with compact JSON. Any exception is logged and swallowed, so callers get no
	/// failure signal.
	/// </summary>
	public void DataSave(bool pareJsion = false)
	{
		try {
			if(pareJsion)PareJsion();
		var jSave = Newtonsoft.Json.JsonSerializer.CreateDefault();
			jSave.Formatting = Newtonsoft.Json.Formatting.None;
			StreamWriter stream = new StreamWriter(SavePathJSON);
			using (Newtonsoft.Json.JsonTextWriter jwriter = new Newtonsoft.Json.JsonTextWriter(stream))
			{
				jwriter.Formatting = jSave.Formatting;
				jSave.Serialize(jwriter, _promtion);
			}
			stream.Close();
			Debug.Log("Save JSON _promtion Success:" + SavePathJSON);
		} catch(Exception e) {
			Debug.Log("Save JSON _promtion Failed, So Save As Binary:" + e);
		}
	}

	/// <summary>
	/// A successful read returns early after unpacking. A missing file, or any exception while
	/// reading or unpacking, falls through to the defaults, which are then written over the file.
	/// _promtion must be non-null here, because its runtime type picks the deserialization target.
	/// </summary>
	public void DataLoad()
	{
		if (File.Exists(SavePathJSON))
		{
			try
			{
				var dataLoad = Newtonsoft.Json.JsonSerializer.CreateDefault();
				// Trailing content after the root object makes Deserialize throw, which sends the
				// load to the defaults.
				dataLoad.CheckAdditionalContent = true;
				StreamReader streamreader = new StreamReader(SavePathJSON);
				using (Newtonsoft.Json.JsonTextReader jreader = new Newtonsoft.Json.JsonTextReader(streamreader))
				{
					_promtion = dataLoad.Deserialize(jreader, _promtion.GetType()) as PromotionRemote;
				}
				PareJsion();

				Debug.Log("Parse Json Success path:" + SavePathJSON);
				return;
			}
			catch (Exception e)
			{
				Debug.LogError("Parse Json Failed:" + e);
			}
		}
		DataDefault ();
		DataSave (false);
	}
	/// <summary>
	/// Each nested string is parsed with JsonUtility and its fields are copied into new objects,
	/// one PromotionDetail per _listPromotion entry in the same order. Each flow must contain a
	/// _listPromo array and _listPromotion must be set, or the Length reads throw.
	/// </summary>
	void PareJsion()
	{
		DailyFlow newFlow = ConvertJson<DailyFlow> (_promtion._strJsonDailyFlow);

		_dailyFlow = new DailyFlow ();
		_dailyFlow._dayStart = newFlow._dayStart;
		_dailyFlow._listPromo = new string[newFlow._listPromo.Length];
		for (int i = 0; i < _dailyFlow._listPromo.Length; i++) {
			_dailyFlow._listPromo [i] = newFlow._listPromo [i];
		}

		RetentionFlow newReten = ConvertJson<RetentionFlow> (_promtion._strJsonRetentionFlow);

		_retentionFlow = new RetentionFlow ();
		_retentionFlow._listPromo = new string[newReten._listPromo.Length];
		for (int j = 0; j < _retentionFlow._listPromo.Length; j++) {
			_retentionFlow._listPromo [j] = newReten._listPromo [j];
		}

		_promotionDetail = new PromotionDetail[_promtion._listPromotion.Length];
		for (int i = 0; i < _promotionDetail.Length; i++) {
			PromotionDetail newPro = ConvertJson<PromotionDetail> (_promtion._listPromotion [i]._strJson);
			_promotionDetail[i] = new PromotionDetail ();
			_promotionDetail[i]._type = newPro._type;
			_promotionDetail[i]._isActive = newPro._isActive;
			_promotionDetail[i]._name = newPro._name;
			_promotionDetail[i]._storeID = newPro._storeID;
			_promotionDetail[i]._appleID = newPro._appleID;
			_promotionDetail[i]._googleID = newPro._googleID;
			_promotionDetail[i]._price = newPro._price;
			_promotionDetail[i]._percentOFF = newPro._percentOFF;
			_promotionDetail[i]._main_item_1 = newPro._main_item_1;
			_promotionDetail[i]._main_value_1 = newPro._main_value_1;
			_promotionDetail[i]._main_item_2 = newPro._main_item_2;
			_promotionDetail[i]._main_value_2 = newPro._main_value_2;
			_promotionDetail[i]._main_item_3 = newPro._main_item_3;
			_promotionDetail[i]._main_value_3 = newPro._main_value_3;
			_promotionDetail[i]._bonus_1 = newPro._bonus_1;
			_promotionDetail[i]._bonus_value_1 = newPro._bonus_value_1;
			_promotionDetail[i]._bonus_2 = newPro._bonus_2;
			_promotionDetail[i]._bonus_value_2 = newPro._bonus_value_2;
			_promotionDetail[i]._bonus_3 = newPro._bonus_3;
			_promotionDetail[i]._bonus_value_3 = newPro._bonus_value_3;
			_promotionDetail[i]._bonus_4 = newPro._bonus_4;
			_promotionDetail[i]._bonus_value_4 = newPro._bonus_value_4;
			_promotionDetail[i]._bonus_5 = newPro._bonus_5;
			_promotionDetail[i]._bonus_value_5 = newPro._bonus_value_5;
		}
	}
	/// <summary>
	/// Builds all data from the design sheets, then packs it into a fresh _promtion in the same
	/// nested-JSON form that PareJsion reads.
	/// </summary>
	private void DataDefault()
	{
		//--default
		_dailyFlow = new DailyFlow ();
		_dailyFlow._dayStart = "5-Jun-2018";
		_dailyFlow._listPromo = new string[GameDesign.Instance._FilePromotion._SheetDaily_Flow.totalData];
		for (int i = 0; i < _dailyFlow._listPromo.Length; i++) {
			_dailyFlow._listPromo [i] = GameDesign.Instance._FilePromotion._SheetDaily_Flow._propertyDetail[i].Pack;
		}

		_retentionFlow = new RetentionFlow ();
		_retentionFlow._listPromo = new string[GameDesign.Instance._FilePromotion._SheetRetention_Flow.totalData];
		for (int i = 0; i < _retentionFlow._listPromo.Length; i++) {
			_retentionFlow._listPromo [i] = GameDesign.Instance._FilePromotion._SheetRetention_Flow._propertyDetail[i].Pack;
		}

		_promotionDetail = new PromotionDetail[GameDesign.Instance._FilePromotion._SheetGeneral.totalData];
		for (int i = 0; i < _promotionDetail.Length; i++) {
			_promotionDetail[i] = new PromotionDetail();
			// Row i becomes promotion type i; for example, row 0 is Head_Start and row 10 is
			// Best_Seller, so sheet rows must follow the enum order.
			_promotionDetail [i]._type = (Promotion)i;
			_promotionDetail [i]._isActive = true;

			GameDesign.FilePromotion.SheetGeneral.PropertyDetail sGeneral = GameDesign.Instance._FilePromotion._SheetGeneral._propertyDetail [i];
			// The detail sheet is read at the same index, so it needs at least as many rows as the
			// general sheet.
			GameDesign.FilePromotion.SheetDetail_item.PropertyDetail sDetail = GameDesign.Instance._FilePromotion._SheetDetail_item._propertyDetail [i];

			_promotionDetail [i]._name = sGeneral.name;
			_promotionDetail [i]._storeID = sGeneral.Store_ID;
			_promotionDetail [i]._appleID = sGeneral.Apple_ID;
			_promotionDetail [i]._googleID = sGeneral.Google_ID;
			_promotionDetail [i]._price = sGeneral.Price;
			_promotionDetail [i]._percentOFF = sGeneral.Off;
			_promotionDetail [i]._main_item_1 = sDetail.main_Item_1;
			_promotionDetail [i]._main_value_1 = sDetail.m_value_1;
			_promotionDetail [i]._main_item_2 = sDetail.main_Item_2;
			_promotionDetail [i]._main_value_2 = sDetail.m_value_2;
			_promotionDetail [i]._main_item_3 = sDetail.main_Item_3;
			_promotionDetail [i]._main_value_3 = sDetail.m_value_3;
			_promotionDetail [i]._bonus_1 = sDetail.bonus_1;
			_promotionDetail [i]._bonus_value_1 = sDetail.b_value_1;
			_promotionDetail [i]._bonus_2 = sDetail.bonus_2;
			_promotionDetail [i]._bonus_value_2 = sDetail.b_value_2;
			_promotionDetail [i]._bonus_3 = sDetail.bonus_3;
			_promotionDetail [i]._bonus_value_3 = sDetail.b_value_3;
			_promotionDetail [i]._bonus_4 = sDetail.bonus_4;
			_promotionDetail [i]._bonus_value_4 = sDetail.b_value_4;
			_promotionDetail [i]._bonus_5 = sDetail.bonus_5;
			_promotionDetail [i]._bonus_value_5 = sDetail.b_value_5;
		}

		_promtion = new PromotionRemote ();
		_promtion._listPromotion = new PromotionPack[_promotionDetail.Length];
		// Written with JsonUtility so that ConvertJson in PareJsion can read these strings back.
		_promtion._strJsonDailyFlow = ConvertToStringJson (_dailyFlow);
		_promtion._strJsonRetentionFlow = ConvertToStringJson (_retentionFlow);

		for (int i = 0; i < _promtion._listPromotion.Length; i++) {
			_promtion._listPromotion [i] = new PromotionPack ();
			_promtion._listPromotion [i]._type = (Promotion)i;
			_promtion._listPromotion [i]._strJson = ConvertToStringJson (_promotionDetail[i]);
		}
	}

	/// <summary>
	/// Entry of the saved list: the pack type, plus its PromotionDetail stored as a JsonUtility
	/// string.
	/// </summary>
	[Serializable]
	public class PromotionPack
	{
		public Promotion _type;
		public string _strJson;
	}

	/// <summary>
	/// Root object of promotion.json; each string field holds nested JSON rather than plain text.
	/// </summary>
	[Serializable]
	public class PromotionRemote
	{
		public string _strJsonDailyFlow;
		public string _strJsonRetentionFlow;
		public PromotionPack[] _listPromotion;
	}

	/// <summary>
	/// One pack: store identifiers, price text and discount, up to three main items and five
	/// bonuses, each an item field paired with a value field.
	/// </summary>
	[Serializable]
	public class PromotionDetail
	{
		public Promotion _type;
		public bool _isActive;
		public string _name;
		public string _storeID;
		public string _appleID;
		public string _googleID;
		public string _price;
		public int _percentOFF;
		public int _main_item_1;
		public int _main_value_1;
		public int _main_item_2;
		public int _main_value_2;
		public int _main_item_3;
		public int _main_value_3;
		public int _bonus_1;
		public int _bonus_value_1;
		public int _bonus_2;
		public int _bonus_value_2;
		public int _bonus_3;
		public int _bonus_value_3;
		public int _bonus_4;
		public int _bonus_value_4;
		public int _bonus_5;
		public int _bonus_value_5;
	}

	[Serializable]
	public class DailyFlow
	{
		public string[] _listPromo;
		public string _dayStart = "5-Jun-2018";
	}

	[Serializable]
	public class RetentionFlow
	{
		public string[] _listPromo;
	}

	#region Convert Json Utility

	public string ConvertToStringJson<T>(T obj)
	{
		return JsonUtility.ToJson (obj);
	}

	public T ConvertJson<T>(string json)
	{
		return JsonUtility.FromJson<T> (json);
	}
	#endregion

	#region Mathf

	/// <summary>
	/// Maps a display name such as "Coin Magnet Pack" to Coin_Magnet by exact, case-sensitive
	/// comparison. Any other text gives None, and a null str throws.
	/// </summary>
	public static Promotion GetTypePromo( string str)
	{
		Promotion type = Promotion.None;
		if (str.Equals ("Head Start Pack")) {
			type = Promotion.Head_Start;
		} else if (str.Equals ("Double Head Start Pack")) {
			type = Promotion.Double_Head_Start;
		} else if (str.Equals ("Coin Magnet Pack")) {
			type = Promotion.Coin_Magnet;
		} else if (str.Equals ("Double Coin Magnet Pack")) {
			type = Promotion.Double_Coin_Magnet;
		} else if (str.Equals ("Slo-Mo Pack")) {
			type = Promotion.Slo_Mo;
		} else if (str.Equals ("Double Slo-Mo Pack")) {
			type = Promotion.Double_Slo_Mo;
		} else if (str.Equals ("Score Doubler Pack")) {
			type = Promotion.Score_Doubler;
		} else if (str.Equals ("Double Score Doubler Pack")) {
			type = Promotion.Double_Score_Doubler;
		} else if (str.Equals ("Best Seller Pack")) {
			type = Promotion.Best_Seller;
		} else if (str.Equals ("Remove Ads")) {
			type = Promotion.Remove_Ads;
		} else if (str.Equals ("Best Price Pack")) {
			type = Promotion.Best_Price;
		} else if (str.Equals ("Double Best Price Pack")) {
			type = Promotion.Double_Best_Price;
		} else if (str.Equals ("Collector Pack")) {
			type = Promotion.Collector_Pack;
		}
		return type;
	}

	/// <summary>
	/// Scales a price up by the discount as value × 100 / (100 − percent); for example, "3.99" at
	/// 50 gives 7.98. The value must parse with invariant culture, while the result is formatted
	/// with the current culture. A percent of 100 yields Infinity rather than throwing.
	/// </summary>
	public static string ConvertPrice(string value, int percent)
	{
		float a = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture) * 100 / (100 - percent);
		return Math.Round (a, 2).ToString ();
	}
	#endregion
}
