using UnityEngine;

/// <summary>
/// Set propButtonIndex to 1 through 5 in the inspector to pick the booster slot.
/// </summary>
public class PropsButtonScript : MonoBehaviour {

	// Index of the button for callback
	public int propButtonIndex = 1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick() {
		GamePropsPanel.GetInstance().NotifyPropsButtonClicked(propButtonIndex);
	}
}
