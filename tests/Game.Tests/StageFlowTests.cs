/*
 * Follows a stage from the map through its start and result screens, and checks StageManager's
 * records and the map's node lookup and centring. Wire gives each unset public object or component
 * field a child node, so components find what they reference. Stage state is set before Build so
 * the map draws it on the first frame. The next-stage case runs its frames inside a task on an
 * inline scheduler and reads the uploaded record back afterwards.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using Xunit;

public class StageFlowTests : TestScene
{
	public StageFlowTests()
	{
		ParseClient.Reset();
	}

	// Gives every unset public object, widget or script field of c a child of its own.
	static T Wire<T>(T c) where T : Component
	{
		// Scans the fields of the static type T, not those of the runtime type.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component))))
			{
				GameObject go = Node(f.Name, c.gameObject);
				f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
			}
		return c;
	}

	static void Sprites(GameObject go, params string[] names)
	{
		foreach (string n in names)
			Add<UISprite>(n, go);
	}

	MapPanel map;
	StageTopGridScript grid;
	UIManager ui;
	StagePassPanel pass;
	MainView main;
	MessageWindow msg;

	// The scene of scene 1 that the map, the stage start and the stage result use; stages 1-10 on the map.
	void Build()
	{
		Add<Camera>("Camera", Node("UI2DRoot")).gameObject.AddComponent<UICamera>();
		GameObject prefabs = Node("prefabs");
		// Templates sit under this inactive node.
		prefabs.active = false;
		Add<FacebookLeaderboardPannel>("leaderboard");
		ui = Wire(Add<UIManager>("UIManager"));
		foreach (System.Type t in new[] { typeof(MusicManager), typeof(UserManager), typeof(StageManager), typeof(LifeManager), typeof(ParseConnection), typeof(DailyBonusManager) })
			Node(t.Name).AddComponent(t);
		Add<GameEngine>("GameEngine").starScaleInPrefab = Add<StarScaleInEffect>("star", prefabs).gameObject;
		grid = Add<StageTopGridScript>("grid");
		map = Add<MapPanel>("map", Add<StageVectorDragScript>("drag", grid.gameObject).gameObject);
		map.stagesRoot = map.gameObject;
		// Each of the ten nodes has the label and the four sprites that the map sets from the
		// stage records.
		for (int i = 1; i <= 10; i++)
		{
			GameObject node = Add<StageVectorClickScript>("stage" + i, map.gameObject).gameObject;
			Add<UILabel>("stageLabel", node);
			Sprites(node, "stageBg", "star1", "star2", "star3");
		}
		Wire(Add<StageDescPanel>("desc"));
		Wire(Add<StageTargetObj>("target"));
		JMBoosterPanel bp = Wire(Add<JMBoosterPanel>("boosters"));
		foreach (JMBoosterItemScript b in new[] { bp.booster1Script, bp.booster2Script, bp.booster3Script, bp.booster4Script })
			Sprites(b.gameObject, "background", "numIcon", "duihao");
		GameBottomBannerView banner = Wire(Add<GameBottomBannerView>("bottom"));
		// The props panel is wired separately, and the game view shares it.
		Wire(banner.propsPanel);
		GameView gv = ui._gameView.AddComponent<GameView>();
		gv.propsPanel = banner.propsPanel;
		Wire(gv);
		Wire(Add<MyUIRoot>("root"));
		pass = Add<StagePassPanel>("pass");
		pass._coinsRewardPrefab = Add<JMRewardCoinsBullet>("coin", prefabs).gameObject;
		Wire(pass)._nextStageButton.gameObject.AddComponent<NextStageButton>();
		Wire(Add<PlayGameButton>("play"));
		main = Add<MainView>("main");
		main.stagePassPanelObj = pass.gameObject;
		Wire(main).stagePanelObj.active = false;
		Wire(Add<FacebookPlayer>("player"));
		Wire(Add<LimitTimeProductManager>("offer"));
		Wire(Add<SpinManager>("spin"));
		msg = Wire(Add<MessageWindow>("messages"));
		// Starts closed so that its opening can be observed.
		msg.boostUnlockWindow.active = false;
		Engine.Frame();
	}

	[Fact]
	public void AClickOnAnOpenNodeStartsItsStageAndOnALockedOneDoesNothing()
	{
		// Stage 1 has 900 points and three stars, stage 2 is open, and stage 3 stays locked.
		StageManager.SetStageScore(1, 900);
		StageManager.SetStageStars(1, 3);
		StageManager.SetStageLocked(2, false);
		Build();
		Assert.Equal("StageVectorStageStarOn", Look(1, "star3").spriteName);
		Assert.Equal("StageVectorStageOn", Look(2, "stageBg").spriteName);
		Assert.Equal("StageVectorStageOff", Look(3, "stageBg").spriteName);
		GameObject locked = map.GetStageObject(3);
		// With the grid at -700, a press on a node leaves it there. The release moves it to -694
		// in one frame, and a press on the drag object then holds it at -694.
		grid.transform.localPosition = new Vector3(-700f, 0f, 0f);
		locked.SendMessage("OnPress", true);
		Engine.Frame();
		Assert.Equal(-700f, grid.transform.localPosition.x);
		locked.SendMessage("OnPress", false);
		Engine.Frame();
		Assert.Equal(-694f, grid.transform.localPosition.x, 3);
		map.transform.parent.gameObject.SendMessage("OnPress", true);
		Engine.Frame();
		Assert.Equal(-694f, grid.transform.localPosition.x, 3);

		// A click on a locked node leaves the stage at 1 and the view on the splash after 70
		// frames.
		locked.SendMessage("OnClick");
		Engine.Frames(70);
		Assert.Equal(1, UserManager.GetInstance().Stage);
		Assert.Equal(UIManager.VIEW_SPLASH, ui.CurrentView());

		// A click on an open node sets the current stage and its labels at once. Seventy frames
		// later the game view is up for stage 2, with background music 2.
		map.GetStageObject(2).SendMessage("OnClick");
		Assert.Equal(2, StageManager.GetInstance().CurrentStage);
		Assert.Equal("2", StageDescPanel.GetInstance().stageLabel.text);
		Assert.Equal("2", StageTargetObj.GetInstance().targetLabel.text);
		Engine.Frames(70);
		Assert.True(ui._gameView.activeInHierarchy);
		Assert.Equal(2, GameView.GetInstance().Stage);
		Assert.Equal(2, MusicManager.GetInstance().CurrentBGM);
	}

	[Fact]
	public void AReplayThatImprovesTwoStarsToThreePaysOnlyTheThirdStarsTwentyCoins()
	{
		// Stage 2 was saved with 500 points and two stars; this replay scores 800 with three.
		StageManager.SetStageLocked(2, false);
		StageManager.SetStageScore(2, 500);
		StageManager.SetStageStars(2, 2);
		Build();
		UserManager.GetInstance().Stage = 2;
		StageManager.GetInstance().ReInitStageData(2);
		GameView.GetInstance().Score = 800;
		GameTopBannerView.GetInstance().StageStars = 3;

		pass.PanelPreload();
		pass.PanelLoaded();
		// The records take the better result, and the map shows the third star.
		Assert.Equal(800, StageManager.StageScore(2));
		Assert.Equal(3, StageManager.StageStars(2));
		Assert.Equal(2, StageManager.HighestStage);
		Assert.Equal("StageVectorStageStarOn", Look(2, "star3").spriteName);
		// Stars fill in one at a time. The first appears after 10 frames, the next button is still
		// hidden at frame 69, and by frame 79 the third star, 20 coins and the button have
		// appeared.
		Engine.Frames(10);
		Assert.Equal("BigStar", pass._star1.spriteName);
		Assert.Null(pass._star2.spriteName);
		Engine.Frames(59);
		Assert.False(pass._nextStageButton.gameObject.active);
		Engine.Frames(10);
		Assert.Equal("BigStar", pass._star3.spriteName);
		Assert.Equal(20, UserManager.GetInstance().Corns);
		Assert.Equal("20", pass._rewardLabel.text);
		Assert.True(pass._nextStageButton.gameObject.active);
	}

	[Fact]
	public void OnlyStageOneStartsOpenAndTheRecordsKeepTheBest()
	{
		// A fresh store has only stage 1 open and no highest stage.
		Assert.False(StageManager.StageLocked(1));
		Assert.True(StageManager.StageLocked(2));
		Assert.Equal(0, StageManager.HighestStage);
		StageManager.SetStageLocked(2, false);
		StageManager.SetStageScore(3, 700);
		StageManager.SetStageScore(2, 500);
		// Lower scores and stars do not overwrite higher ones, and a score on stage 3 makes 3 the
		// highest stage.
		StageManager.SetStageScore(3, 400);
		StageManager.SetStageStars(3, 3);
		StageManager.SetStageStars(3, 1);
		Assert.False(StageManager.StageLocked(2));
		Assert.Equal(3, StageManager.HighestStage);
		Assert.Equal(700, StageManager.StageScore(3));
		Assert.Equal(3, StageManager.StageStars(3));
	}

	[Fact]
	public void TheMapFindsANodeAnywhereBelowItsRootAndCentresIt()
	{
		MapPanel map = Add<MapPanel>("map");
		map.transform.localPosition = new Vector3(10f, 20f, 0f);
		map.stagesRoot = Node("nodes", map.gameObject);
		Node("stage1", map.stagesRoot).transform.localPosition = new Vector3(-50f, 0f, 0f);
		// stage5 sits under an extra page node, so the lookup searches deeper than the root's
		// direct children.
		GameObject node = Node("stage5", Node("page", map.stagesRoot));
		node.transform.localPosition = new Vector3(100f, 300f, 0f);
		Engine.Frame();
		Assert.Same(node, map.GetStageObject(5));
		Assert.Null(map.GetStageObject(6));
		Assert.Equal(new Vector3(100f, 300f, 0f), map.GetStagePosition(5));
		// Index 0 returns the position of the stage1 node.
		Assert.Equal(new Vector3(-50f, 0f, 0f), map.GetStagePosition(0));
		map.GoStage(5);
		// GoStage sets the map's local position to the negated node position, replacing its start
		// of (10, 20).
		Assert.Equal(new Vector3(-100f, -300f, 0f), map.transform.localPosition);
	}

	/// <summary>
	/// Runs each task on the calling thread when it is queued or waited on.
	/// </summary>
	class Inline : TaskScheduler
	{
		protected override void QueueTask(Task t) { TryExecuteTask(t); }
		protected override bool TryExecuteTaskInline(Task t, bool queued) { return TryExecuteTask(t); }
		protected override IEnumerable<Task> GetScheduledTasks() { return null; }
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(9, false)]
	public void TheNextStageButtonMovesOnUnlocksTheNextStageAndUploadsTheRecord(int passed, bool boosterUnlocks)
	{
		// Only the stage before passed has a score, passed itself is open, and passed + 1 starts
		// locked.
		StageManager.SetStageScore(passed - 1, 100);
		StageManager.SetStageLocked(passed, false);
		Build();
		UserManager.GetInstance().Stage = passed;
		StageManager.GetInstance().ReInitStageData(passed);
		GameView.GetInstance().Score = 100;
		GameTopBannerView.GetInstance().StageStars = 1;
		pass.gameObject.active = true;
		// Parse's continuations run in the frame that asks, not on a pool thread, so no frame races them.
		Task.Factory.StartNew(() => {
			pass.PanelPreload();
			ui.ShowView(UIManager.VIEW_MAIN);
			Engine.Frames(200);
			// After the result screen runs, passed + 1 stays locked until the next button is
			// clicked.
			Assert.True(StageManager.StageLocked(passed + 1));
			Assert.True(pass._nextStageButton.gameObject.active);
			pass._nextStageButton.SendMessage("OnClick");
			Engine.Frames(300);
		}, CancellationToken.None, TaskCreationOptions.None, new Inline()).Wait();

		Assert.False(pass.gameObject.active);
		Assert.False(StageManager.StageLocked(passed + 1));
		Assert.Equal("StageVectorStageOn", Look(passed + 1, "stageBg").spriteName);
		Assert.Equal(1f, map.GetStageObject(passed + 1).transform.FindChild("stageLabel").GetComponent<UILabel>().alpha);
		// The player avatar moves to the new node, offset by X_OFFSET_AMT.
		Assert.Equal(map.GetStagePosition(passed + 1).x - FacebookPlayer.X_OFFSET_AMT, FacebookPlayer.GetInstance()._playerObj.transform.localPosition.x, 3);
		// Passing stage 2 unlocks a booster: the offer turns off, the unlock window opens, the map
		// tweens and the user stays on stage 2. Passing stage 9 opens the stage panel for stage 10
		// instead.
		Assert.Equal(!boosterUnlocks, LimitTimeProductManager.GetInstance().IsOfferEnable());
		Assert.Equal(boosterUnlocks, msg.boostUnlockWindow.active);
		Assert.Equal(boosterUnlocks, ui.TweenToNextStageFlag);
		Assert.Equal(!boosterUnlocks, main.stagePanelObj.active);
		Assert.Equal(boosterUnlocks ? passed : passed + 1, UserManager.GetInstance().Stage);
		// The uploaded record's level equals the passed stage.
		Assert.Equal(passed.ToString(), ParseObject.GetQuery("YummyCScoresBase").FirstAsync().Result["level"]);
	}

	/// <summary>
	/// Returns a sprite part of a map node, found among the node's direct children.
	/// </summary>
	UISprite Look(int stage, string part)
	{
		return map.GetStageObject(stage).transform.FindChild(part).GetComponent<UISprite>();
	}
}
