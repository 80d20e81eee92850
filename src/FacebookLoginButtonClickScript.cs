using UnityEngine;

/// <summary>
/// Click-only variant of the login button, with no press tint or sound.
/// </summary>
public class FacebookLoginButtonClickScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick()
    {
		FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
    }
}
