/*
 * Trades 200 diamonds for 5 more maximum lives, so 5 becomes 10, then uploads the record. With
 * fewer than 200 diamonds, it closes the life purchase window and opens the diamond store.
 */
using UnityEngine;

public class JMIncreaseMaxLive : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		if (UserManager.GetInstance().Diamonds < 200)
		{
			MessageWindow.GetInstance().PurchaseLifeClose();
			MessageWindow.GetInstance().PurchaseDiamonds();
			return;
		}
		UserManager.GetInstance().UseDiamonds(200);
		LifeManager.GetInstance().ExpandMaxLivesTo(LifeManager.GetInstance().MaxLives + 5);
		ParseConnection.GetInstance().UploadRecordToServerById();
	}
}
