using UnityEngine;

public class AddCoinsButton : MonoBehaviour {

	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick()
	{
		// Opens the diamond purchase dialog.
		MessageWindow.GetInstance().PurchaseDiamonds();
	}
}
