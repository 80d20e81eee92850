using UnityEngine;

/// <summary>
/// The click does nothing beyond returning while a purchase is in progress.
/// </summary>
public class StoreRemoveIADButton : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		if(IAPConnection.GetInstance().Purchasing)
			return;
	}
}
