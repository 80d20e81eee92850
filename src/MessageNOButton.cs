/*
 * Plays the click sound and hides the shared message window when clicked.
 */
using UnityEngine;

public class MessageNOButton : MonoBehaviour {

	void OnClick()
	{
		Debug.Log("MessageOKButton  enter");
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().Hide();
	}
}
