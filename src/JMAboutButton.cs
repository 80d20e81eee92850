using UnityEngine;

/// <summary>
/// Opens the about view from the settings window on click.
/// </summary>
public class JMAboutButton : MonoBehaviour
{
	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseSettingWindow();
		UIManager.GetInstance().ShowView(UIManager.VIEW_ABOUT);
	}
}
