/*
 * Covers the daily life share, the warning after a failed share and the content each share button
 * sends. The constructor builds the music, life and share managers, a hidden message window and
 * the daily share button, then runs one frame.
 */
using System;
using System.Collections;
using System.IO;
using cn.sharesdk.unity3d;
using UnityEngine;
using Xunit;

public class ShareTests : TestScene
{
	readonly MessageWindow _msg;
	readonly ShareDailyButtonClickScript _daily;

	public ShareTests()
	{
		Add<MusicManager>("MusicManager");
		Add<LifeManager>("LifeManager");
		Add<ShareManager>("ShareManager");
		_msg = Add<MessageWindow>("MessageWindow");
		_msg.messageWindow = Node("messageWindow", _msg.gameObject);
		_msg.messageWindow.active = false;
		_msg.messageLabel = Add<UILabel>("messageLabel", _msg.messageWindow);
		_daily = Add<ShareDailyButtonClickScript>("ShareDailyButton");
		_daily._timeLabel = Add<UILabel>("timeLabel", _daily.gameObject);
		Engine.Frame();
	}

	[Fact]
	public void DailyLifeShareFillsLivesOnceADay()
	{
		// Losing three lives makes the button offer a refill.
		LifeManager.GetInstance().AddLife(-3);
		Assert.Equal("分享即可充满生命！", _daily._timeLabel.text);

		_daily.gameObject.SendMessage("OnClick");

		// The share fills lives to 5, shows a message and stores today's date under the daily
		// share-time key.
		Assert.Equal(5, LifeManager.GetInstance().Lives);
		Assert.True(_msg.messageWindow.active);
		Assert.Equal("分享成功，生命已经充满，祝游戏愉快！", _msg.messageLabel.text);
		Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString(ShareManager.DAILY_SHARE_TIME_PREFIX)).Date);
		_msg.Hide();
		LifeManager.GetInstance().AddLife(-3);
		Engine.Frame();
		string label = _daily._timeLabel.text;
		Assert.StartsWith("下次充满生命 ", label);
		// After its 7-character prefix, the label holds hours, minutes and seconds split on a
		// full-width colon. For example, 01：02：03 gives 3723 s, which must lie within 2 s of the
		// time left until midnight.
		string[] hms = label.Substring(7).Split('：');
		int left = int.Parse(hms[0]) * 3600 + int.Parse(hms[1]) * 60 + int.Parse(hms[2]);
		Assert.InRange(left - (DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds, -2, 2);

		_daily.gameObject.SendMessage("OnClick");

		// A second share on the same day adds nothing: 5 minus 3 leaves 2 lives, and no message
		// opens.
		Assert.Equal(2, LifeManager.GetInstance().Lives);
		Assert.False(_msg.messageWindow.active);
	}

	[Fact]
	public void FailedShareWarnsWithItsErrorCode()
	{
		// Binds the manager's result handler by name so that a failed result can be fed in
		// directly.
		ShareResultEvent sdk = (ShareResultEvent)Delegate.CreateDelegate(typeof(ShareResultEvent), ShareManager.GetInstance(), "ShareLifeResultHandler");

		sdk(ResponseState.Fail, PlatformType.WeChatSession, null, new Hashtable { { "error_code", 208 } }, true);

		Assert.True(_msg.messageWindow.active);
		Assert.Equal("分享失败（208），请稍候再试并联系我们！", _msg.messageLabel.text);
	}

	[Theory]
	[InlineData(ShareButtonClickScript.ShareType.SHARE_DAILY_BONUS, "每天登陆送好礼")]
	[InlineData(ShareButtonClickScript.ShareType.SHARE_DAILY_LIFE, "每日分享有好礼")]
	[InlineData(ShareButtonClickScript.ShareType.SHARE_1YUAN_BONUS, "新手礼包仅1元")]
	[InlineData(ShareButtonClickScript.ShareType.SHARE_FIRST_PURCHASE, "首充大礼")]
	[InlineData(ShareButtonClickScript.ShareType.SHARE_CHRISTMAS_PURCHASE, "土豪礼包")]
	public void EachShareButtonOpensItsShare(ShareButtonClickScript.ShareType type, string content)
	{
		ShareButtonClickScript button = Add<ShareButtonClickScript>("ShareButton");
		button.shareType = type;
		Engine.Frame();
		// Console output is captured and restored in finally; a "share to" line containing this
		// type's content text must appear.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { button.gameObject.SendMessage("OnClick"); }
		finally { Console.SetOut(console); }
		Assert.Contains(log.ToString().Split('\n'), l => l.StartsWith("[ShareSDK] share to") && l.Contains(content));
	}
}
