/*
 * Drives the in-game props bar: five props, each unlocked by the player's stage, with counts kept
 * in PlayerPrefs and shown on the buttons. A click on a locked prop does nothing, and a click on
 * an empty prop opens the booster purchase. Props 2 and 4 are used at once, while props 1, 3 and 5
 * toggle a selected state, at most one at a time, that is tinted green. UpdatePropsStatus redraws
 * every button from the flags and counts and runs after each change. The panel slides between a
 * hidden and a shown height with iTween.
 */
using UnityEngine;

public class GamePropsPanel : MonoBehaviour {

	// Const
	public const int PROP1_ENALBE_STAGE		= 5;
	/// <summary>
	/// Unlock stages continue from prop 1 at stage 5; prop 5 (stage 25) unlocks before prop 4
	/// (stage 61).
	/// </summary>
	public const int PROP2_ENALBE_STAGE		= 9;
	public const int PROP3_ENALBE_STAGE		= 15;
	public const int PROP4_ENALBE_STAGE		= 61;
	public const int PROP5_ENALBE_STAGE		= 25;
	/// <summary>
	/// Prices written into the price labels by UpdatePropsStatus, which sets those labels to alpha
	/// 0 again at its end.
	/// </summary>
	public const int PROP1_CONST			= 50;
	public const int PROP2_CONST			= 70;
	public const int PROP3_CONST			= 90;
	public const int PROP4_CONST			= 60;
	public const int PROP5_CONST			= 120;
	/// <summary>
	/// Local y of the panel when collapsed and when shown; Start parks it at the hidden height.
	/// </summary>
	private const int HIDE_POS_Y			= -600;
	private const int SHOW_POS_Y			= -430;

	/// <summary>
	/// PlayerPrefs keys for the five counts; ReadRecords treats a missing key as 3.
	/// </summary>
	private const string PROP1_COUNT_RECORD = "Prop1CountRecordName";
	private const string PROP2_COUNT_RECORD = "Prop2CountRecordName";
	private const string PROP3_COUNT_RECORD = "Prop3CountRecordName";
	private const string PROP4_COUNT_RECORD = "Prop4CountRecordName";
	private const string PROP5_COUNT_RECORD = "Prop5CountRecordName";
	
	/// <summary>
	/// Seconds for each slide between the two heights.
	/// </summary>
	private const float tweenTime			= 1.5f;
	
	// Instance to access the game props panel
	static GamePropsPanel _intance;

	// Components
	public GameObject prop1Button;
	public GameObject prop1InnerObj;
	public UISprite prop1Coins;
	public UILabel prop1PriceLabel;
	public UISprite prop1LockSprite;
	public GameObject prop2Button;
	public GameObject prop2InnerObj;
	public UISprite prop2Coins;
	public UILabel prop2PriceLabel;
	public UISprite prop2LockSprite;
	public GameObject prop3Button;
	public GameObject prop3InnerObj;
	public UISprite prop3Coins;
	public UILabel prop3PriceLabel;
	public UISprite prop3LockSprite;
	public GameObject prop4Button;
	public GameObject prop4InnerObj;
	public UISprite prop4Coins;
	public UILabel prop4PriceLabel;
	public UISprite prop4LockSprite;
	public GameObject prop5Button;
	public GameObject prop5InnerObj;
	public UISprite prop5Coins;
	public UILabel prop5PriceLabel;
	public UISprite prop5LockSprite;
	public UISprite prop1NumBg;
	public UISprite prop2NumBg;
	public UISprite prop3NumBg;
	public UISprite prop4NumBg;
	public UISprite prop5NumBg;
	public UILabel prop1NumLabel;
	public UILabel prop2NumLabel;
	public UILabel prop3NumLabel;
	public UILabel prop4NumLabel;
	public UILabel prop5NumLabel;
	
	public UISprite prop1Bg;
	public UISprite prop2Bg;
	public UISprite prop3Bg;
	public UISprite prop4Bg;
	public UISprite prop5Bg;

