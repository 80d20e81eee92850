using UnityEngine;

public class SwitchClick : MonoBehaviour {
	
	/// <summary>
	/// Set in the inspector to 1 to 4, passed to BoostPanel.NotifySwitchClick.
	/// </summary>
	public int index;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick()
	{
		// Forwards the click to the panel that owns the toggle state.
		BoostPanel.GetInstance().NotifySwitchClick(index);
	}
}
