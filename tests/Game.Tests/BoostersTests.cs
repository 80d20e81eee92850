/*
 * Drives the booster flows in two scenes built by hand: InGame sets up the in-game props panel at
 * a given stage, and PreGame sets up the map with four pre-game booster items and a buy-window
 * prefab. Both go through Common for the user, music, Parse and message-window objects. Wired
 * fills a component's public GameObject and widget fields with child objects, so windows exist and
 * start hidden. Press clicks an in-game prop, and Label and BuyWindow read results back by
 * reflection and by the clone's name.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class BoostersTests : TestScene
{
	MessageWindow mw;
	UserManager user;

	public BoostersTests()
	{
		Parse.ParseClient.Reset();
	}

	// T on a new object, each public GameObject (inactive) or widget field filled with a child.
	static T Wired<T>(string name, GameObject parent = null) where T : Component
	{
		T c = Add<T>(name, parent);
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			// A child is made only for a field typed GameObject or a strict subclass of UIWidget;
			// IsSubclassOf is false for UIWidget itself, so a field of exactly that type stays
			// unset.
			GameObject child = f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(UIWidget)) ? Node(f.Name, c.gameObject) : null;
			if (child != null)
				f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)child : child.AddComponent(f.FieldType));
			if (f.FieldType == typeof(GameObject))
				child.active = false;
		}
		return c;
	}

	void Common()
	{
		user = Add<UserManager>("UserManager");
		Add<MusicManager>("MusicManager");
		Add<ParseConnection>("ParseConnection");
		mw = Wired<MessageWindow>("MessageWindow");
	}

	GamePropsPanel InGame(int stage)
	{
		Common();
		Add<GameEngine>("GameEngine");
		GamePropsPanel panel = Wired<GamePropsPanel>("GamePropsPanel");
		Add<GameBottomBannerView>("GameBottomBannerView").propsPanel = panel;
		Engine.Frame();
		// The stage is set only after the first frame, and the panel is refreshed by hand, so its
		// lock state follows the stage given here.
		user.Stage = stage;
		panel.UpdatePropsStatus();
		return panel;
	}

	static void Press(int i)
	{
		Add<PropsButtonScript>("prop" + i).propButtonIndex = i;
		GameObject.Find("prop" + i).SendMessage("OnClick");
	}

	static string Label(GamePropsPanel panel, int i)
	{
		return ((UILabel)typeof(GamePropsPanel).GetField("prop" + i + "NumLabel").GetValue(panel)).text;
	}

	[Fact]
	public void InGameBoostersOpenByStageSpendToggleAndSlide()
	{
		GamePropsPanel panel = InGame(15);
		Press(4);
		Press(2);
		Press(1);
		// At stage 15, slot 4 stays locked (alpha 1) while slot 3 is open (alpha 0); after
		// collapsing, 95 frames must leave the panel at y -430.
		Assert.Equal(1f, panel.prop4LockSprite.alpha);
		Assert.Equal(0f, panel.prop3LockSprite.alpha);
		Assert.Equal(3, GameBottomBannerView.GetInstance().Boost4Num);
		Assert.Equal("2", Label(panel, 2));
		Assert.True(panel.Prop1Pressed);
		Add<GamePropsPanelCollapseButton>("collapse").gameObject.SendMessage("OnClick");
		Engine.Frames(95);
		Assert.Equal(-430f, panel.transform.localPosition.y);
	}

	[Fact]
	public void BulletsTurnTheirCubeAndTellTheEngine()
	{
		GameEngine engine = Add<GameEngine>("GameEngine");
		GameCube cube = Add<GameCube>("cube");
		cube.cox = 2;
		cube.coy = 5;
		PropBulletScript bullet = Add<PropBulletScript>("bullet");
		bullet.gameObject.AddComponent(typeof(UISprite));
		bullet.gameObject.AddComponent(typeof(RotateMyself));
		bullet.SetBulletType(6);
		bullet.SetTargetCube(cube);
		PumpkinBulletScript pumpkin = Add<PumpkinBulletScript>("pumpkin");
		pumpkin.gameObject.AddComponent(typeof(UISprite));
		pumpkin.SetTargetCube(Add<GameCube>("cube2"));
		Engine.Frame();
		// The bean count is set after the first frame. Thirty-one frames later, cube (2,5) must be
		// type 7 both in itself and in the engine, the count must be back to 0, and both bullets
		// must compare equal to null, since destroyed objects do.
		engine.FlyingBeansNum = 1;
		Engine.Frames(31);
		Assert.Equal(7, cube.cubeType);
		Assert.Equal(7, engine.CubeTypeAt(2, 5));
		Assert.Equal(0, engine.FlyingBeansNum);
		Assert.True(bullet == null && pumpkin == null);
	}

	[Theory]
	[InlineData(1, 3)]
	[InlineData(3, 5)]
	[InlineData(5, 1)]
	public void PressingOneToggleClearsTheOthers(int first, int second)
	{
		GamePropsPanel panel = InGame(61);
		Press(first);
		Press(second);
		// Only the second toggle is left pressed; across the three rows, each of 1, 3 and 5 is the
		// second press once.
		Assert.Equal(new[] { second == 1, second == 3, second == 5 }, new[] { panel.Prop1Pressed, panel.Prop3Pressed, panel.Prop5Pressed });
		Assert.Equal(3, panel.GetPropCount(second));
	}

	[Theory]
	[InlineData(1, 15)]
	[InlineData(2, 24)]
	[InlineData(3, 32)]
	[InlineData(4, 28)]
	[InlineData(5, 40)]
	public void AnEmptySlotBuysThreeIntoThatSlotKeptAfterARestart(int i, int price)
	{
		PlayerPrefs.SetInt("Prop" + i + "CountRecordName", 0);
		InGame(61);
		BoostPurchaseWindowOKButton ok = Add<BoostPurchaseWindowOKButton>("ok");
		Press(i);
		// With the slot empty, the press opens the purchase window. One diamond short, OK opens
		// the diamond shop and leaves the balance at price - 1 (31 of 32 for slot 3); adding the
		// last diamond lets the purchase through.
		Assert.True(mw.boostPurchaseWindow.active);
		user.AddDiamonds(price - 1);
		ok.gameObject.SendMessage("OnClick");
		Assert.True(mw.purchaseDiamondsWindow.active);
		Assert.Equal(price - 1, user.Diamonds);
		Press(i);
		user.AddDiamonds(1);
		ok.gameObject.SendMessage("OnClick");
		Assert.False(mw.boostPurchaseWindow.active);
		Assert.Equal(0, user.Diamonds);
		Engine.Clear();
		Assert.Equal("3", Label(InGame(61), i));
	}

	JMBoosterItemScript[] PreGame(int highestStage)
	{
		PlayerPrefs.SetInt("HighestStageRecord", highestStage);
		Common();
		GameObject gameView = Node("GameView");
		gameView.active = false;
		Add<GameBottomBannerView>("GameBottomBannerView").propsPanel = Wired<GamePropsPanel>("GamePropsPanel", gameView);
		GameObject camera = Node("Camera", Node("UI2DRoot"));
		camera.AddComponent(typeof(Camera));
		camera.AddComponent(typeof(UICamera));
		Wired<UIManager>("UIManager");
		Wired<MainView>("MainView");
		Wired<StageDescPanel>("StageDescPanel");
		Wired<StageTargetObj>("StageTargetObj");
		mw.buyBoosterWindowPrefab = Wired<JMBuyBoosterWindow>("buyBoosterWindow").gameObject;
		// The prefab stays inactive; the Instantiate stub activates its copy and names it
		// buyBoosterWindow(Clone), the name BuyWindow looks for.
		mw.buyBoosterWindowPrefab.active = false;
		JMBoosterPanel boosters = Add<JMBoosterPanel>("JMBoosterPanel");
		JMBoosterItemScript[] items = new JMBoosterItemScript[4];
		for (int i = 0; i < 4; i++)
		{
			items[i] = Add<JMBoosterItemScript>("booster" + (i + 1), boosters.gameObject);
			// bIndex is 1-based, so items[0] is booster 1; each item is set into JMBoosterPanel's
			// matching boosterNScript field by reflection.
			items[i].bIndex = i + 1;
			foreach (string child in new[] { "background", "numIcon", "duihao" })
				Add<UISprite>(child, items[i].gameObject);
			typeof(JMBoosterPanel).GetField("booster" + (i + 1) + "Script").SetValue(boosters, items[i]);
		}
		Engine.Frame();
		return items;
	}

	JMBuyBoosterWindow BuyWindow()
	{
		// Only direct children of the message window are searched, and FindChild skips destroyed
		// ones, so this is null both before a window opens and once it is gone.
		Transform t = mw.transform.FindChild("buyBoosterWindow(Clone)");
		return t == null ? null : (JMBuyBoosterWindow)t.GetComponent(typeof(JMBuyBoosterWindow));
	}

	[Fact]
	public void PreGameBoosterIsBoughtFromTheWindowItsSlotOpens()
	{
		PlayerPrefs.SetInt("Prop1CountRecordName", 0);
		JMBoosterItemScript[] items = PreGame(3);
		// With 3 as the highest stage, the unlock message for 4 shows, and the stage label reads
		// 4. Item 3 then opens no buy window, while item 2 opens one after a frame, and 500 coins
		// buy its +3 down to 0.
		Assert.True(GameBottomBannerView.GetInstance().DisplayBoostUnlockMessage(4));
		Assert.True(mw.boostUnlockWindow.active);
		Add<JMBoosterUnlockCloseButton>("unlockClose").gameObject.SendMessage("OnClick");
		Assert.False(mw.boostUnlockWindow.active);
		Assert.Equal("4", StageDescPanel.GetInstance().stageLabel.text);
		items[2].gameObject.SendMessage("OnClick");
		Assert.Null(BuyWindow());
		items[1].gameObject.SendMessage("OnClick");
		Engine.Frame();
		Assert.Equal("+3", BuyWindow()._amountLabel.text);
		user.AddCorns(500);
		BuyWindow().NotifyBuyButtonClicked();
		Assert.Equal(0, user.Corns);
		Assert.Equal(3, GameBottomBannerView.GetInstance().Boost1Num);
		Assert.Equal(1f, ((UISprite)items[1].transform.FindChild("duihao").GetComponent(typeof(UISprite))).alpha);
		Engine.Frame();
		Assert.Null(BuyWindow());
	}

	[Theory]
	[InlineData(1, 8, false)]
	[InlineData(2, 500, true)]
	[InlineData(3, 15, false)]
	public void TooLittleCurrencyOpensTheMatchingShopAndChargesNothing(int slot, int price, bool coins)
	{
		PlayerPrefs.SetInt("Prop1CountRecordName", 0);
		JMBoosterItemScript[] items = PreGame(15);
		MainView.GetInstance().ShowStageView();
		items[slot - 1].gameObject.SendMessage("OnClick");
		Engine.Frame();
		// Rows: slot 1 costs 8 diamonds, slot 2 costs 500 coins and slot 3 costs 15 diamonds. One
		// short of the price opens that currency's shop, charges nothing and leaves the slot off.
		Assert.Equal(price.ToString(), BuyWindow()._priceLabel.text);
		if (coins) user.AddCorns(price - 1); else user.AddDiamonds(price - 1);
		BuyWindow().NotifyBuyButtonClicked();
		Assert.True((coins ? mw.purchaseCoinsWindow : mw.purchaseDiamondsWindow).active);
		Assert.Equal(price - 1, coins ? user.Corns : user.Diamonds);
		Assert.False(JMBoosterPanel.GetInstance().IsBoostEnable(slot));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheMapSeesAndAddsToTheRecordedNetsBeforeTheGameViewStarts(bool addFirst)
	{
		PlayerPrefs.SetInt("Prop1CountRecordName", 5);
		PreGame(3);
		if (addFirst)
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 3);
		MainView.GetInstance().ShowStageView();
		Assert.True(JMBoosterPanel.GetInstance().IsBoostEnable(2));
		if (!addFirst)
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 3);
		// Either order ends with 8 recorded, the 5 set beforehand plus the 3 added, and with slot
		// 2 enabled on the map.
		Assert.Equal(8, PlayerPrefs.GetInt("Prop1CountRecordName", 0));
	}
}
