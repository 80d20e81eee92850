/*
 * Rewards the review prompt with 30 diamonds, a bonus analytics event and the stored rewarded
 * flag, then closes the window. It then asks the Android activity to open the review page and
 * uploads the player record. The reward comes before the page opens and does not depend on what
 * the player does there.
 */
using UnityEngine;

public class ReviewWindowOKButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
		UserManager.GetInstance().AddDiamonds(30);

		Umeng.GA.Bonus(30, Umeng.GA.BonusSource.Source3); 

		UserRewardManager.GetInstance().ReviewRewarded = true;
		MessageWindow.GetInstance().CloseReviewWindow();

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// The Java call is posted to the activity's UI thread, where Android requires UI work to
		// run.
		jo.Call("runOnUiThread", new AndroidJavaRunnable(() => showReviewWindow(jo)));

		ParseConnection.GetInstance().UploadRecordToServerById();


	}

	void showReviewWindow(AndroidJavaObject activity) {
		using (AndroidJavaClass jclass = new AndroidJavaClass("com.mq.FishCN.egame.AdMobUnityActivity")) {
			jclass.CallStatic("doComment", activity);
		}
	}
}
