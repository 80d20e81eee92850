/*
 * Drives Facebook login, the friends leaderboard, app requests and the Parse score record through
 * scenes built per test on TestScene, and checks what the player sees and what is stored. The
 * constructor drops any FB session, queued request and Parse state before each test. WWW_HOST_MAP,
 * FB_USER and FB_FRIENDS choose the signed-in user, the friends and where the graph host is
 * routed. The login test restores all three in its finally block. Until runs frames only while
 * ParseConnection reports no upload or id check in flight.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Parse;
using UnityEngine;
using Xunit;

public class FacebookCloudSaveTests : TestScene
{
	/// <summary>
	/// ID is the PlayerPrefs key that holds the cloud record's object id; TABLE is the Parse class
	/// every query here reads.
	/// </summary>
	private const string ID = "ParseObjectIdRecord", TABLE = "YummyCScoresBase";

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test in the
	/// class.
	/// </summary>
	public FacebookCloudSaveTests()
	{
		FB.Logout();
		FB.PendingRequests.Clear();
		ParseClient.Reset();
	}

	[Fact]
	public void LoginPaysOnceAndShowsFriendsPicturesInvitesAndRequests()
	{
		// The image is 3 pixels wide, so a texture width of 3 later shows that the served picture
		// reached that widget.
		byte[] png = new Texture2D(3, 2).EncodeToPNG();
		string url = Serve(200, png);
		string[] keys = { "WWW_HOST_MAP", "FB_USER", "FB_FRIENDS" };
		// old keeps the earlier values in the same order as keys, so the finally block can restore
		// each one.
		string[] old = { Env(keys[0], "graph.facebook.com=" + url), Env(keys[1], "f1:Ann"), Env(keys[2], "f2:Bob,f3:Cid") };
		try
		{
			// Friend f2 has a local score of 500 on stage 1 and 10 on stage 2, so f2 ranks by two
			// stages.
			PlayerPrefs.SetString("LocalScoresRecord", "[" + Score("f2", 500, 2) + "]");
			foreach (Type t in new[] { typeof(MusicManager), typeof(UserManager), typeof(UserRewardManager), typeof(UserProfileImageManager), typeof(ParseConnection) })
				Node(t.Name).AddComponent(t);
			MapPanel map = Add<MapPanel>("MapPanel");
			map.stagesRoot = Node("stages", map.gameObject);
			Node("stage1", map.stagesRoot);
			Node("stage2", map.stagesRoot);
			FacebookPlayer player = Add<FacebookPlayer>("FacebookPlayer");
			player._playerObj = player.gameObject;
			player._playerName = Add<UILabel>("name", player._playerObj);
			player._playerIcon = Add<UITexture>("icon", player._playerObj);
			// The default icon and the ring share one sprite.
			player._defaultIcon = player._ringSprite = Add<UISprite>("ring", player._playerObj);
			player._stageParticle = Add<ParticleEmitter>("particle", player._playerObj);
			player._playerM = new Material(null);
			player._playerMDefault = new Material(null);
			MessageWindow mw = Add<MessageWindow>("MessageWindow");
			mw.messageLabel = Add<UILabel>("message", mw.messageWindow = Node("messageWindow"));
			mw.friendAppRequestLabel = Add<UILabel>("request", mw.friendAppRequestWindow = Node("requestWindow"));
			FacebookLeaderboardPannel board = Add<FacebookLeaderboardPannel>("Leaderboard");
			board.itemsRoot = Node("items", board.gameObject);
			board.scoreItemPrefab = Row("scoreItem", false);
			board.inviteItemPrefab = Row("inviteItem", true);
			board.friendIconPrefab = Add<FriendIconItemScript>("friendIcon").gameObject;
			board.friendIconPrefab.active = false;
			Add<UITexture>("Texture", board.friendIconPrefab);
			UISprite invite = Add<UISprite>("JMFacebookInviteButton");
			invite.gameObject.AddComponent(typeof(JMFacebookInviteButton));
			// One frame starts every component; before login the invite button shows the
			// connect-reward sprite.
			Engine.Frame();
			Assert.Equal("FacebookConnectRewardButton", invite.spriteName);
			board.HideWindow();
			// The player's own stage 1 score of 300 gives f1 a one-stage row, and the two requests
			// queue Bob before Cid.
			StageManager.SetStageScore(1, 300);
			FB.AddPendingRequest("Bob", "A life for you");
			FB.AddPendingRequest("Cid", "Help me");

			// This first click signs in as f1 (Ann), with friends f2 and f3.
			invite.gameObject.SendMessage("OnClick");

			Assert.Equal("Ann", player._playerName.text);
			// Login pays 30 diamonds; the last assertion shows that a second login click pays
			// nothing more.
			Assert.Equal(30, UserManager.GetInstance().Diamonds);
			FriendScoreItemScript[] rows = Enumerable.Range(0, 3).Select(i => board.itemsRoot.transform.GetChild(i).GetComponent<FriendScoreItemScript>()).ToArray();
			// Row order is f2 with two stages, then f1 with one, then f3 with no score, which gets
			// the invite row.
			Assert.Equal(new[] { "f2", "f1", "f3" }, rows.Select(r => r.FacebookId));
			Assert.True(rows[2].noScore && !rows[0].noScore);
			Assert.Equal("2", Child<UILabel>(rows[0], "stageLabel").text);
			Assert.Equal("1", Child<UILabel>(rows[1], "stageLabel").text);
			Assert.Equal("Cid", Child<UILabel>(rows[2], "nameLabel").text);
			// The rows are checked as active only after one more frame.
			Engine.Frame();
			Assert.True(rows.All(r => r.gameObject.activeInHierarchy));
			// Pressing the invite row darkens its button to 0.4 red, and releasing it restores 1.
			rows[2].gameObject.SendMessage("OnPress", true);
			Assert.Equal(0.4f, Child<UISprite>(rows[2], "inviteButton").color.r);
			rows[2].gameObject.SendMessage("OnPress", false);
			Assert.Equal(1f, Child<UISprite>(rows[2], "inviteButton").color.r);
			// Requests show one at a time in queue order. OK moves on to Cid, and NO on the last
			// one closes the window and leaves the queue empty.
			Assert.Equal("Bob: A life for you", mw.friendAppRequestLabel.text);
			Add<FriendAppRequestOKButton>("ok").gameObject.SendMessage("OnClick");
			Assert.Equal("Cid: Help me", mw.friendAppRequestLabel.text);
			Add<FriendAppRequestNOButton>("no").gameObject.SendMessage("OnClick");
			Assert.False(mw.friendAppRequestWindow.active);
			Assert.Empty(FB.PendingRequests);

			// Profile pictures for the player and both friends load asynchronously; Until keeps
			// frames running until all three are held.
			Until(() => new[] { "me", "f2", "f3" }.All(UserProfileImageManager.GetInstance().IsHaveProfile));
			Assert.Equal(3, player._playerIcon.material.mainTexture.width);
			Assert.Equal(3, Child<UITexture>(rows[2].transform.FindChild("iconObj"), "friendIcon").material.mainTexture.width);
			// The map's friend icon clone also gets its texture from the served image.
			Assert.Equal(3, Child<UITexture>(map.transform.FindChild("friendIcon(Clone)"), "Texture").material.mainTexture.width);

			// Once the player is signed in, the same button sends invites and switches to the
			// invite sprite.
			invite.gameObject.SendMessage("OnClick");
			Assert.Equal("FacebookConnectInviteButton", invite.spriteName);
			Assert.Equal("邀请已发送！", mw.messageLabel.text);
			board.NotifyLoginButtonClicked();
			Assert.Equal(30, UserManager.GetInstance().Diamonds);
		}
		finally
		{
			for (int i = 0; i < 3; i++)
				Env(keys[i], old[i]);
		}
	}

	/// <summary>
	/// With isProduction set, the production application id is used. With no stored id, the upload
	/// creates the record and stores its ObjectId, so exactly one record exists and it has that id.
	/// </summary>
	[Fact]
	public void FirstUploadCreatesTheRecordAndKeepsItsId()
	{
		ParseConnection parse = CloudScene();
		Assert.Equal("prodApp", ParseClient.ApplicationId);

		parse.UploadRecordToServerById();
		Until(() => PlayerPrefs.GetString(ID, "") != "");

		ParseObject record = ParseObject.GetQuery(TABLE).FindAsync().Result.Single();
		Assert.Equal(PlayerPrefs.GetString(ID, ""), record.ObjectId);
		parse.ClearPlayerRecord();
		// The default "x" tells a key set to empty apart from a missing key; after clearing, the
		// key reads as empty.
		Assert.Equal("", PlayerPrefs.GetString(ID, "x"));
	}

	/// <summary>
	/// The existing record holds cash 1, level 9 and maxLife 3, and local diamonds are 8. An upload
	/// 2 minutes after the last update leaves cash at 1. After 4 minutes it writes cash 8 and
	/// maxLife 5. A retrieve after 4 minutes writes nothing. Level stays 9 in every case.
	/// </summary>
	[Theory]
	[InlineData(2, false, "1")]
	[InlineData(4, false, "8")]
	[InlineData(4, true, "1")]
	public void UploadWaitsThreeMinutesAndRetrieveNeverUploads(int minutesAgo, bool retrieve, string cash)
	{
		ParseObject record = new ParseObject(TABLE);
		record["userId"] = "f1";
		record["cash"] = "1";
		record["level"] = "9";
		record["maxLife"] = "3";
		record.SaveAsync().Wait();
		PlayerPrefs.SetString("ParseLastUpdateDatetimeRecord", DateTime.Now.AddMinutes(-minutesAgo).ToString());
		ParseConnection parse = CloudScene();
		// FB_USER is set only for this login and then restored; f1 matches the record's userId.
		string user = Env("FB_USER", "f1:Ann");
		FB.Login("", r => { });
		Env("FB_USER", user);

		if (retrieve)
			parse.RetrieveRecordById();
		else
			parse.UploadRecordToServerById();
		// Waits until the stored id matches the existing record, then until no Parse call is
		// running, so the query below sees the final state.
		Until(() => PlayerPrefs.GetString(ID, "") == record.ObjectId);
		Until(Idle);

		// Single also shows that no second record was created.
		ParseObject stored = ParseObject.GetQuery(TABLE).FindAsync().Result.Single();
		Assert.Equal(cash, stored["cash"]);
		Assert.Equal("9", stored["level"]);
		Assert.Equal(cash == "8" ? "5" : "3", stored["maxLife"]);
	}

	[Fact]
	public void FriendsScoresSortByHighestStageAndByStageScore()
	{
		// Stage 1 scores are a 900, b 100 and c 500; stages reached are a 2, b 5 and c 3.
		PlayerPrefs.SetString("LocalScoresRecord", "[" + Score("a", 900, 2) + "," + Score("b", 100, 5) + "," + Score("c", 500, 3) + "]");
		ParseConnection parse = Add<ParseConnection>("ParseConnection");
		Engine.Frame();

		parse.SortByHighestStage();
		// By highest stage the order is b (5), c (3), a (2); by stage 1 score it is a 900, c 500,
		// b 100.
		Assert.Equal("bca", Ids(parse));
		parse.SortByStageScore(1);
		Assert.Equal("acb", Ids(parse));
		Assert.Equal(500, parse.GetStageScore("c", 1));
	}

	/// <summary>
	/// Builds the managers the cloud record needs with the props panel inactive. It picks the
	/// production app and sets 8 local diamonds before ParseConnection starts in the frame below.
	/// </summary>
	private static ParseConnection CloudScene()
	{
		Add<UserManager>("UserManager");
		Add<LifeManager>("LifeManager");
		GameObject props = Node("props");
		props.active = false;
		Add<GameBottomBannerView>("GameBottomBannerView").propsPanel = (GamePropsPanel)props.AddComponent(typeof(GamePropsPanel));
		MyParseInitializeBehaviour init = Add<MyParseInitializeBehaviour>("Parse");
		init.isProduction = true;
		init.prodApplicationID = "prodApp";
		init.devApplicationID = "devApp";
		PlayerPrefs.SetInt("DiamondsRecord", 8);
		ParseConnection parse = (ParseConnection)init.gameObject.AddComponent(typeof(ParseConnection));
		Engine.Frame();
		return parse;
	}

	// Parse continuations run on the thread pool: no frame while a Parse call is in flight.
	private static bool Idle()
	{
		ParseConnection p = ParseConnection.GetInstance();
		// Reads the private in-flight flags by reflection; a missing ParseConnection counts as
		// idle.
		return p == null || !new[] { "_checkingIDFlag", "_uploadingRecordFlag" }.Any(f => (bool)typeof(ParseConnection).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p));
	}

	private static void Until(Func<bool> done)
	{
		// Fails after 10 seconds. Each poll sleeps 1 ms and runs a frame only when no Parse call
		// is pending.
		Stopwatch watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.ElapsedMilliseconds < 10000);
			Thread.Sleep(1);
			if (Idle())
				Engine.Frame();
		}
	}

	private static string Score(string id, int firstScore, int stages)
	{
		// Builds score JSON with level1 = firstScore, levels 2 to stages = 10 and one trailing
		// level at 0. For example, Score("f2", 500, 2) gives level1 500, level2 10 and level3 0.
		return "{\"facebookId\":\"" + id + "\"" + string.Concat(Enumerable.Range(1, stages + 1).Select(j => ",\"level" + j + "\":\"" + (j > stages ? 0 : j == 1 ? firstScore : 10) + "\"")) + "}";
	}

	private static string Ids(ParseConnection parse)
	{
		// Joins the friend ids in index order, for example "bca".
		return string.Concat(Enumerable.Range(0, parse.GetFacebookFriendsScoreCount()).Select(parse.GetFacebookIdByIndex));
	}

	/// <summary>
	/// Makes an inactive row prefab with an icon and a name label. Invite rows also get an
	/// inviteButton sprite, and score rows a stageLabel.
	/// </summary>
	private static GameObject Row(string name, bool noScore)
	{
		FriendScoreItemScript row = Add<FriendScoreItemScript>(name);
		row.noScore = noScore;
		row.gameObject.active = false;
		Add<UITexture>("friendIcon", Node("iconObj", row.gameObject));
		Add<UILabel>("nameLabel", row.gameObject);
		if (noScore)
			Add<UISprite>("inviteButton", row.gameObject);
		else
			Add<UILabel>("stageLabel", row.gameObject);
		return row.gameObject;
	}

	private static string Env(string key, string value)
	{
		// Returns the earlier value, which may be null, so the caller can restore it; setting null
		// removes the variable.
		string old = Environment.GetEnvironmentVariable(key);
		Environment.SetEnvironmentVariable(key, value);
		return old;
	}

	private static T Child<T>(Component c, string name) where T : Component
	{
		// FindChild searches direct children only.
		return c.transform.FindChild(name).GetComponent<T>();
	}
}
