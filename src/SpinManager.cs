/*
 * Keeps track of when the last spin happened and whether a free spin is available, saving that
 * time in PlayerPrefs. Start loads the saved time. Each frame, Update sets the free flag once
 * SPIN_FREE_TIME seconds have passed and otherwise computes the time left, then updates the icon
 * label and the free sprite. SpinButton and the window label read the flag and the countdown
 * through the static instance, and UpdateSpinTime is called when a free spin is used.
 */
using UnityEngine;

public class SpinManager : MonoBehaviour {
	
	public const int SPIN_COST = 4;
	
	public UILabel _iconButtonLabel;
	public UISprite freeSprite;
	
	public const string LAST_SPIN_RECORD_NAME= "LastSpinTimeRecord";
	
	/// <summary>
	/// 43200 seconds, which is 12 hours.
	/// </summary>
	public const int SPIN_FREE_TIME = 43200;
	
	static SpinManager _instance;
	
	bool _freeSpinFlag = false;
	
	double _freeTimeLeft = 0; 
	
	string lastSpinTimeString; 
	System.DateTime lastSpinTime;
	
	public static SpinManager GetInstance()
	{
		return _instance;
	}
	
	// Use this for initialization
	void Start () {
		_instance = this;
		
		lastSpinTimeString = PlayerPrefs.GetString(LAST_SPIN_RECORD_NAME, string.Empty);
			
		if (lastSpinTimeString.Equals(string.Empty))
		{
			// With no saved time, the 2000-01-01 fallback makes a free spin available right away.
			lastSpinTime = new System.DateTime(2000, 1, 1);
		}
		else {
			lastSpinTime = System.DateTime.Parse(lastSpinTimeString, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Saving the old date makes the free spin available from the next Update.
	/// </summary>
	public void ResetSpinTime()
	{
		lastSpinTime = new System.DateTime(2000, 1, 1);
		 
		PlayerPrefs.SetString(LAST_SPIN_RECORD_NAME,  lastSpinTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
	
	public void UpdateSpinTime()
	{
		
		// Both the saved string and the parse in Start use the invariant culture, so the time
		// reads back the same way.
		lastSpinTime = System.DateTime.Now;
		
		PlayerPrefs.SetString(LAST_SPIN_RECORD_NAME, lastSpinTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		
		PlayerPrefs.Save();
		
		// The time just set is close to Now, so this always clears the flag and sets nearly the
		// full 43200 seconds left.
		System.DateTime localDate =  System.DateTime.Now;
		double secondsInterval= localDate.Subtract(lastSpinTime).TotalSeconds;
		

		if (secondsInterval >=  SPIN_FREE_TIME)
		{
			_freeSpinFlag = true;
		}
		else {
			_freeSpinFlag = false;
			_freeTimeLeft = SPIN_FREE_TIME-secondsInterval;
		}
	}
	
	public bool IsFreeSpinReady()
	{
		return _freeSpinFlag;
	}
	
	/// <summary>
	/// Formats the last computed time left, so 43200 becomes 12:00:00. While a free spin is ready,
	/// this value is not refreshed.
	/// </summary>
	public string GetTimeLeftString()
	{
		int hour = (int)(_freeTimeLeft/3600);
		int min = (int) ((_freeTimeLeft / 60)%60);
		int secnd = (int) (_freeTimeLeft%60);
		
		return hour.ToString("00") + ":"+min.ToString("00") +":"+ secnd.ToString("00");
	}
	
	// Update is called once per frame
	void Update () {
		
		// The flag is recomputed from the system clock every frame, so changing the device time
		// changes when it flips.
		System.DateTime localDate =  System.DateTime.Now;
		double secondsInterval= localDate.Subtract(lastSpinTime).TotalSeconds;
		

		if (secondsInterval >=  SPIN_FREE_TIME)
		{
			_freeSpinFlag = true;
		}
		else {
			_freeSpinFlag = false;
			_freeTimeLeft = SPIN_FREE_TIME-secondsInterval;
		}
		
		
		
		// In the free state the label text is set but hidden with alpha 0, and the free sprite is
		// shown in its place.
		if (_freeSpinFlag)
		{
			_iconButtonLabel.text = "FREE";
			_iconButtonLabel.alpha = 0;
			
			freeSprite.alpha = 1;
		}
		else
		{
			_iconButtonLabel.text = GetTimeLeftString();
			_iconButtonLabel.alpha = 1;
			
			freeSprite.alpha = 0;
		}
		
	}
}
