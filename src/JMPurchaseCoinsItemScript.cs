/*
 * One offer item: Start reads its index from the parent's name and finds a JMPurchaseWindow on the
 * grandparent, and a click buys through it. Items with an index below 2 never change tint.
 */
using UnityEngine;

public class JMPurchaseCoinsItemScript : MonoBehaviour
{
	private void Start()
	{
		// The index is the parent's name after its first 12 characters, which must be digits only
		// or int.Parse throws.
		this.itemIndex = int.Parse(base.transform.parent.name.Substring(12));
		this.purchaseWindow = (base.transform.parent.parent.GetComponent(typeof(JMPurchaseWindow)) as JMPurchaseWindow);
		this._sprite = (base.GetComponent(typeof(UISprite)) as UISprite);
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		this.purchaseWindow.NotifyBuyButtonClicked(this.itemIndex);
	}

	public void UnSelect()
	{
		if (this.itemIndex < 2)
		{
			return;
		}
		this._sprite.color = new Color(1f, 1f, 1f, 1f);
	}

	public void Select()
	{
		if (this.itemIndex < 2)
		{
			return;
		}
		this._sprite.color = new Color(1f, 0.8f, 0f, 1f);
	}

	private JMPurchaseWindow purchaseWindow;

	private UISprite _sprite;

	private int itemIndex = 1;
}
