/*
 * Hides the shared message window, then acts on its Type. Types 1 and 2 switch UI views, 5 opens
 * the diamond purchase, 6 opens a fixed URL, 8 quits, and 9 closes the game banners and pause
 * window before showing an interstitial ad and reporting a failed stage. Any other type only hides
 * the window.
 */
using UnityEngine;

public class MessageOKButton : MonoBehaviour {
	
	void OnClick()
	{
		Debug.Log("MessageOKButton  enter");
		// Type is read after Hide, so this relies on Hide leaving Type in place.
		MessageWindow.GetInstance().Hide();
		
		switch (MessageWindow.GetInstance().Type){
			case 1:
				UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);
				break;
			case 2:
				UIManager.GetInstance().ShowView(UIManager.VIEW_STORE);
				break;
				
			case 5:
				MessageWindow.GetInstance().PurchaseDiamonds();
				break;

			case 6:
				Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=APP_STORE_ID");
				break;
				
			case 8:
				Application.Quit();
				break;

			// Order matters: banners and the pause window close before the ad is shown and
			// StageFailed(true) is called.
			case 9:
				GameTopBannerView.GetInstance().HideWindow();
				GameBottomBannerView.GetInstance().HideWindow();
				MessageWindow.GetInstance().ClosePauseWindow();
				AdBannerManager.GetInstance().ShowInterstitialAD();
				MessageWindow.GetInstance().StageFailed(true);
				break;
		}
	}
}
