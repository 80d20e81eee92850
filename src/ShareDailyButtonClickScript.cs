using UnityEngine;

public class ShareDailyButtonClickScript : MonoBehaviour {
	public UILabel _timeLabel;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame. This depends on ShareManager having run Start, since GetInstance
		// returns null before that.
		if (ShareManager.GetInstance().IsShareReady) {
			_timeLabel.text = "分享即可充满生命！";
		}
		else {
			_timeLabel.text = "下次充满生命 " + ShareManager.GetInstance().GetLeftTimeString();
		}
	}
	
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		// The share is offered even when it is not ready. The result handler decides whether lives
		// are refilled.
		ShareManager.GetInstance().ShareDailyLife();
	}
}
