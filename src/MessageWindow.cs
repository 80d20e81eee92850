/*
 * Opens and closes the game's pop-up windows. Each is an object fixed in the scene and shown by
 * activating it, except the booster buy window, which is made fresh from a prefab and destroyed on
 * close. A few Show methods fill labels or store a value first. ShowMessage keeps the message type
 * that Type reports, and ShowPurchaseBooster keeps the index for BackBoostIndex. The limit-offer
 * and bonus-flash windows take their numbers and icon just before they open. StageFailed opens no
 * window but switches UIManager to the game-over view.
 */
using UnityEngine;

/// <summary>
/// Every pop-up window of the game. Each window is one object, shown by activating it and closed
/// by deactivating it.
/// </summary>
public class MessageWindow : MonoBehaviour {

	/// <summary>
	/// Message types that MessageOKButton acts on; a warning's OK only hides.
	/// </summary>
	public const int TYPE_WARNING = 3;

	public GameObject messageWindow;
	public UILabel messageLabel;
	public GameObject purchaseDiamondsWindow;
	public GameObject purchaseCoinsWindow;
	public GameObject purchaseLifeWindow;
	public GameObject boostPurchaseWindow;
	public GameObject buyBoosterWindowPrefab;
	public GameObject boostUnlockWindow;
	public GameObject dailyBonusWindow;
	public GameObject limitOfferWindow;
	public UILabel[] limitOfferLabels;
	public UILabel limitOfferTimeLabel;
	public GameObject miikWindow;
	public GameObject bonusFlashWindow;
	public UISprite bonusFlashIcon;
	public UILabel bonusFlashLabel;
	public GameObject emailWindow;
	public GameObject settingWindow;
	public GameObject supportUsWindow;
	public GameObject facebookMessageWindow;
	public GameObject firstPurchaseWindow;
	public GameObject christmasPurchaseWindow;
	public GameObject firstPurchaseSplashWindow;
	public GameObject christmasPurchaseSplashWindow;
	public GameObject friendAppRequestWindow;
	public UILabel friendAppRequestLabel;
	public GameObject pauseWindow;
	public GameObject reviewWindow;
	public GameObject dialogWindow;

	private static MessageWindow _instance;

	/// <summary>
	/// 0 until the first message is shown; each ShowMessage replaces it, so Type tells only about
	/// the latest message.
	/// </summary>
	private int _type = 0;
	private int _backBoostIndex = 0;
	/// <summary>
	/// The one live buy window made from the prefab, or null when none is open.
	/// </summary>
	private GameObject _buyBoosterWindow;

	void Start () {
		_instance = this;
	}

	public static MessageWindow GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// The type of the message shown last; MessageOKButton acts on it.
	/// </summary>
	public int Type
	{
		get { return _type; }
	}

	/// <summary>
	/// The booster that the booster purchase window sells.
	/// </summary>
	public int BackBoostIndex
	{
		get { return _backBoostIndex; }
	}

	/// <summary>
	/// Logs each opening with the window's name before activating it; closing is not logged.
	/// </summary>
	private void Open(GameObject window)
	{
		Debug.Log("MessageWindow  Open  " + window.name);
		window.active = true;
	}

	private void Close(GameObject window)
	{
		window.active = false;
	}

	public void ShowMessage(string text, int type)
	{
		// The type is set before the window opens, so a button press on it acts on this message's
		// type.
		_type = type;
		messageLabel.text = text;
		Open(messageWindow);
	}

	public void ShowWarning(string text)
	{
		ShowMessage(text, TYPE_WARNING);
	}

	public void Hide()
	{
		Close(messageWindow);
	}

	public void PurchaseDiamonds()
	{
		Open(purchaseDiamondsWindow);
	}

	public void PurchaseDiamondsClose()
	{
		Close(purchaseDiamondsWindow);
	}

	public void PurchaseCoins()
	{
		Open(purchaseCoinsWindow);
	}

	public void PurchaseCoinsClose()
	{
		Close(purchaseCoinsWindow);
	}

	public void PurchaseLifeClose()
	{
		Close(purchaseLifeWindow);
	}

	public void ShowPurchaseBooster(int i)
	{
		// Stored before the window opens, so the window reads the booster it sells from
		// BackBoostIndex.
		_backBoostIndex = i;
		Open(boostPurchaseWindow);
	}

	public void CloseBoostPurchaseWindow()
	{
		Close(boostPurchaseWindow);
	}

	/// <summary>
	/// A fresh buy window from its prefab; its index is set before its Start fills the labels.
	/// </summary>
	public void ShowBuyBoosterWindow(int i)
	{
		// Any earlier buy window is destroyed first, so at most one exists at a time.
		CloseBuyBoosterWindow();
		_buyBoosterWindow = (GameObject)Instantiate(buyBoosterWindowPrefab);
		// Parented under this object so that it lives in the same UI tree as the other windows.
		_buyBoosterWindow.transform.parent = transform;
		_buyBoosterWindow.active = true;
		((JMBuyBoosterWindow)_buyBoosterWindow.GetComponent(typeof(JMBuyBoosterWindow))).SetBoosterIndex(i);
	}

