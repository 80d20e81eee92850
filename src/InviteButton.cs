using UnityEngine;

/// <summary>
/// Sends the same reward click as InviteRewardButton, but without an enabled check.
/// </summary>
public class InviteButton : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick()
    {
		MusicManager.GetInstance().PlayButtonClickSound();

		FacebookLeaderboardPannel.GetInstance().NotifyInviteRewardButtonClick();
	}
}
