/*
 * Plays the click sound on click, then opens the ShareManager share menu picked by the shareType
 * field.
 */
using UnityEngine;

public class ShareButtonClickScript : MonoBehaviour {
	public enum ShareType {
		SHARE_DAILY_BONUS = 1,
		SHARE_DAILY_LIFE = 2,
		SHARE_1YUAN_BONUS = 3,
		SHARE_FIRST_PURCHASE = 4,
		SHARE_CHRISTMAS_PURCHASE = 5
	}
	public ShareType shareType = ShareType.SHARE_DAILY_BONUS;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		// Only SHARE_DAILY_LIFE goes to ShareDailyLife, whose result handler can refill lives; a
		// value outside the enum matches no case, so only the sound plays.
		switch(shareType) {
		case ShareType.SHARE_DAILY_LIFE:
			ShareManager.GetInstance().ShareDailyLife();
			break;
		case ShareType.SHARE_DAILY_BONUS:
			ShareManager.GetInstance().ShareDailyBonus();
			break;
		case ShareType.SHARE_1YUAN_BONUS:
			ShareManager.GetInstance().Share1Yuan();
			break;
		case ShareType.SHARE_CHRISTMAS_PURCHASE:
			ShareManager.GetInstance().ShareChristmasPurchase();
			break;
		case ShareType.SHARE_FIRST_PURCHASE:
			ShareManager.GetInstance().ShareFirstPurchase();
			break;
		}
		
	}
	
}