	public void CloseBuyBoosterWindow()
	{
		if (_buyBoosterWindow != null)
			Destroy(_buyBoosterWindow);
		// Reset so that a second close does nothing and the next Show starts with no window.
		_buyBoosterWindow = null;
	}

	public void ShowBoostUnlockWindow()
	{
		Open(boostUnlockWindow);
	}

	public void CloseBoostUnlockWindow()
	{
		Close(boostUnlockWindow);
	}

	public void ShowDailyBonusWindow()
	{
		Open(dailyBonusWindow);
	}

	public void CloseDailyBonusWindow()
	{
		Close(dailyBonusWindow);
	}

	/// <summary>
	/// Shows the seven contents of the current offer and its time left.
	/// </summary>
	public void ShowLimitOfferWindow()
	{
		int[] n = new int[7];
		// Fills the seven values in this order: diamonds, coins, boosters 1 to 4, then lives, the
		// same order IAPConnection pays them in. limitOfferLabels needs at least seven entries,
		// one per value.
		LimitTimeProductManager.GetInstance().GetOfferNums(out n[0], out n[1], out n[2], out n[3], out n[4], out n[5], out n[6]);
		for (int i = 0; i < n.Length; i++)
			limitOfferLabels[i].text = n[i].ToString();
		// The time left is read once, when the window opens; this method does not refresh it.
		limitOfferTimeLabel.text = LimitTimeProductManager.GetInstance().GetTimeLeftString();
		Open(limitOfferWindow);
	}

	public void CloseLimitOfferWindow()
	{
		Close(limitOfferWindow);
	}

	/// <summary>
	/// The spin-wheel window.
	/// </summary>
	public void ShowMiikWindow()
	{
		Open(miikWindow);
	}

	public void CloseMiikWindow()
	{
		Close(miikWindow);
	}

	/// <summary>
	/// Flashes a reward: kind 1 coins, 2 diamonds, 3 to 6 boosters 1 to 4, 7 lives.
	/// </summary>
	public void ShowBonusFlashWindow(int kind, int amount, bool keep)
	{
		// Indexed by kind, with entry 0 left empty; kind 4 with amount 3 shows propsBoost2 and +3.
		// Kinds outside 0 to 7 have no entry.
		string[] icons = { "", "PopWindowCoins", "PopWindowDiamond", "propsBoost1", "propsBoost2", "propsBoost3", "propsBoost4", "PopWindowLife" };
		bonusFlashIcon.spriteName = icons[kind];
		bonusFlashLabel.text = "+" + amount;
		Open(bonusFlashWindow);
	}

	public void CloseBonusFlashWindow()
	{
		Close(bonusFlashWindow);
	}

	public void ShowEmailWindow()
	{
		Open(emailWindow);
	}

	public void CloseEmailWindow()
	{
		Close(emailWindow);
	}

	public void ShowSettingWindow()
	{
		Open(settingWindow);
	}

	public void CloseSettingWindow()
	{
		Close(settingWindow);
	}

	public void ShowSupportUsWindow()
	{
		Open(supportUsWindow);
	}

	public void CloseSupportUsWindow()
	{
		Close(supportUsWindow);
	}

	public void ShowFacebookMessageWindow()
	{
		Open(facebookMessageWindow);
	}

	public void CloseFacebookMessageWindow()
	{
		Close(facebookMessageWindow);
	}

	public void ShowFirstPurchaseWindow()
	{
		Open(firstPurchaseWindow);
	}

	public void CloseFirstPurchaseWindow()
	{
		Close(firstPurchaseWindow);
	}

	public void CloseChristmasPurchaseWindow()
	{
		Close(christmasPurchaseWindow);
	}

	public void CloseFirstPurchaseSplashWindow()
	{
		Close(firstPurchaseSplashWindow);
	}

	public void CloseChristmasPurchaseSplashWindow()
	{
		Close(christmasPurchaseSplashWindow);
	}

	public void ShowFriendAppRequest(string text)
	{
		friendAppRequestLabel.text = text;
		Open(friendAppRequestWindow);
	}

	public void CloseFriendAppRequest()
	{
		Close(friendAppRequestWindow);
	}

	public void ConfirmFriendAppRequest()
	{
		// Hands the pending request to the leaderboard panel; this method leaves the window open.
		FacebookLeaderboardPannel.GetInstance().AcceptPendingAppRequest();
	}

	public void ClosePauseWindow()
	{
		Close(pauseWindow);
	}

	public void CloseReviewWindow()
	{
		Close(reviewWindow);
	}

	public void CloseDialog()
	{
		Close(dialogWindow);
	}

	/// <summary>
	/// Ends the stage in play as failed, on the game-over view.
	/// </summary>
	public void StageFailed(bool showView)
	{
		Debug.Log("MessageWindow  StageFailed  enter");
		// Switches views through UIManager rather than opening a window of its own.
		UIManager.GetInstance().ShowView(UIManager.VIEW_GAME_OVER);
	}
}
