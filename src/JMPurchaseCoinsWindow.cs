/*
 * Runs the coin store, where six offers trade diamonds for coins. NotifyItemClicked highlights one
 * of the six item scripts and records it in selectedIndex. NotifyBuyButtonClicked charges for an
 * offer by its 1-based index. The selection code reads itemScripts from 0 to 5, so the array needs
 * at least six entries or UnselectAllItems throws.
 */
using UnityEngine;

public class JMPurchaseCoinsWindow : MonoBehaviour
{
	private void Start()
	{
	}

	/// <summary>
	/// Offer i maps to itemScripts[i - 1], so 3 highlights element 2. Every item is cleared first
	/// so only one stays highlighted, and values outside 1 to 6 change nothing.
	/// </summary>
	public void NotifyItemClicked(int i)
	{
		switch (i)
		{
		case 1:
			this.UnselectAllItems();
			this.itemScripts[0].Select();
			this.selectedIndex = 1;
			return;
		case 2:
			this.UnselectAllItems();
			this.itemScripts[1].Select();
			this.selectedIndex = 2;
			return;
		case 3:
			this.UnselectAllItems();
			this.itemScripts[2].Select();
			this.selectedIndex = 3;
			return;
		case 4:
			this.UnselectAllItems();
			this.itemScripts[3].Select();
			this.selectedIndex = 4;
			return;
		case 5:
			this.UnselectAllItems();
			this.itemScripts[4].Select();
			this.selectedIndex = 5;
			return;
		case 6:
			this.UnselectAllItems();
			this.itemScripts[5].Select();
			this.selectedIndex = 6;
			return;
		default:
			return;
		}
	}

	private void UnselectAllItems()
	{
		this.itemScripts[0].UnSelect();
		this.itemScripts[1].UnSelect();
		this.itemScripts[2].UnSelect();
		this.itemScripts[3].UnSelect();
		this.itemScripts[4].UnSelect();
		this.itemScripts[5].UnSelect();
		this.selectedIndex = 0;
	}

	/// <summary>
	/// Bigger offers give more coins per diamond: 10 diamonds buy 600 coins (60 each), 100 buy 6900
	/// (69 each) and 500 buy 37500 (75 each).
	/// </summary>
	public void NotifyBuyButtonClicked(int clickIndex)
	{
		switch (clickIndex)
		{
		case 1:
			// A short balance closes the coin store and opens the diamond store, returning before
			// the record upload.
			if (UserManager.GetInstance().Diamonds < 500)
			{
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			// Coins are credited and diamonds spent only after the balance check passes; then the
			// store closes and a success message shows.
			UserManager.GetInstance().AddCorns(37500);
			UserManager.GetInstance().UseDiamonds(500);
			MessageWindow.GetInstance().PurchaseCoinsClose();
			MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			break;
		case 2:
			if (UserManager.GetInstance().Diamonds < 300)
			{
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().AddCorns(21600);
			UserManager.GetInstance().UseDiamonds(300);
			MessageWindow.GetInstance().PurchaseCoinsClose();
			MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			break;
		case 3:
			if (UserManager.GetInstance().Diamonds < 100)
			{
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().AddCorns(6900);
			UserManager.GetInstance().UseDiamonds(100);
			MessageWindow.GetInstance().PurchaseCoinsClose();
			MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			break;
		case 4:
			if (UserManager.GetInstance().Diamonds < 50)
			{
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().AddCorns(3300);
			UserManager.GetInstance().UseDiamonds(50);
			MessageWindow.GetInstance().PurchaseCoinsClose();
			MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			break;
		case 5:
			if (UserManager.GetInstance().Diamonds < 25)
			{
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().AddCorns(1590);
			UserManager.GetInstance().UseDiamonds(25);
			MessageWindow.GetInstance().PurchaseCoinsClose();
			MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			break;
		case 6:
			if (UserManager.GetInstance().Diamonds < 10)
			{
				MessageWindow.GetInstance().PurchaseCoinsClose();
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			UserManager.GetInstance().AddCorns(600);
			UserManager.GetInstance().UseDiamonds(10);
			MessageWindow.GetInstance().PurchaseCoinsClose();
			MessageWindow.GetInstance().ShowWarning("金币购买成功，祝游戏愉快！");
			break;
		}
		// The upload runs after every successful offer and also for an index outside 1 to 6, but
		// not after a short balance.
		ParseConnection.GetInstance().UploadRecordToServerById();
	}

	/// <summary>
	/// Set in the editor; element k is the item for offer k + 1.
	/// </summary>
	public JMPurchaseCItemScript[] itemScripts;

	private int selectedIndex;
}
