using UnityEngine;

/// <summary>
/// The diamond shop window: a tile's buy button asks IAPConnection for its diamond pack.
/// </summary>
public class JMPurchaseWindow : MonoBehaviour {

	public void NotifyBuyButtonClicked(int i)
	{
		IAPConnection.GetInstance().BuyDiamondPack(i);
	}
}
