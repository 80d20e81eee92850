using UnityEngine;

/// <summary>
/// Closes the request window before confirming the request.
/// </summary>
public class FriendAppRequestOKButton : MonoBehaviour {
	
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

        MessageWindow.GetInstance().ConfirmFriendAppRequest();
    }
}
