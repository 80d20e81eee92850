using UnityEngine;

/// <summary>
/// The diamond shop window: a tile's buy button asks IAPConnection for its diamond pack.
/// </summary>
public class JMPurchaseWindow : MonoBehaviour {

	public void NotifyBuyButtonClicked(int i)
	{
		// A second buy is refused with a warning while a store request is still pending.
		if (IAPConnection.GetInstance().Purchasing)
		{
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候。");
			return;
		}
		IAPConnection.GetInstance().BuyDiamondPack(i);
	}
}
