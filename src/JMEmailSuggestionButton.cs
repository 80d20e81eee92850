/*
 * On click, opens the mail client with a prefilled suggestion subject and empty body.
 */
using UnityEngine;

public class JMEmailSuggestionButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		Application.OpenURL("mailto:support@studio.example?subject=海底消消乐-egame%20建议&body=");
	}
}
