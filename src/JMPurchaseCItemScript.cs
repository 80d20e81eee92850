/*
 * One coin offer: Start reads its index from the parent's name and finds the coin window on the
 * grandparent. A click buys the offer at once, and Select and UnSelect tint it gold or white.
 */
using UnityEngine;

public class JMPurchaseCItemScript : MonoBehaviour
{
	private void Start()
	{
		// The index is the parent's name after its first 12 characters, which must be digits only
		// or int.Parse throws.
		this.itemIndex = int.Parse(base.transform.parent.name.Substring(12));
		this.purchaseWindow = (base.transform.parent.parent.GetComponent(typeof(JMPurchaseCoinsWindow)) as JMPurchaseCoinsWindow);
		this._sprite = (base.GetComponent(typeof(UISprite)) as UISprite);
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		this.purchaseWindow.NotifyBuyButtonClicked(this.itemIndex);
	}

	public void UnSelect()
	{
		if (this.itemIndex < 1)
		{
			return;
		}
		this._sprite.color = new Color(1f, 1f, 1f, 1f);
	}

	public void Select()
	{
		if (this.itemIndex < 1)
		{
			return;
		}
		this._sprite.color = new Color(1f, 0.8f, 0f, 1f);
	}

	private JMPurchaseCoinsWindow purchaseWindow;

	private UISprite _sprite;

	private int itemIndex = 1;
}
