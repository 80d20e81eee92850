/*
 * On click, plays the button sound and nothing else.
 */
using UnityEngine;

public class JMPurchaseBuyButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
	}

	public JMPurchaseWindow purchaseWindow;
}
