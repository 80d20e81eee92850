/*
 * Shows the purchase dialog for one booster and charges for it. The index set through
 * SetBoosterIndex picks both the text shown in Start and the branch taken in
 * NotifyBuyButtonClicked. Each price label must therefore match the amount its buy branch checks
 * and spends, such as 8 diamonds for booster 1 or 500 coins for booster 2.
 */
using UnityEngine;

public class JMBuyBoosterWindow : MonoBehaviour
{
	/// <summary>
	/// Start runs once, so SetBoosterIndex must be called before the window's first frame for the
	/// labels to match the index.
	/// </summary>
	private void Start()
	{
		switch (this.bIndex)
		{
		case 1:
			this._descLabel.text = "当前关卡步数额外增加6步";
			this._boosterIconSprite.spriteName = "propsBoost1";
			this._amountLabel.alpha = 0f;
			this._priceLabel.text = "8";
			this._priceIcon.spriteName = "PopWindowDiamond";
			return;
		case 2:
			this._descLabel.text = "500金币购买3个渔网";
			this._boosterIconSprite.spriteName = "propsBoost2";
			this._amountLabel.alpha = 1f;
			this._amountLabel.text = "+3";
			this._priceLabel.text = "500";
			this._priceIcon.spriteName = "PopWindowCoins";
			return;
		case 3:
			this._descLabel.text = "鱼的产出增倍";
			this._boosterIconSprite.spriteName = "propsBoost3";
			this._amountLabel.alpha = 0f;
			this._priceLabel.text = "15";
			this._priceIcon.spriteName = "PopWindowDiamond";
			return;
		case 4:
			this._descLabel.text = "Add 3 .";
			this._boosterIconSprite.spriteName = "propsBoost2";
			this._amountLabel.alpha = 0f;
			this._priceLabel.text = "15";
			this._priceIcon.spriteName = "PopWindowCoins";
			return;
		default:
			return;
		}
	}

	public void SetBoosterIndex(int b)
	{
		this.bIndex = b;
	}

	/// <summary>
	/// When the balance is short, the dialog stays open, a currency store opens instead, and the
	/// method returns before the record upload.
	/// </summary>
	public void NotifyBuyButtonClicked()
	{
		switch (this.bIndex)
		{
		case 1:
			if (UserManager.GetInstance().Diamonds < 8)
			{
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			MessageWindow.GetInstance().CloseBuyBoosterWindow();
			UserManager.GetInstance().UseDiamonds(8);
			JMBoosterPanel.GetInstance().SetBoostEnable(1);
			break;
		case 2:
			if (UserManager.GetInstance().Corns < 500)
			{
				MessageWindow.GetInstance().PurchaseCoins();
				return;
			}
			MessageWindow.GetInstance().CloseBuyBoosterWindow();
			// Booster 2 also calls the banner's AddBoostByNumberEx with 3, matching the +3 shown
			// on its amount label.
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 3);
			UserManager.GetInstance().UseCorns(500);
			JMBoosterPanel.GetInstance().SetBoostEnable(2);
			break;
		case 3:
			if (UserManager.GetInstance().Diamonds < 15)
			{
				MessageWindow.GetInstance().PurchaseDiamonds();
				return;
			}
			MessageWindow.GetInstance().CloseBuyBoosterWindow();
			UserManager.GetInstance().UseDiamonds(15);
			JMBoosterPanel.GetInstance().SetBoostEnable(3);
			break;
		}
		ParseConnection.GetInstance().UploadRecordToServerById();
	}

	public UILabel _descLabel;

	public UISprite _boosterIconSprite;

	public UILabel _amountLabel;

	public UILabel _priceLabel;

	public UISprite _priceIcon;

	private int bIndex = 1;
}
