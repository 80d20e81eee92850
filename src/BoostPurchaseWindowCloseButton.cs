using UnityEngine;

/// <summary>
/// Closes the booster purchase window without buying.
/// </summary>
public class BoostPurchaseWindowCloseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick() {
		MessageWindow.GetInstance().CloseBoostPurchaseWindow();
	}
}
