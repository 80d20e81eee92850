/*
 * Charges diamonds for the boost chosen earlier in the message window and, when the balance covers
 * the price, asks the bottom banner to add three of that boost. The purchase window closes and the
 * click sound plays before any check, so a short balance leaves the window shut, opens the diamond
 * purchase instead and returns before the server upload.
 */
using UnityEngine;

public class BoostPurchaseWindowOKButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		
		MessageWindow.GetInstance().CloseBoostPurchaseWindow();
		MusicManager.GetInstance().PlayButtonClickSound();

		// Prices by index: 1 costs 15, 2 costs 24, 3 costs 32, 4 costs 28 and 5 costs 40. For
		// example, with 20 diamonds, index 2 fails the check and nothing is spent. Any other index
		// charges nothing but still reaches the upload.
		switch (MessageWindow.GetInstance().BackBoostIndex) {
			case 1:
				if (UserManager.GetInstance().Diamonds < 15) {
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}
				UserManager.GetInstance().UseDiamonds(15);
				GameBottomBannerView.GetInstance().AddBoostByNumber(1, 3, gameObject);
				break;
			case 2:
				if (UserManager.GetInstance().Diamonds < 24) {
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}
				UserManager.GetInstance().UseDiamonds(24);
				GameBottomBannerView.GetInstance().AddBoostByNumber(2, 3, gameObject);
				break;
			case 3:
				if (UserManager.GetInstance().Diamonds < 32) {
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}
				UserManager.GetInstance().UseDiamonds(32);
				GameBottomBannerView.GetInstance().AddBoostByNumber(3, 3, gameObject);
				break;
			case 4:
				if (UserManager.GetInstance().Diamonds < 28) {
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}
				UserManager.GetInstance().UseDiamonds(28);
				GameBottomBannerView.GetInstance().AddBoostByNumber(4, 3, gameObject);
				break;
			case 5:
				if (UserManager.GetInstance().Diamonds < 40) {
					MessageWindow.GetInstance().PurchaseDiamonds();
					return;
				}
				UserManager.GetInstance().UseDiamonds(40);
				GameBottomBannerView.GetInstance().AddBoostByNumber(5, 3, gameObject);
				break;
		}
		ParseConnection.GetInstance().UploadRecordToServerById();
	}
}
