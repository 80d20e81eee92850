/*
 * On click, plays the button sound, closes the setting and support us windows, then opens the
 * email window.
 */
using UnityEngine;

public class JMEmailButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseSettingWindow();
		MessageWindow.GetInstance().CloseSupportUsWindow();
		MessageWindow.GetInstance().ShowEmailWindow();
	}
}
