using UnityEngine;

/// <summary>
/// Declines the shown app request, then asks the panel to check for further pending requests.
/// </summary>
public class FriendAppRequestNOButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().CloseFriendAppRequest();
		
		FacebookLeaderboardPannel.GetInstance().CheckPendingAppRequest();
    }
}
