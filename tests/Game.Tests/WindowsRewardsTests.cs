/*
 * Tests the message windows and reward flows. The constructor resets the Parse client and calls
 * Scene, which adds the music, user and life managers and a MessageWindow whose fields Wired
 * fills. Tests that need the wider UI call Ui, seed PlayerPrefs records, and then drive components
 * with OnClick, OnPress or named messages. Each test then asserts on window active flags, label
 * text and stored records. Engine.Clear drops scene objects but leaves PlayerPrefs, so a test can
 * clear and rebuild its scene to check what persists.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class WindowsRewardsTests : TestScene
{
	/// <summary>
	/// This is the MessageWindow built by Scene; it is replaced whenever Scene runs again after
	/// Engine.Clear.
	/// </summary>
	MessageWindow w;

	public WindowsRewardsTests()
	{
		Parse.ParseClient.Reset();
		Scene();
	}

	void Scene()
	{
		Add<MusicManager>("music");
		Add<UserManager>("user");
		Add<LifeManager>("life");
		w = Wired<MessageWindow>();
		// Only the length of the zero-filled int[7] matters: it makes seven label children, and
		// the limit-offer test expects seven joined texts.
		w.limitOfferLabels = Array.ConvertAll(new int[7], i => Add<UILabel>("n", w.gameObject));
	}

	/// <summary>A T whose GameObject fields are inactive children and whose widget fields are children.</summary>
	static T Wired<T>() where T : Component
	{
		T t = Add<T>(typeof(T).Name);
		// GetFields without flags returns only public fields. GameObject fields get a child that
		// starts inactive, so an active flag proves the code turned it on. Fields typed as a
		// strict MonoBehaviour subclass get a child carrying that exact component type; other
		// fields stay unset.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(GameObject)) { GameObject g = Node(f.Name, t.gameObject); g.active = false; f.SetValue(t, g); }
			else if (f.FieldType.IsSubclassOf(typeof(MonoBehaviour))) f.SetValue(t, Node(f.Name, t.gameObject).AddComponent(f.FieldType));
		return t;
	}

	/// <summary>
	/// SendMessage calls OnClick on every component of the object, not only on c.
	/// </summary>
	static void Click(Component c) { c.gameObject.SendMessage("OnClick"); }

	/// <summary>A button on go that sends functionName to MessageWindow, as the host joins it.</summary>
	UIButtonMessage Button(GameObject go, string functionName)
	{
		// Pointing target at the window makes the click call functionName on MessageWindow.
		UIButtonMessage b = go.AddComponent<UIButtonMessage>();
		b.target = w.gameObject;
		b.functionName = functionName;
		return b;
	}
	/// <summary>
	/// For example, Get("Diamonds") reads the "DiamondsRecord" int, which is 0 when it is unset.
	/// </summary>
	static int Get(string coin) { return PlayerPrefs.GetInt(coin + "Record", 0); }
	/// <summary>
	/// The time is written with the current culture's DateTime.ToString(); a days value of 0
	/// records the present moment.
	/// </summary>
	static void DaysAgo(string record, int days) { PlayerPrefs.SetString(record, DateTime.Now.AddDays(-days).ToString()); }

	static UIManager Ui()
	{
		GameObject cam = Node("Camera", Node("UI2DRoot"));
		cam.AddComponent(typeof(Camera)); cam.AddComponent(typeof(UICamera));
		UIManager ui = Wired<UIManager>();
		// The camera mask child is made inactive by Wired, so it is switched on here.
		ui._cameraMask.active = true;
		Add<FacebookLeaderboardPannel>("fb");
		Add<DailyBonusManager>("bonus");
		Wired<LimitTimeProductManager>();
		Wired<SpinManager>();
		Wired<MainView>();
		return ui;
	}

	static SpinButton Spin()
	{
		SpinButton b = Wired<SpinButton>();
		b.gameObject.AddComponent(typeof(UISprite));
		return b;
	}

	[Fact]
	public void FreeSpinStopsAndPaysItsPrize()
	{
		// Seeding Random with 1 makes the spin outcome repeatable; the +200 corn prize asserted
		// below depends on this seed.
		UnityEngine.Random.source = new System.Random(1);
		PlayerPrefs.SetInt("DiamondsRecord", 10);
		DaysAgo("DailyBonusTimeRecord", 0);
		UIManager ui = Ui();
		SpinButton b = Spin();
		UILabel time = Add<UILabel>("time");
		time.gameObject.AddComponent<SpinWindowTimeLabel>();
		Engine.Frames(2);
		ui.CheckUserNotify();
		Assert.True(w.miikWindow.active);
		Click(b);
		Click(b);
		// The loop stops when Speeding clears, and the 1000-frame cap stops a spin that never ends
		// from hanging the test.
		for (int i = 0; i < 1000 && b.Speeding; i++) Engine.Frame();
		// The diamonds stay at 10 after the two clicks, while the third click drops them to 6.
		Assert.Equal(10, Get("Diamonds"));
		Assert.True(w.bonusFlashWindow.active && w.bonusFlashLabel.text == "+200");
		Assert.Equal(200, Get("Corns"));
		Assert.StartsWith("11:59:5", time.text);
		Click(b);
		Assert.Equal(6, Get("Diamonds"));
		foreach (GameObject window in new[] { w.bonusFlashWindow, w.miikWindow })
		{
			// Each window gets its own close button wired to its matching close function.
			Click(Button(Node("closeButton", window), window == w.miikWindow ? "CloseMiikWindow" : "CloseBonusFlashWindow"));
			Assert.False(window.active);
		}
		Click(Button(SpinManager.GetInstance().gameObject, "ShowMiikWindow"));
		Assert.True(w.miikWindow.active);
	}

	[Theory]
	[InlineData(0f, "PopWindowDiamond", "+3")]
	[InlineData(223f, "PopWindowLife", "+6")]
	[InlineData(222.99f, "PopWindowCoins", "+300")]
	public void SpinPrizeByAngle(float angle, string icon, string amount)
	{
		Engine.Frame();
		SpinButton b = Spin();
		// The 223 and 222.99 rows sit on either side of the boundary between the life prize and
		// the coin prize.
		b._pointerSprite.transform.eulerAngles = new Vector3(0, 0, angle);
		b.gameObject.SendMessage("CheckSpinResult");
		Assert.Equal(icon, w.bonusFlashIcon.spriteName);
		Assert.Equal(amount, w.bonusFlashLabel.text);
	}

	[Fact]
	public void OfferOfStage10SurvivesRestartAndPromptsOnce()
	{
		DaysAgo("DailyBonusTimeRecord", 0);
		Ui();
		Engine.Frame();
		LimitTimeProductManager.GetInstance().CheckLimitOffer(10);
		// Clearing and rebuilding keeps only PlayerPrefs, because the base constructor ran
		// DeleteAll just once. This shows the offer is restored from saved records.
		Engine.Clear();
		Scene();
		UIManager ui = Ui();
		Engine.Frames(2);
		ui.CheckUserNotify();
		Assert.True(LimitTimeProductManager.GetInstance().IsOfferEnable());
		Assert.True(w.limitOfferWindow.active);
		Assert.Equal("17 300 2 2 1 1 2", string.Join(" ", Array.ConvertAll(w.limitOfferLabels, l => l.text)));
		Assert.StartsWith("07:59:5", w.limitOfferTimeLabel.text);
		Click(Button(Node("closeButton", w.limitOfferWindow), "CloseLimitOfferWindow"));
		// Running the notify check again after closing must not reopen the window, so the offer
		// prompts only once.
		ui.CheckUserNotify();
		Assert.False(w.limitOfferWindow.active);
		Assert.True(LimitTimeProductManager.GetInstance().iconObj.active);
		Click(Button(LimitTimeProductManager.GetInstance().iconObj, "ShowLimitOfferWindow"));
		Assert.True(w.limitOfferWindow.active);
	}

	[Theory]
	[InlineData(true, true, false, "dailyBonusWindow")]
	[InlineData(false, true, false, "limitOfferWindow")]
	[InlineData(false, false, false, "miikWindow")]
	[InlineData(true, true, true, "")]
	public void NotifyShowsTheHighestPromptOnly(bool bonus, bool offer, bool passShown, string shown)
	{
		// Recording today's claim makes the daily bonus not due, and the offer row records the
		// offer time as now.
		if (!bonus) DaysAgo("DailyBonusTimeRecord", 0);
		if (offer) DaysAgo(LimitTimeProductManager.LIMIT_OFFER_RECORD_TIME, 0);
		UIManager ui = Ui();
		Engine.Frames(2);
		MainView.GetInstance().stagePassPanelObj.active = passShown;
		ui.CheckUserNotify();
		foreach (GameObject g in new[] { w.dailyBonusWindow, w.limitOfferWindow, w.miikWindow })
			Assert.Equal(g.name == shown, g.active);
	}

	static JMDailyBonusItemScript Tile(int day, GameObject parent)
	{
		JMDailyBonusItemScript t = Add<JMDailyBonusItemScript>("day_" + day, parent);
		// These children are named so the tile can find them; the test later looks up "claimed"
		// with FindChild.
		foreach (string n in "background buttonBg icon hand claimed buttonTextSprite".Split()) Add<UISprite>(n, t.gameObject);
		foreach (string n in "Amount-Label day-Label buttonText".Split()) Add<UILabel>(n, t.gameObject);
		return t;
	}

	[Fact]
	public void DailyBonusClaimOnceADay()
	{
		Add<DailyBonusManager>("bonus");
		JMDailyBonusItemScript day1 = Tile(1, w.dailyBonusWindow), day2 = Tile(2, w.dailyBonusWindow);
		JMDailyBonusButton open = Add<JMDailyBonusButton>("open");
		Engine.Frame();
		Click(open);
		Engine.Frame();
		// The corns end at 100 after the clicks day2, day1, day2, so only day1 pays, and it pays
		// once.
		Click(day2);
		Click(day1);
		Click(day2);
		Assert.Equal(100, Get("Corns"));
		Assert.Equal("+100", w.bonusFlashLabel.text);
		Assert.Equal(1f, day1.transform.FindChild("claimed").GetComponent<UISprite>().alpha);
	}

	[Theory]
	[InlineData(3, 1, "CCCAUUU")]
	[InlineData(3, 0, "CCCUUUU")]
	[InlineData(7, 0, "CCCCCCC")]
	[InlineData(7, 3, "AUUUUUU")]
	public void DailyBonusAcrossDays(int lastDay, int daysAgo, string tiles)
	{
		PlayerPrefs.SetInt("DailyBonusDayRecord", lastDay);
		DaysAgo("DailyBonusTimeRecord", daysAgo);
		Add<DailyBonusManager>("bonus");
		Engine.Frame();
		string s = "";
		// The status indexes "UCA" (0 is U, 1 is C, 2 is A). For example, lastDay 3 one day ago
		// gives three C tiles, day 4 A, and U for the rest.
		for (int d = 1; d <= 7; d++) s += "UCA"[(int)DailyBonusManager.GetInstance().GetBonusItemStatus(d)];
		Assert.Equal(tiles, s);
		Assert.Equal(tiles.Contains('A'), DailyBonusManager.GetInstance().HaveBonusItemCanCheck());
	}

	[Fact]
	public void MessageAndReviewButtons()
	{
		TextWriter o = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured so the review and mail actions can be checked by what they
		// print. It is restored before the assertions.
		Console.SetOut(log);
		UIManager ui = Ui();
		Add<GameTopBannerView>("top"); Add<GameBottomBannerView>("bottom"); Add<AdBannerManager>("ads"); Add<UserRewardManager>("rewards"); Add<ParseConnection>("parse");
		MessageOKButton ok = Add<MessageOKButton>("ok");
		Engine.Frame();
		w.ShowMessage("leave?", 9);
		w.pauseWindow.active = w.reviewWindow.active = true;
		Click(ok);
		// Seventy frames pass before the game-over view is checked.
		Engine.Frames(70);
		Assert.True(ui._gameOverView.gameObject.active);
		Assert.False(w.pauseWindow.active || w.messageWindow.active || GameTopBannerView.GetInstance().gameObject.active);
		Click(Add<ReviewWindowOKButton>("review"));
		Click(Add<JMEmailSuggestionButton>("mail"));
		Console.SetOut(o);
		Assert.Equal(30, Get("Diamonds"));
		Assert.True(UserRewardManager.GetInstance().ReviewRewarded && !w.reviewWindow.active);
		Assert.Contains("doComment", log.ToString());
		Assert.Contains("OpenURL mailto:", log.ToString());
	}

	[Fact]
	public void MoreLivesCost200Diamonds()
	{
		// With 250 diamonds, the first click spends 200 and leaves 50. The second click cannot
		// afford another 200, so the diamond purchase window opens instead.
		PlayerPrefs.SetInt("DiamondsRecord", 250);
		Add<ParseConnection>("parse");
		JMIncreaseMaxLive b = Add<JMIncreaseMaxLive>("more");
		Engine.Frame();
		w.purchaseLifeWindow.active = true;
		Click(b);
		Click(b);
		Assert.Equal(50, Get("Diamonds"));
		Assert.Equal(10, LifeManager.GetInstance().MaxLives);
		Assert.True(w.purchaseDiamondsWindow.active && !w.purchaseLifeWindow.active);
	}

	static RoadBlockItemClick[] Blocks()
	{
		GameObject m = Add<RoadBlockManager>("roads").gameObject;
		RoadBlockItemClick[] b = { Add<RoadBlockItemClick>("block1", m), Add<RoadBlockItemClick>("block2", m) };
		// block2 is given index 2, and block1 keeps its default index.
		b[1]._blockIndex = 2;
		Engine.Frame();
		return b;
	}

	[Fact]
	public void RoadBlockStaysOpen()
	{
		RoadBlockItemClick b2 = Blocks()[1];
		Click(b2);
		Assert.False(b2.gameObject.active);
		Engine.Clear();
		// The rebuilt blocks read the saved state, so block2 stays hidden while block1 shows.
		RoadBlockItemClick[] b = Blocks();
		Assert.True(b[0].gameObject.active && !b[1].gameObject.active);
	}

	[Fact]
	public void ButtonsDarkenWhilePressed()
	{
		UIButtonSplash splash = Add<UIButtonSplash>("splash");
		FacebookLoginButton login = Add<FacebookLoginButton>("login");
		InviteRewardButton invite = Add<InviteRewardButton>("invite");
		UISprite[] bg = { Add<UISprite>("Background", splash.gameObject), Add<UISprite>("Sprite (facebookLoginButton)", login.gameObject), invite.gameObject.AddComponent<UISprite>() };
		Add<UISprite>("Sprite (facebookIcon)", login.gameObject);
		Engine.Frame();
		// Press sends OnPress to all three buttons and returns the red channel of each background
		// sprite, in the order of bg.
		string Press(bool p)
		{
			foreach (Component c in new Component[] { splash, login, invite }) c.gameObject.SendMessage("OnPress", p);
			return string.Join(" ", Array.ConvertAll(bg, s => s.color.r));
		}
		Assert.Equal("0.7 0.4 0.4", Press(true));
		Assert.Equal("1 1 1", Press(false));
		invite.SetEnable(false);
		// A disabled invite button keeps its dark 0.4 red even after release.
		Assert.Equal("1 1 0.4", Press(false));
	}
}
