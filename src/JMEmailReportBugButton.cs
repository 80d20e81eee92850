/*
 * On click, opens the mail client with a prefilled bug-report subject and body.
 */
using UnityEngine;

public class JMEmailReportBugButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		Application.OpenURL("mailto:support@studio.example?subject=海底消消乐-egame%20Bug汇报&body=Reporduce%20steps");
	}
}
