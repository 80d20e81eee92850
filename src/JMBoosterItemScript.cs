/*
 * Shows one booster slot in one of three looks: locked, available with a number badge, or already
 * enabled with the duihao sprite. Clicks on the slot go to the booster panel singleton with this
 * slot's bIndex.
 */
using UnityEngine;

public class JMBoosterItemScript : MonoBehaviour
{
	private void Start()
	{
		// Each child is found by exact name, and a missing child makes GetComponent run on null.
		// SetLocked also needs these cached sprites, so it cannot run before Start.
		this._sprite = (base.transform.FindChild("background").GetComponent(typeof(UISprite)) as UISprite);
		this._numSprite = (base.transform.FindChild("numIcon").GetComponent(typeof(UISprite)) as UISprite);
		this._duihaoSprite = (base.transform.FindChild("duihao").GetComponent(typeof(UISprite)) as UISprite);
	}

	private void Update()
	{
	}

	public void SetLocked(bool l, bool e)
	{
		if (l)
		{
			this._sprite.spriteName = "propsLock";
			this._numSprite.alpha = 0f;
			this._duihaoSprite.alpha = 0f;
			return;
		}
		this._sprite.spriteName = "propsBoost" + this.bIndex;
		this._numSprite.alpha = 1f;
		this._duihaoSprite.alpha = 0f;
		if (e)
		{
			this._numSprite.spriteName = "propsBoostNum1";
			this._numSprite.alpha = 0f;
			this._duihaoSprite.alpha = 1f;
			return;
		}
		this._numSprite.spriteName = "BoostNum+";
		this._numSprite.alpha = 1f;
		this._duihaoSprite.alpha = 0f;
	}

	private void OnClick()
	{
		JMBoosterPanel.GetInstance().NotifyBoosterItemClicked(this.bIndex);
	}

	private UISprite _sprite;

	private UISprite _numSprite;

	private UISprite _duihaoSprite;

	public int bIndex = 1;
}