	/// <summary>
	/// Unlock flags are refreshed only by UpdatePropsStatus, so all stay false until its first
	/// call.
	/// </summary>
	private bool prop1Enabel = false;
	private bool prop2Enabel = false;
	private bool prop3Enabel = false;
	private bool prop4Enabel = false;
	private bool prop5Enabel = false;

	/// <summary>
	/// In-memory copies of the stored counts. Every change is written back and saved at once, so
	/// rereading the records loses nothing.
	/// </summary>
	private int prop1Count = 0;
	private int prop2Count = 0;
	private int prop3Count = 0;
	private int prop4Count = 0;
	private int prop5Count = 0;

	/// <summary>
	/// Selection flags for the three toggling props. NotifyPropsButtonClicked keeps at most one of
	/// them true, but the public setters below do not enforce that.
	/// </summary>
	private bool prop1Pressed = false;
	private bool prop3Pressed = false;
	private bool prop5Pressed = false;
	
	// Collapse button for collapse and dos
	public GameObject collapseButton;

	// Whether the port state is collapsed
	private bool _collapsed = true;

	// Use this for initialization
	void Start () {
		// The instance is set here, so GetInstance returns null to any caller that runs before
		// Start.
		_intance = this;
		transform.localPosition = new Vector3 (transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z);
		ReadRecords ();
	}

	/// <summary>
	/// Answers from the cached flags; a type outside 1 to 5 gives false.
	/// </summary>
	public bool IsPropEnabled(int propType) {
		switch (propType) {
		case 1: return prop1Enabel;
		case 2: return prop2Enabel;
		case 3: return prop3Enabel;
		case 4: return prop4Enabel;
		case 5: return prop5Enabel;
		}
		return false;
	}

	/// <summary>
	/// The setter changes only the flag; the green tint follows on the next UpdatePropsStatus.
	/// </summary>
	public bool Prop1Pressed {
		get { return prop1Pressed; }
		set { prop1Pressed = value; }
	}

	public bool Prop3Pressed {
		get { return prop3Pressed; }
		set { prop3Pressed = value; }
	}

