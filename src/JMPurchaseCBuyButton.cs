/*
 * On click, plays the button sound; no other action runs.
 */
using UnityEngine;

public class JMPurchaseCBuyButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
	}

	public JMPurchaseCoinsWindow purchaseWindow;
}
