/*
 * On click, opens the mail client through a mailto request with a prefilled purchase-problem
 * subject and body.
 */
using UnityEngine;

public class JMEmailPurchaseIssueButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		Application.OpenURL("mailto:support@studio.example?subject=海底消消乐-egame%20购买错误&body=Describe%20your%20issue%20here");
	}
}
