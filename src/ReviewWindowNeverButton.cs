using UnityEngine;

public class ReviewWindowNeverButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick() {
		MessageWindow.GetInstance().CloseReviewWindow();
		MusicManager.GetInstance().PlayButtonClickSound();
		// Marking the reward as given records "never" as an answered review prompt.
		UserRewardManager.GetInstance().ReviewRewarded = true;
	}
}
