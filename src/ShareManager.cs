/*
 * Opens ShareSDK share menus and allows one life-refill reward per local calendar day. Start
 * registers the single instance and loads the last rewarding share time from PlayerPrefs. Each
 * frame, Update compares that time with DateTime.Now to set IsShareReady and the hours, minutes
 * and seconds left until midnight, which GetLeftTimeString formats. ShareDailyLife is the one
 * share whose result handler acts on success while ready: it fills lives, stores the new time and
 * clears readiness. The other share methods open the same menu with different content text.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using cn.sharesdk.unity3d;

public class ShareManager : MonoBehaviour {
    /// <summary>
    /// The PlayerPrefs key for the last rewarding share. It is written with DateTime.ToString and
    /// read with DateTime.Parse, both in the invariant culture.
    /// </summary>
    public const string DAILY_SHARE_TIME_PREFIX = "DailyShareTimePrefix";

    /// <summary>
    /// Set only in Start, so GetInstance returns null to any caller that runs before this
    /// component's Start.
    /// </summary>
    private static ShareManager _instance;

    private bool isShareReady = false;
    /// <summary>
    /// Only the year, month and day of this value are compared, never the time of day.
    /// </summary>
    private DateTime shareTime;
    /// <summary>
    /// The three countdown fields are refreshed by Update only while not ready; once ready they
    /// keep their last values.
    /// </summary>
    private int nextTimeH;
    private int nextTimeM;
    private int nextTimeS;
    public bool IsShareReady {
        get {
            return isShareReady;
        }
    }

    public string GetLeftTimeString() {
        // Each field is padded to two digits and joined with full-width colons, e.g. 1, 29 and 45
        // give 01：29：45.
        return string.Empty + nextTimeH.ToString("00") + "：" + nextTimeM.ToString("00") + "：" + nextTimeS.ToString("00");
    }

    public void ResetTimeRecord() {
        // A fixed day in the past, so the next Update finds a different day and marks sharing
        // ready.
        shareTime = new DateTime(2000, 1, 1);
        PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX, shareTime.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }

    public void ReadTimeRecord() {
        string share_time_string = PlayerPrefs.GetString(DAILY_SHARE_TIME_PREFIX, string.Empty);
        // A missing key gives the same past default. A stored value is parsed in the invariant
        // culture that the writers use; a malformed string makes DateTime.Parse throw a
        // FormatException.
        if (share_time_string.Equals(string.Empty)) {
            shareTime = new DateTime(2000, 1, 1);
        }
        else {
            shareTime = DateTime.Parse(share_time_string, CultureInfo.InvariantCulture);
        }
    }

    public void UpdateShareTime() {
        DateTime now = DateTime.Now;

        shareTime = now;
        PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX, shareTime.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.Save();

        // shareTime has just been set to now, so this check matches and readiness is cleared until
        // Update sees a later calendar day.
        if (now.Year == shareTime.Year && now.Month == shareTime.Month && now.Day == shareTime.Day) {
            isShareReady = false;
        }
        else {
            isShareReady = true;
            nextTimeH = 23 - now.Hour;
            nextTimeM = 59 - now.Minute;
            nextTimeS = 60 - now.Second;
        }
    }

    public static ShareManager GetInstance() {
        return _instance;
    }

    // Use this for initialization
    void Start() {
        // Registered first, so GetInstance works for anything that runs once this Start has
        // finished.
        _instance = this;

        ReadTimeRecord();
        // ShareSDK is opened and each platform is given a Hashtable of its settings before any
        // share menu can be shown.
        ShareSDK.setCallbackObjectName("Main Camera");
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");
        Hashtable wechatConf = new Hashtable();
        wechatConf.Add("app_id", "YOUR_WECHAT_APP_ID");
        // The same table is passed for both WeChat platform types.
        ShareSDK.setPlatformConfig(PlatformType.WeChatSession, wechatConf);
        ShareSDK.setPlatformConfig(PlatformType.WeChatTimeline, wechatConf);
        Hashtable qqConf = new Hashtable();
        qqConf.Add("app_id", "YOUR_QQ_APP_ID");
        qqConf.Add("app_key", "YOUR_QQ_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QZone, qqConf);
        Hashtable qzoneConf = new Hashtable();
        qzoneConf.Add("app_id", "YOUR_QQ_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.QQ, qzoneConf);
        Hashtable weiboConf = new Hashtable();
        weiboConf.Add("app_key", "YOUR_WEIBO_APP_KEY");
        weiboConf.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
        weiboConf.Add("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, weiboConf);
    }

    public void ShareDailyBonus() {
        Hashtable data = new Hashtable();
        data["content"] = "海底消消乐，每天登陆送好礼！";
        data["image"] = "https://cdn.game.example/share/120.png";
        data["title"] = "海底消消乐";
        data["description"] = "萌萌海底系消除游戏";
        data["url"] = "https://apps.game.example/app";
        // The content type is stored as the enum's integer value in string form.
        data["type"] = ((int)ContentType.Image).ToString();
        data["siteUrl"] = "https://apps.game.example/app";
        data["site"] = "海底消消乐";
        ShareResultEvent e = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(null, data, 100, 100, MenuArrowDirection.Up, e);
    }

    public void Share1Yuan() {
        Hashtable data = new Hashtable();
        data["content"] = "海底消消乐，新手礼包仅1元，礼品多多！";
        data["image"] = "https://cdn.game.example/share/120.png";
        data["title"] = "海底消消乐";
        data["description"] = "萌萌海底系消除游戏";
        data["url"] = "https://apps.game.example/app";
        data["type"] = ((int)ContentType.Image).ToString();
        data["siteUrl"] = "https://apps.game.example/app";
        data["site"] = "海底消消乐";
        ShareResultEvent e = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(null, data, 100, 100, MenuArrowDirection.Up, e);
    }
    public void ShareChristmasPurchase() {
        Hashtable data = new Hashtable();
        data["content"] = "海底消消乐，土豪礼包送土豪，我只想跟你做朋友！";
        data["image"] = "https://cdn.game.example/share/120.png";
        data["title"] = "海底消消乐";
        data["description"] = "萌萌海底系消除游戏";
        data["url"] = "https://apps.game.example/app";
        data["type"] = ((int)ContentType.Image).ToString();
        data["siteUrl"] = "https://apps.game.example/app";
        data["site"] = "海底消消乐";
        ShareResultEvent e = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(null, data, 100, 100, MenuArrowDirection.Up, e);
    }
    public void ShareFirstPurchase() {
        Hashtable data = new Hashtable();
        data["content"] = "海底消消乐，首充大礼，奖品多多！";
        data["image"] = "https://cdn.game.example/share/120.png";
        data["title"] = "海底消消乐";
        data["description"] = "萌萌海底系消除游戏";
        data["url"] = "https://apps.game.example/app";
        data["type"] = ((int)ContentType.Image).ToString();
        data["siteUrl"] = "https://apps.game.example/app";
        data["site"] = "海底消消乐";
        ShareResultEvent e = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(null, data, 100, 100, MenuArrowDirection.Up, e);
    }
    public void ShareDailyLife() {
        Hashtable data = new Hashtable();
        data["content"] = "海底消消乐，每日分享有好礼！";
        data["image"] = "https://cdn.game.example/share/120.png";
        data["title"] = "海底消消乐";
        data["description"] = "萌萌海底系消除游戏";
        data["url"] = "https://apps.game.example/app";
        data["type"] = ((int)ContentType.Image).ToString();
        data["siteUrl"] = "https://apps.game.example/app";
        data["site"] = "海底消消乐";
        // This is the only share method that passes ShareLifeResultHandler, so only this share can
        // grant the reward.
        ShareResultEvent e = new ShareResultEvent(ShareLifeResultHandler);
        ShareSDK.showShareMenu(null, data, 100, 100, MenuArrowDirection.Up, e);
    }

    private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end) {
        if (state == ResponseState.Success) {

        }
        else if (state == ResponseState.Fail) {
        }
    }

    private void ShareLifeResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end) {
        Debug.Log ("ShareLifeResultHandler   state=" + state);
		Debug.Log(MiniJsonExtensions.toJson(shareInfo));

        if (state == ResponseState.Success) {
            // Readiness is checked again when the result arrives, so a second successful share on
            // the same day refills nothing. The time is stored only after the lives are filled.
            if (ShareManager.GetInstance().IsShareReady) {
                LifeManager.GetInstance().AddLifeToFull();
                ShareManager.GetInstance().UpdateShareTime();
                MessageWindow.GetInstance().ShowWarning("分享成功，生命已经充满，祝游戏愉快！");
            }
        }
        else if (state == ResponseState.Fail) {
            // The message includes the code from the error table. States that are neither Success
            // nor Fail do nothing.
            MessageWindow.GetInstance().ShowWarning("分享失败（" + error["error_code"] + "），请稍候再试并联系我们！");
        }
        else {
            
        }
    }

    public void ShareDummy() {
        MessageWindow.GetInstance().ShowWarning("分享朋友圈功能正在开发，敬请期待！");
    }

    // Update is called once per frame
    void Update() {
        DateTime now = DateTime.Now;

        // Uses local dates, so readiness returns when the local date changes, not 24 hours after
        // the share.
        if (now.Year == shareTime.Year && now.Month == shareTime.Month && now.Day == shareTime.Day) {
            isShareReady = false;
            // Seconds until midnight, e.g. at 22:30:15 the day total is 81015, which leaves 5385
            // seconds: 5385/3600 = 1 hour, 5385/60 = 89 and 89 % 60 = 29 minutes, 5385 % 60 = 45
            // seconds.
            int secondsLeft = 86400 - (int)now.TimeOfDay.TotalSeconds;
            nextTimeH = secondsLeft / 3600;
            nextTimeM = secondsLeft / 60 % 60;
            nextTimeS = secondsLeft % 60;
        }
        else {
            // Any other date, earlier or later, counts as ready.
            isShareReady = true;
        }
    }
}
