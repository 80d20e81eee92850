/*
 * On click, plays the button sound and opens the diamond store.
 */
using UnityEngine;

public class JMPurchaseDiamondButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseDiamonds();
	}
}
