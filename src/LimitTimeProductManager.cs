/*
 * Runs a time-limited offer that lasts OFFER_LAST_TIME seconds from a start time. The start time
 * and an offer index are saved in PlayerPrefs, so the offer survives restarts. CheckLimitOffer
 * starts an offer when a stage number matches a trigger level. Each frame, Update recomputes
 * whether the offer is still valid and how much time is left, and shows or hides the icon and
 * countdown label. GetOfferNums derives seven quantities from the current offer index.
 */
using UnityEngine;

public class LimitTimeProductManager : MonoBehaviour {

	public GameObject iconObj;
	public UILabel   timeLabel;
	
	private static LimitTimeProductManager _instance;
	
	/// <summary>
	/// 28800 seconds, which is 8 hours.
	/// </summary>
	public const int OFFER_LAST_TIME = 28800;
	
	private System.DateTime offerStartTime;
	
	public const string LIMIT_OFFER_RECORD_TYPE = "LimitOfferRecordType";
	public const string LIMIT_OFFER_RECORD_TIME= "LimitOfferRecordTime";
	
	
	/// <summary>
	/// The position in this table plus one becomes the offer index. For example, reaching stage 26
	/// enables offer index 3.
	/// </summary>
	private int[] offerTriggerLevel = {10, 18, 26, 39, 52, 78, 91, 104, 117, 130, 143, 156, 169, 182, 195};
	
	private int offerIndex = 0;
	
	private bool offerNotified = false;
	public bool OfferNotifyed
	{
		get { return offerNotified;}
		set { offerNotified = value;}
	}
	
	
	// Use this for initialization
	void Start () {
		_instance = this;
		offerNotified = false;
		string savedOfferTime = PlayerPrefs.GetString(LIMIT_OFFER_RECORD_TIME, string.Empty);
		if (savedOfferTime.Equals(string.Empty))
		{
			// With no saved time, the start falls back to 2000-01-01. That date is far enough in
			// the past that the offer is already expired.
			offerStartTime = new System.DateTime(2000, 1, 1);
		}
		else {
			// Parses the string written by DateTime.ToString, both in the invariant culture.
			offerStartTime = System.DateTime.Parse(savedOfferTime, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		// Defaults to index 1 when nothing has been saved.
		offerIndex =  PlayerPrefs.GetInt(LIMIT_OFFER_RECORD_TYPE, 1);
	}
	
	/// <summary>
	/// Saves the start time as an invariant-culture string so that Start can parse it back in the
	/// same culture.
	/// </summary>
	public void EnalbeOfferWithIndex(int index)
	{
		offerStartTime = System.DateTime.Now;
		
		offerIndex = index;
		
		PlayerPrefs.SetString(LIMIT_OFFER_RECORD_TIME, offerStartTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt(LIMIT_OFFER_RECORD_TYPE, offerIndex);
		PlayerPrefs.Save();
		
		offerNotified = false;
	}

	/// <summary>
	/// Expires the offer by storing the 2000-01-01 start time. The current index is saved again
	/// unchanged.
	/// </summary>
	public void DisalbeCurrentOffer()
	{
		offerStartTime =new System.DateTime(2000, 1, 1);
		
		PlayerPrefs.SetString(LIMIT_OFFER_RECORD_TIME, offerStartTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt(LIMIT_OFFER_RECORD_TYPE, offerIndex);
		PlayerPrefs.Save();
		
		offerNotified = false;
	}

	public bool IsOfferEnable()
	{
		return offerValid;
	}
	
	public static LimitTimeProductManager GetInstance()
	{
		return _instance;
	}
	
	private bool offerValid = false;
	
	private double _offerTimeLeft = 0;
	
	/// <summary>
	/// Uses the value last computed by Update. For example, 3725.5 seconds formats as 01:02:05.
	/// </summary>
	public string GetTimeLeftString()
	{
		int hour = (int)(_offerTimeLeft/3600);
		int min = (int) ((_offerTimeLeft / 60)%60);
		int secnd = (int) (_offerTimeLeft%60);
		
		return hour.ToString("00") + ":"+min.ToString("00") +":"+ secnd.ToString("00");
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		System.DateTime localDate =  System.DateTime.Now;
		double secondsInterval= localDate.Subtract(offerStartTime).TotalSeconds;
		

		// _offerTimeLeft is updated only while the offer is valid, so after expiry it keeps its
		// last value.
		if (secondsInterval >=  OFFER_LAST_TIME)
		{
			
			offerValid =false;
		}
		else{
			offerValid = true;
			_offerTimeLeft = OFFER_LAST_TIME-secondsInterval;
		}
		
		if (offerValid)
		{
			iconObj.active = true;
			timeLabel.text = GetTimeLeftString();
		}
		else {
			iconObj.active = false;
		}
	}
	
	/// <summary>
	/// Integer division happens before the multiplication by 1. With offerIndex 3 the results are
	/// n1=21, n2=500, n3=4, n4=3, n5=1, n6=1 and n7=3.
	/// </summary>
	public void GetOfferNums(out int n1,out  int n2, out int n3, 
	                         out int n4, out int n5, out int n6,  out int n7)
	{
		
		n1 = n2 = n3 = n4 = n5 = n6 = n7 = 0;

		n1 = 15 + offerIndex*2;
		
		n2 = 200 + offerIndex*100;
		n3 = 1 + offerIndex*1;
		n4 = 2 + offerIndex / 3*1;
		n5 = 1 + offerIndex / 4*1;
		n6 = 1 + offerIndex / 5*1;
		
		n7 = 2 + offerIndex / 3*1;
		
	}
	
	/// <summary>
	/// Only the first matching level counts. A stage not in the table leaves the current offer
	/// unchanged.
	/// </summary>
	public void CheckLimitOffer(int stage)
	{
		
		for (int i = 0; i < offerTriggerLevel.Length; i++)
		{
			
			if (stage ==offerTriggerLevel[i] )
			{
				EnalbeOfferWithIndex(i+1);
				break;
			}
		}
	}
}
