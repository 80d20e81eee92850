using UnityEngine;

/// <summary>
/// Closes the review prompt and leaves the reward flag unset.
/// </summary>
public class ReviewWindowLaterButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick() {
		MessageWindow.GetInstance().CloseReviewWindow();
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
