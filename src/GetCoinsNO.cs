using UnityEngine;

public class GetCoinsNO : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick()
	{
		// Closes the dialog without buying anything.
		MessageWindow.GetInstance().CloseDialog();
	}
}
