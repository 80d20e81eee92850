using UnityEngine;

/// <summary>
/// Returns from the store to the main view.
/// </summary>
public class StoreBackButton : MonoBehaviour 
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
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
	}
}
