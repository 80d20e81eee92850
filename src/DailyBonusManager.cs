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

	private static DailyBonusManager _instance;

	void Start () {
		_instance = this;
	}

	public static DailyBonusManager GetInstance()
	{
		return _instance;
	}

	public BONUS_STATUS GetBonusItemStatus(int day)
	{
		return BONUS_STATUS.UNAVAILABLE;
	}

	public bool HaveBonusItemCanCheck()
	{
		return false;
	}

	public void NotifyBonusItemClicked(int day, JMDailyBonusItemScript item)
	{
	}
}
