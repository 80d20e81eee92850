/*
 * Switches the shared UI manager to the main view when clicked.
 */
using UnityEngine;

public class AboutBackButton : MonoBehaviour {

	void OnClick()
	{
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
	}
}
