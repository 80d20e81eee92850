using UnityEngine;

public class GameHelpButton : MonoBehaviour {

	/// <summary>
	/// Clicking this button has no effect.
	/// </summary>
	void OnClick()
	{
	}
}
