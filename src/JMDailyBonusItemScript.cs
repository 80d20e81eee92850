/*
 * Draws one daily bonus cell from the status DailyBonusManager reports for its index. Start caches
 * the child widgets, derives the index from the object's name and draws once. UpdateStatus can be
 * called again to redraw. Clicks go to the manager together with this script.
 */
using UnityEngine;

public class JMDailyBonusItemScript : MonoBehaviour
{
	private void Start()
	{
		// Each child is found by exact name; a missing one makes GetComponent run on null, and
		// Start stops before the index is set.
		this._amountLabel = (base.transform.FindChild("Amount-Label").GetComponent(typeof(UILabel)) as UILabel);
		this._bgSprite = (base.transform.FindChild("background").GetComponent(typeof(UISprite)) as UISprite);
		this._dayLabel = (base.transform.FindChild("day-Label").GetComponent(typeof(UILabel)) as UILabel);
		this._buttonSprite = (base.transform.FindChild("buttonBg").GetComponent(typeof(UISprite)) as UISprite);
		this._iconSprite = (base.transform.FindChild("icon").GetComponent(typeof(UISprite)) as UISprite);
		this._buttonTextLabel = (base.transform.FindChild("buttonText").GetComponent(typeof(UILabel)) as UILabel);
		this._handSprite = (base.transform.FindChild("hand").GetComponent(typeof(UISprite)) as UISprite);
		this._claimSprite = (base.transform.FindChild("claimed").GetComponent(typeof(UISprite)) as UISprite);
		this._butonTextSprite = (base.transform.FindChild("buttonTextSprite").GetComponent(typeof(UISprite)) as UISprite);
		// Nothing in this script raises this label's alpha again, so the Claim text set later
		// stays hidden and the text sprite carries the visible caption.
		this._buttonTextLabel.alpha = 0f;
		// The index is the name after its first four characters, so an object named abcd3 gets 3.
		// Non-digits there make int.Parse throw.
		this.itemIndex = int.Parse(base.name.Substring(4));
		this.UpdateStatus();
	}

	private void OnClick()
	{
		DailyBonusManager.GetInstance().NotifyBonusItemClicked(this.itemIndex, this);
	}

	public void UpdateStatus()
	{
		switch (DailyBonusManager.GetInstance().GetBonusItemStatus(this.itemIndex))
		{
		case DailyBonusManager.BONUS_STATUS.UNAVAILABLE:
			this._buttonSprite.gameObject.active = false;
			this._bgSprite.color = new Color(1f, 1f, 1f, 1f);
			this._butonTextSprite.alpha = 0f;
			this._handSprite.alpha = 0f;
			this._claimSprite.alpha = 0f;
			return;
		case DailyBonusManager.BONUS_STATUS.CLAIMED:
			this._buttonSprite.gameObject.active = false;
			// Claimed cells fade the background to 0.8 alpha and show the claimed stamp.
			this._bgSprite.color = new Color(1f, 1f, 1f, 0.8f);
			this._butonTextSprite.alpha = 0f;
			this._handSprite.alpha = 0f;
			this._claimSprite.alpha = 1f;
			return;
		case DailyBonusManager.BONUS_STATUS.CLAIMABLE:
			this._buttonSprite.gameObject.active = true;
			this._bgSprite.color = new Color(1f, 1f, 1f, 1f);
			this._butonTextSprite.alpha = 1f;
			this._buttonTextLabel.text = "Claim";
			this._handSprite.alpha = 1f;
			this._claimSprite.alpha = 0f;
			return;
		default:
			return;
		}
	}

	private UILabel _amountLabel;

	private UISprite _bgSprite;

	private UILabel _dayLabel;

	private UISprite _buttonSprite;

	private UISprite _iconSprite;

	private UILabel _buttonTextLabel;

	private UISprite _handSprite;

	private UISprite _claimSprite;

	private UISprite _butonTextSprite;

	private int itemIndex = 1;
}
