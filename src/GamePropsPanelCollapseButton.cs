using UnityEngine;

/// <summary>
/// Forwards clicks to the panel; it needs GamePropsPanel to have run Start first.
/// </summary>
public class GamePropsPanelCollapseButton : MonoBehaviour {

	private const float tweenTime = 0.8f;

	// Components
	private UISprite _sprite;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
	}

	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		GamePropsPanel.GetInstance ().NotifyPropsPanelCollapseButtonClicked ();
	}
	
}