	public bool Prop5Pressed {
		get { return prop5Pressed; }
		set { prop5Pressed = value; }
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="GamePropsPanel"/> is collapsed.
	/// </summary>
	/// <value>
	/// <c>true</c> if collapsed; otherwise, <c>false</c>.
	/// </value>
	public bool Collapsed {
		get {
			return _collapsed;
		}
	}

	// Read player records from pref
	private void ReadRecords() {
		// A key that was never written yields 3, so a new player starts with three of each prop.
		prop1Count = PlayerPrefs.GetInt (PROP1_COUNT_RECORD, 3);
		prop2Count = PlayerPrefs.GetInt (PROP2_COUNT_RECORD, 3);
		prop3Count = PlayerPrefs.GetInt (PROP3_COUNT_RECORD, 3);
		prop4Count = PlayerPrefs.GetInt (PROP4_COUNT_RECORD, 3);
		prop5Count = PlayerPrefs.GetInt (PROP5_COUNT_RECORD, 3);
	}

	// Use the number of input prop
	public void UseProp(int propType) {
		// Decrements only when the count is above zero, so this path never stores a count below 0,
		// and it saves right away. An unknown type changes nothing but still redraws, and whether
		// the prop is unlocked is not checked.
		switch (propType) {
		case 1:
			if (prop1Count > 0) {
				prop1Count--;
				PlayerPrefs.SetInt(PROP1_COUNT_RECORD, prop1Count);
				PlayerPrefs.Save();
			}
			break;
		case 2:
			if (prop2Count > 0) {
				prop2Count--;
				PlayerPrefs.SetInt(PROP2_COUNT_RECORD, prop2Count);
				PlayerPrefs.Save();
			}
			break;
		case 3:
			if (prop3Count > 0) {
				prop3Count--;
				PlayerPrefs.SetInt(PROP3_COUNT_RECORD, prop3Count);
				PlayerPrefs.Save();
			}
			break;
		case 4:
			if (prop4Count > 0) {
				prop4Count--;
				PlayerPrefs.SetInt(PROP4_COUNT_RECORD, prop4Count);
				PlayerPrefs.Save();
			}
			break;
		case 5:
			if (prop5Count > 0) {
				prop5Count--;
				PlayerPrefs.SetInt(PROP5_COUNT_RECORD, prop5Count);
				PlayerPrefs.Save();
			}
			break;
		}
		UpdatePropsStatus ();
	}

	// Add prop
	public void AddProp(int propType, int amt) {
		// Rereading first brings the cached counts in line with storage, which matters if this
		// runs before Start. amt is added unchecked: with 2 stored and amt 3, the record becomes
		// 5.
		ReadRecords ();
		switch (propType) {
		case 1:
			prop1Count += amt;
			PlayerPrefs.SetInt(PROP1_COUNT_RECORD, prop1Count);
			PlayerPrefs.Save();
			break;
		case 2:
			prop2Count += amt;
			PlayerPrefs.SetInt(PROP2_COUNT_RECORD, prop2Count);
			PlayerPrefs.Save();
			break;
		case 3:
			prop3Count += amt;
			PlayerPrefs.SetInt(PROP3_COUNT_RECORD, prop3Count);
			PlayerPrefs.Save();
			break;
		case 4:
			prop4Count += amt;
			PlayerPrefs.SetInt(PROP4_COUNT_RECORD, prop4Count);
			PlayerPrefs.Save();
			break;
		case 5:
			prop5Count += amt;
			PlayerPrefs.SetInt(PROP5_COUNT_RECORD, prop5Count);
			PlayerPrefs.Save();
			break;		
		}
		UpdatePropsStatus ();
	}
	
	// The count of a prop, as its record keeps it, also before Start has read the records
	public int GetPropCount(int propType) {
		// A propType outside 1 to 5 indexes past the array and throws IndexOutOfRangeException.
		ReadRecords ();
		int[] counts = { prop1Count, prop2Count, prop3Count, prop4Count, prop5Count };
		return counts[propType - 1];
	}

	// Reset the pressed status of the three clear props
	public void ResetPropsButton() {
		// Clears all three selections and redraws, so the green tints disappear.
		prop1Pressed = false;
		prop3Pressed = false;
		prop5Pressed = false;
		UpdatePropsStatus ();
	}

	// Reset the positions of the first three props buttons
	public void ResetPropsButtonPos() {
		// Places buttons 1 to 3 at x -120, 0 and 120 on y -24; buttons 4 and 5 keep their
		// positions.
		prop1Button.transform.localPosition = new Vector3 (-120f, -24f, 0f);
		prop2Button.transform.localPosition = new Vector3 (0f, -24f, 0f);
		prop3Button.transform.localPosition = new Vector3 (120f, -24f, 0f);
	}

	// Give out the Game Props Panel instance
	public static GamePropsPanel GetInstance() {
		return _intance;
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Recomputes the unlock flags from UserManager's stage, so it needs UserManager and every
	/// wired UI reference. Example: at stage 20, props 1, 2 and 3 unlock while 4 and 5 stay locked.
	/// </summary>
	public void UpdatePropsStatus() {
		prop1Enabel = false;
		prop2Enabel = false;
		prop3Enabel = false;
		prop4Enabel = false;
		prop5Enabel = false;

		if (UserManager.GetInstance ().Stage >= PROP1_ENALBE_STAGE)
			prop1Enabel = true;
		if (UserManager.GetInstance ().Stage >= PROP2_ENALBE_STAGE)
			prop2Enabel = true;
		if (UserManager.GetInstance ().Stage >= PROP3_ENALBE_STAGE)
			prop3Enabel = true;
		if (UserManager.GetInstance ().Stage >= PROP4_ENALBE_STAGE)
			prop4Enabel = true;
		if (UserManager.GetInstance ().Stage >= PROP5_ENALBE_STAGE)
			prop5Enabel = true;

		prop1PriceLabel.text = PROP1_CONST.ToString ();
		prop2PriceLabel.text = PROP2_CONST.ToString ();
		prop3PriceLabel.text = PROP3_CONST.ToString ();
		prop4PriceLabel.text = PROP4_CONST.ToString ();
		prop5PriceLabel.text = PROP5_CONST.ToString ();

		// A selected prop gets a pure green tint (0,1,0,1); an unselected one gets white.
		if (prop1Pressed) {
			prop1Bg.color = new Color(0,1,0,1);
		} else {
			prop1Bg.color = new Color(1,1,1,1);
		}
		if (prop3Pressed) {
			prop3Bg.color = new Color(0,1,0,1);
		} else {
			prop3Bg.color = new Color(1,1,1,1);
		}
		if (prop5Pressed) {
			prop5Bg.color = new Color(0,1,0,1);
		} else {
			prop5Bg.color = new Color(1,1,1,1);
		}

		// An unlocked prop shows its inner object, count badge and count and hides its lock
		// sprite; a locked prop does the reverse.
		if (prop1Enabel) {
			prop1InnerObj.active = true;
			prop1Coins.alpha = 1;
			prop1PriceLabel.alpha = 1;
			prop1NumBg.alpha = 1;
			prop1NumLabel.alpha = 1;
			prop1LockSprite.alpha = 0;
		} else {
			prop1InnerObj.active = false;
			prop1Coins.alpha = 0;
			prop1PriceLabel.alpha = 0;
			prop1NumBg.alpha = 0;
			prop1NumLabel.alpha = 0;
			prop1LockSprite.alpha = 1;
		}

		if (prop2Enabel) {
			prop2InnerObj.active = true;
			prop2Coins.alpha = 1;
			prop2PriceLabel.alpha = 1;
			prop2NumBg.alpha = 1;
			prop2NumLabel.alpha = 1;
			prop2LockSprite.alpha = 0;
		} else {
			prop2InnerObj.active = false;
			prop2Coins.alpha = 0;
			prop2PriceLabel.alpha = 0;
			prop2NumBg.alpha = 0;
			prop2NumLabel.alpha = 0;
			prop2LockSprite.alpha = 1;
		}

		if (prop3Enabel) {
			prop3InnerObj.active = true;
			prop3Coins.alpha = 1;
			prop3PriceLabel.alpha = 1;
			prop3NumBg.alpha = 1;
			prop3NumLabel.alpha = 1;
			prop3LockSprite.alpha = 0;
		} else {
			prop3InnerObj.active = false;
			prop3Coins.alpha = 0;
			prop3PriceLabel.alpha = 0;
			prop3NumBg.alpha = 0;
			prop3NumLabel.alpha = 0;
			prop3LockSprite.alpha = 1;
		}

		if (prop4Enabel) {
			prop4InnerObj.active = true;
			prop4Coins.alpha = 1;
			prop4PriceLabel.alpha = 1;
			prop4NumBg.alpha = 1;
			prop4NumLabel.alpha = 1;
			prop4LockSprite.alpha = 0;
		} else {
			prop4InnerObj.active = false;
			prop4Coins.alpha = 0;
			prop4PriceLabel.alpha = 0;
			prop4NumBg.alpha = 0;
			prop4NumLabel.alpha = 0;
			prop4LockSprite.alpha = 1;
		}

		if (prop5Enabel) {
			prop5InnerObj.active = true;
			prop5Coins.alpha = 1;
			prop5PriceLabel.alpha = 1;
			prop5NumBg.alpha = 1;
			prop5NumLabel.alpha = 1;
			prop5LockSprite.alpha = 0;
		} else {
			prop5InnerObj.active = false;
			prop5Coins.alpha = 0;
			prop5PriceLabel.alpha = 0;
			prop5NumBg.alpha = 0;
			prop5NumLabel.alpha = 0;
			prop5LockSprite.alpha = 1;
		}

		// Counts are written for locked props too, though their labels are transparent.
		prop1NumLabel.text = prop1Count.ToString ();
		prop2NumLabel.text = prop2Count.ToString ();
		prop3NumLabel.text = prop3Count.ToString ();
		prop4NumLabel.text = prop4Count.ToString ();
		prop5NumLabel.text = prop5Count.ToString ();

		// Coin sprites and price labels end at alpha 0 for every prop, whatever the unlock state
		// set above.
		prop1Coins.alpha = 0;
		prop1PriceLabel.alpha = 0;
		prop2Coins.alpha = 0;
		prop2PriceLabel.alpha = 0;
		prop3Coins.alpha = 0;
		prop3PriceLabel.alpha = 0;
		prop4Coins.alpha = 0;
		prop4PriceLabel.alpha = 0;
		prop5Coins.alpha = 0;
		prop5PriceLabel.alpha = 0;
	}

	// This method will be invoked by HiddenMessageWindow when showing 
	public void Show() {
		// If current port state is collapsed, show it.
		if (Collapsed) NotifyPropsPanelCollapseButtonClicked();
		// Redraws after the slide starts, so the shown panel reflects the current stage and
		// counts.
		UpdatePropsStatus ();
	}

	// This method will be invoked by HiddenMessageWindow when hiding iMediately
	public void HideIm() {
		// Deactivates the whole object at once, without a tween; _collapsed keeps its value.
		gameObject.active = false;
	}
	
	// This method will be invoked by HiddenMessageWindow when showing iMediately
	public void ShowIM() {
		// Reactivates without tweening; the panel stays at whichever height it last slid to.
		gameObject.active = true;
	}
	
	// This method will be invoked by HiddenMessageWindow when hiding
	public void Hide() {
		// If current port state is expanded, hide it automatically.
		if (!Collapsed) NotifyPropsPanelCollapseButtonClicked();	
	}

	// This method will be invoked by onclick event.
	public void NotifyPropsButtonClicked(int pressIndex) {
		// Example: with prop 1 selected, a click on prop 3 selects 3 and clears 1, and a second
		// click on 3 clears it and leaves nothing selected. Selecting does not consume a prop;
		// props 2 and 4 call UseProp at once.
		switch (pressIndex) {
		case 1:
			if (prop1Enabel) {
				// A count of zero or less opens the booster purchase for this index instead of
				// toggling.
				if (prop1Count <= 0)
					MessageWindow.GetInstance().ShowPurchaseBooster(1);
				else 
				{
					prop1Pressed = !prop1Pressed;
					if (prop1Pressed) {
						prop3Pressed = false;
						prop5Pressed = false;
					}
				}
			}
			break;
		case 2:
			if (prop2Enabel) {
				if (prop2Count <= 0)
					MessageWindow.GetInstance().ShowPurchaseBooster(2);
				else 
				{
					UseProp(2);
				}
			}
			break;
		case 3:
			if (prop3Enabel) {
				if (prop3Count <= 0)
					MessageWindow.GetInstance().ShowPurchaseBooster(3);
				else 
				{
					prop3Pressed = !prop3Pressed;
					if (prop3Pressed) {
						prop1Pressed = false;
						prop5Pressed = false;
					}
				}
			}
			break;
		case 4:
			if (prop4Enabel) {
				if (prop4Count <= 0)
					MessageWindow.GetInstance().ShowPurchaseBooster(4);
				else 
				{
					Debug.Log("Booster 4 Invoked");
					UseProp(4);
				}
			}
			break;
		case 5:
			if (prop5Enabel) {
				if (prop5Count <= 0)
					MessageWindow.GetInstance().ShowPurchaseBooster(5);
				else 
				{
					prop5Pressed = !prop5Pressed;
					if (prop5Pressed) {
						prop3Pressed = false;
						prop1Pressed = false;
					}
				}
			}
			break;
		}
		// Runs for every index, including locked props and unknown values.
		UpdatePropsStatus ();
	}

	// This method will be invoked by onclick event.
	public void NotifyPropsPanelCollapseButtonClicked() {
		// The flag flips as soon as the tween starts, so Collapsed reports the target state, not
		// where the panel is during the 1.5-second slide. The target keeps the x and z the panel
		// has at that moment.
		if (Collapsed) {
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, SHOW_POS_Y, transform.localPosition.z), "time", tweenTime, "islocal", true));
			_collapsed = false;
		}
		else {
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z), "time", tweenTime, "islocal", true));
			_collapsed = true;
		}
	}
}
