/*
 * Covers the start-up logo and the view switching of the main UI. The logo test swaps
 * Engine.sceneBuilder for a recorder, so a level load shows up as a number, and resets it at the
 * end. The second test builds a root with a camera, the managers, the message windows and the
 * views that UIManager swaps behind a camera-mask fade. It checks each step after a set number of
 * frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : TestScene
{
	[Fact]
	public void LogoDotsFlyToTheLogoRampDownThenLevelOneLoadsOrATouchSkips()
	{
		int loaded = -1;
		// Records the level requested; -1 means none yet.
		Engine.sceneBuilder = level => loaded = level;
		Logo();
		Engine.Frames(450);
		GameObject[] dots = Engine.Objects.Where(o => o.name == "LogoDot(Clone)").ToArray();
		// After 450 frames, the 65 dot clones sit within 0.1 of their entries in the logo position
		// table, in creation order.
		Assert.Equal(65, dots.Length);
		for (int i = 0; i < dots.Length; i++)
		{
			Assert.InRange(dots[i].transform.localPosition.x, StartUPLogo.logoDotsPosition[i, 0] - 0.1f, StartUPLogo.logoDotsPosition[i, 0] + 0.1f);
			Assert.InRange(dots[i].transform.localPosition.y, StartUPLogo.logoDotsPosition[i, 1] - 0.1f, StartUPLogo.logoDotsPosition[i, 1] + 0.1f);
		}

		// After 100 more frames the dots have stopped emitting but no level has loaded; after
		// another 100, level 1 loads.
		Engine.Frames(100);
		Assert.Equal(0f, dots[0].GetComponent<ParticleEmitter>().maxEmission);
		Assert.Equal(-1, loaded);
		Engine.Frames(100);
		Assert.Equal(1, loaded);

		loaded = -1;
		Logo();
		Engine.Frames(40);
		// On a second run, a touch ending 40 frames in skips straight to level 1 on the next
		// frame.
		Input.touches.Add(new Touch { phase = TouchPhase.Ended });
		Engine.Frame();
		Assert.Equal(1, loaded);
		Engine.sceneBuilder = null;
	}

	[Fact]
	public void ViewsSwapBehindTheFadeAndBackButtonsLeadToTheMapWithOnePrompt()
	{
		GameObject root = Node("UI2DRoot");
		Add<Camera>("Camera", root).gameObject.AddComponent<UICamera>();
		Add<UserManager>("UserManager");
		Add<MusicManager>("MusicManager");
		Add<DailyBonusManager>("DailyBonusManager");
		LimitTimeProductManager offer = Add<LimitTimeProductManager>("LimitTimeProductManager");
		offer.iconObj = Node("offerIcon");
		offer.timeLabel = Add<UILabel>("offerTime");
		SpinManager spin = Add<SpinManager>("SpinManager");
		spin._iconButtonLabel = Add<UILabel>("spinLabel");
		spin.freeSprite = Add<UISprite>("spinFree");
		MessageWindow windows = Add<MessageWindow>("MessageWindow");
		GameObject[] prompts = { windows.dailyBonusWindow = Closed("daily"), windows.limitOfferWindow = Closed("offer"), windows.miikWindow = Closed("miik") };
		JMAboutButton about = Add<JMAboutButton>("JMAboutButton", windows.settingWindow = Node("settings"));
		Add<FacebookLeaderboardPannel>("FacebookLeaderboardPannel");
		Add<PlayGameButton>("PlayGameButton").heartSprite = Add<UISprite>("heart");
		MainView main = Add<MainView>("_mainView", root);
		main.stagePassPanelObj = Closed("stagePass");
		MapPanel map = Add<MapPanel>("MapPanel", main.gameObject);
		map.stagesRoot = Node("stagesRoot", map.gameObject);
		GameObject stage1 = Add<StageVectorClickScript>("stage1", map.stagesRoot).gameObject;
		stage1.transform.localPosition = new Vector3(100f, 200f, 0f);
		Add<UILabel>("stageLabel", stage1);
		foreach (string s in new[] { "stageBg", "star1", "star2", "star3" })
			Add<UISprite>(s, stage1);
		FacebookPlayer player = Add<FacebookPlayer>("FacebookPlayer", map.gameObject);
		player._playerObj = Node("avatar", player.gameObject);
		player._playerName = Add<UILabel>("name", player._playerObj);
		player._playerIcon = Add<UITexture>("icon", player._playerObj);
		player._defaultIcon = Add<UISprite>("defaultIcon", player._playerObj);
		player._ringSprite = Add<UISprite>("ring", player._playerObj);
		player._stageParticle = Add<ParticleEmitter>("particle", player._playerObj);
		UIManager ui = Add<UIManager>("UIManager", root);
		ui._mainView = main.gameObject.AddComponent<UIPanel>();
		ui._mapObjs = Node("mapObjs", root);
		ui.mapDeepBgObject = Node("deepBg", root);
		ui.mapCreatureObject = Node("creature", root);
		ui._cameraMask = Add<UISprite>("mask", root).gameObject;
		ui._splashView = Node("splash", root);
		ui._aboutView = Add<UIPanel>("about", root);
		ui._boostView = Add<UIPanel>("boost", root);
		GameObject credits = Add<UIPanel>("credits", ui._aboutView.gameObject).gameObject;
		Add<AutoScrollLabel>("creditsLabel", credits);
		Add<StoreBackButton>("StoreBackButton", ui._splashView);
		AboutBackButton aboutBack = Add<AboutBackButton>("AboutBackButton", ui._aboutView.gameObject);
		// The splash is the first view shown.
		Engine.Frames(65);
		Assert.True(ui._splashView.activeInHierarchy);
		Assert.False(ui._aboutView.gameObject.active);

		ui._splashView.transform.FindChild("StoreBackButton").gameObject.SendMessage("OnClick");
		// The store back button fades through the mask. At 30 frames the splash is still up under
		// a half-dark mask; at 65 it is gone and the main view sits at the origin.
		Engine.Frames(30);
		Assert.True(ui._splashView.active);
		Assert.InRange(ui._cameraMask.GetComponent<UISprite>().alpha, 0.3f, 0.7f);
		Engine.Frames(35);
		Assert.False(ui._splashView.active);
		Assert.Equal(Vector3.zero, main.transform.localPosition);
		Engine.Frames(180);
		Assert.Equal(0f, ui._cameraMask.GetComponent<UISprite>().alpha);
		// Once the fade clears, exactly one of the three prompts is open, and the avatar sits at
		// stage 1's position plus (-78, -2, -1).
		Assert.Equal(1, prompts.Count(p => p.active));
		Assert.Equal(stage1.transform.position + new Vector3(-78f, -2f, -1f), player._playerObj.transform.position);

		// About closes the settings window. After 125 frames the about view is open and the
		// credits have scrolled up.
		about.gameObject.SendMessage("OnClick");
		Assert.False(windows.settingWindow.active);
		Engine.Frames(125);
		Assert.True(ui._aboutView.gameObject.active);
		Assert.True(credits.transform.localPosition.y > 0f);
		aboutBack.gameObject.SendMessage("OnClick");
		Engine.Frames(65);
		Assert.Equal(UIManager.VIEW_MAIN, ui.CurrentView());
		Assert.True(main.gameObject.activeInHierarchy);
		Assert.False(ui._aboutView.gameObject.active);

		// The boost view slides to the origin within 65 frames.
		ui.ShowView(UIManager.VIEW_BOOST);
		Engine.Frames(65);
		Assert.Equal(Vector3.zero, ui._boostView.transform.localPosition);
	}

	static void Logo()
	{
		// An inactive dot template with an emitter at maxEmission 10, used by FireLogo as its
		// prefab.
		GameObject dot = Node("LogoDot");
		dot.AddComponent<DotMoveTo>();
		dot.AddComponent<ParticleEmitter>().maxEmission = 10f;
		dot.active = false;
		Add<FireLogo>("FireLogo").logoDotPrefab = dot;
	}

	static GameObject Closed(string name)
	{
		// A named node that starts inactive.
		GameObject go = Node(name);
		go.active = false;
		return go;
	}
}
