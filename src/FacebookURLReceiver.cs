using UnityEngine;

public class FacebookURLReceiver : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the received URI in a warning window and logs it.
	/// </summary>
	public void OnReceiveFacebookURL(string uri)
    {
		MessageWindow.GetInstance().ShowWarning("URI="+uri);
		
		Debug.Log("FacebookURLReceiver  OnReceiveFacebookURL  uri="+uri);
		
	}

}
