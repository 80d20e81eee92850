/*
 * Starts the 1 yuan package purchase on click, or only shows a wait warning while IAPConnection
 * reports a purchase in progress.
 */
using UnityEngine;

public class JMPurchase1YuanButton : MonoBehaviour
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
		if (IAPConnection.GetInstance().Purchasing)
		{
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候。");
			return;
		}
		IAPConnection.GetInstance().Buy1YuanPackage();
	}
}
