using UnityEngine;

/// <summary>
/// Daily bonus: seven day tiles claimed in order, one claim a calendar day; after day 7 the
/// cycle starts again at day 1.
/// </summary>
public class DailyBonusManager : MonoBehaviour {

	public enum BONUS_STATUS {
		UNAVAILABLE,
		CLAIMED,
		CLAIMABLE
	}

	private const string DAILY_BONUS_DAY_RECORD = "DailyBonusDayRecord";
	private const string DAILY_BONUS_TIME_RECORD = "DailyBonusTimeRecord";

	private static DailyBonusManager _instance;

	void Start () {
		_instance = this;
	}

	public static DailyBonusManager GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// True when the last claim was made on today's calendar date.
	/// </summary>
	private bool ClaimedToday()
	{
		string claimTime = PlayerPrefs.GetString(DAILY_BONUS_TIME_RECORD, string.Empty);
		return !claimTime.Equals(string.Empty) && System.DateTime.Parse(claimTime, System.Globalization.CultureInfo.InvariantCulture).Date == System.DateTime.Now.Date;
	}

	public BONUS_STATUS GetBonusItemStatus(int day)
	{
		int lastDay = PlayerPrefs.GetInt(DAILY_BONUS_DAY_RECORD, 0);
		// Once day 7 is claimed, the next calendar day starts the cycle again at day 1.
		if (lastDay == 7 && !ClaimedToday())
			lastDay = 0;
		if (day <= lastDay)
			return BONUS_STATUS.CLAIMED;
		if (day == lastDay + 1 && !ClaimedToday())
			return BONUS_STATUS.CLAIMABLE;
		return BONUS_STATUS.UNAVAILABLE;
	}

	public bool HaveBonusItemCanCheck()
	{
		return !ClaimedToday();
	}

	/// <summary>
	/// Claims the day if it is the claimable one: pays 100 coins a day number, flashes the reward
	/// and redraws the tile.
	/// </summary>
	public void NotifyBonusItemClicked(int day, JMDailyBonusItemScript item)
	{
		Debug.Log("DailyBonusManager  NotifyBonusItemClicked  enter " + day);
		if (GetBonusItemStatus(day) != BONUS_STATUS.CLAIMABLE)
			return;
		PlayerPrefs.SetInt(DAILY_BONUS_DAY_RECORD, day);
		PlayerPrefs.SetString(DAILY_BONUS_TIME_RECORD, System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
		UserManager.GetInstance().AddCorns(100 * day);
		MessageWindow.GetInstance().ShowBonusFlashWindow(1, 100 * day, false);
		item.UpdateStatus();
	}
}
