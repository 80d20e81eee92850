/*
 * On click, plays the button sound and opens the support us window.
 */
using UnityEngine;

public class JMSupportUsButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().ShowSupportUsWindow();
	}
}
