/*
 * Checks the coin and diamond shops and the paid packages through AppStore, where AnswerPaid
 * decides whether a purchase gets paid. The constructor resets AppStore and Parse, puts each
 * manager on its own node under UI with its public fields wired, and gives the bottom banner a
 * props panel. A purchase stays open until the next frame, so balances are read after a frame.
 */
using System.Reflection;
using Billing;
using UnityEngine;
using Xunit;

public class StoreTests : TestScene
{
	private readonly MessageWindow _msg;
	private readonly GameObject _ui;

	public StoreTests()
	{
		AppStore.Reset();
		Parse.ParseClient.Reset();
		_ui = Node("UI");
		foreach (System.Type t in new[] { typeof(MusicManager), typeof(UserManager), typeof(GameEngine), typeof(IAPConnection),
			typeof(ParseConnection), typeof(LifeManager), typeof(LimitTimeProductManager), typeof(GameBottomBannerView) })
			Wire(Node(t.Name, _ui).AddComponent(t));
		_msg = (MessageWindow)Wire(Node("MessageWindow", _ui).AddComponent(typeof(MessageWindow)));
		((GameBottomBannerView)_ui.transform.FindChild("GameBottomBannerView").gameObject.GetComponent(typeof(GameBottomBannerView))).propsPanel =
			(GamePropsPanel)Wire(Add<GamePropsPanel>("GamePropsPanel", _ui));
	}

	/// <summary>Gives every unset public GameObject or widget field an object of its own.</summary>
	private static Component Wire(Component c)
	{
		// GetFields() with no flags scans the runtime type's public fields. GameObject fields get
		// a child node, and component fields get a child carrying that component.
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.GetValue(c) == null && f.FieldType == typeof(GameObject))
				f.SetValue(c, Node(f.Name, c.gameObject));
			else if (f.GetValue(c) == null && typeof(Component).IsAssignableFrom(f.FieldType))
				f.SetValue(c, Node(f.Name, c.gameObject).AddComponent(f.FieldType));
		return c;
	}

	/// <summary>A tile of type T on a child of "purchaseItem" + n under window.</summary>
	private static GameObject Tile<T>(Component window, int n) where T : Component
	{
		return Add<T>("tile", Node("purchaseItem" + n, window.gameObject)).gameObject;
	}

	private static void Click(GameObject go)
	{
		go.SendMessage("OnClick");
	}

	[Fact]
	public void CoinShopTileTradesDiamondsForCoinsClosesTheShopAndWarns()
	{
		JMPurchaseCoinsWindow shop = Add<JMPurchaseCoinsWindow>("JMPurchaseCoinsWindow", _msg.purchaseCoinsWindow);
		GameObject tile = Tile<JMPurchaseCItemScript>(shop, 3);
		GameObject open = Add<JMPurchaseCoinsButton>("JMPurchaseCoinsButton").gameObject;
		Engine.Frame();
		// Starts with 120 diamonds; tile 3 costs 100 and gives 6900 coins, leaving 20 diamonds.
		UserManager.GetInstance().AddDiamonds(120);
		Click(open);

		Click(tile);

		Assert.Equal(20, UserManager.GetInstance().Diamonds);
		Assert.Equal(6900, UserManager.GetInstance().Corns);
		Assert.False(_msg.purchaseCoinsWindow.active);
		Assert.True(_msg.messageWindow.active);
	}

	[Theory]
	[InlineData(1, 499)]
	[InlineData(6, 9)]
	public void ShortBalanceChargesNothingAndOpensTheDiamondShop(int n, int diamonds)
	{
		JMPurchaseCoinsWindow shop = Add<JMPurchaseCoinsWindow>("JMPurchaseCoinsWindow", _msg.purchaseCoinsWindow);
		GameObject tile = Tile<JMPurchaseCItemScript>(shop, n);
		Engine.Frame();
		// Both tile 1 with 499 diamonds and tile 6 with 9 diamonds are short.
		UserManager.GetInstance().AddDiamonds(diamonds);
		// The diamond shop is closed first, so if it is open afterwards, the click opened it.
		_msg.PurchaseDiamondsClose();

		Click(tile);

		Assert.Equal(diamonds, UserManager.GetInstance().Diamonds);
		Assert.Equal(0, UserManager.GetInstance().Corns);
		Assert.False(_msg.purchaseCoinsWindow.active);
		Assert.True(_msg.purchaseDiamondsWindow.active);
	}

	[Fact]
	public void DiamondPackUnpaidGrantsNothingAndAPaidOneRaisesTheCounters()
	{
		JMPurchaseWindow shop = Add<JMPurchaseWindow>("JMPurchaseWindow", _msg.purchaseDiamondsWindow);
		GameObject tile = Tile<JMPurchaseCoinsItemScript>(shop, 2);
		GameObject oneYuan = Add<JMPurchase1YuanButton>("JMPurchase1YuanButton").gameObject;
		JMColumButton column = (JMColumButton)Wire(Add<JMColumButton>("JMColumButton"));
		Engine.Frame();
		Assert.True(column.button1Obj.active);
		Assert.True(column.button3Obj.active);

		// When unpaid, the purchase stays open until the next frame, then ends with a message and
		// nothing granted.
		Click(tile);
		Assert.True(IAPConnection.GetInstance().Purchasing);
		Engine.Frame();
		Assert.False(IAPConnection.GetInstance().Purchasing);
		Assert.True(_msg.messageWindow.active);
		Assert.Equal(0, UserManager.GetInstance().Diamonds);
		Assert.Equal(0, GameEngine.GetInstance().PurchaseTotalTimes);

		AppStore.AnswerPaid = true;
		Click(tile);
		Engine.Frame();
		Click(oneYuan);
		Engine.Frame();

		// Diamond pack 2 and the one-yuan pack together give 310 diamonds; the limit-offer case
		// shows that the one-yuan pack alone gives 10.
		Assert.Equal(310, UserManager.GetInstance().Diamonds);
		Assert.Equal(1, GameEngine.GetInstance().Purchase1Yuan);
		Assert.Equal(2, GameEngine.GetInstance().PurchaseTotalTimes);
		Engine.Frame();
		// After a frame the column changes: button 1 hides, button 4 shows and button 3 hides.
		Assert.False(column.button1Obj.active);
		Assert.True(column.button4Obj.active);
		Assert.False(column.button3Obj.active);
	}

	[Fact]
	public void LimitPackageIsRefusedWhileAPurchaseIsOpenThenGrantsTheOfferAndEndsIt()
	{
		GameObject oneYuan = Add<JMPurchase1YuanButton>("JMPurchase1YuanButton").gameObject;
		GameObject limit = Add<JMPurchaseLimitOfferButton>("JMPurchaseLimitOfferButton").gameObject;
		Engine.Frame();
		LimitTimeProductManager.GetInstance().EnalbeOfferWithIndex(3);
		AppStore.AnswerPaid = true;

		// The limit offer, clicked while the one-yuan purchase is still open, is refused with a
		// busy message; the next frame completes only the one-yuan pack.
		Click(oneYuan);
		Click(limit);
		Assert.Equal("正在处理上一次购买请求，请稍候。", _msg.messageLabel.text);
		Engine.Frame();
		Assert.Equal(10, UserManager.GetInstance().Diamonds);
		Assert.True(LimitTimeProductManager.GetInstance().IsOfferEnable());

		// Now the offer goes through over two frames: 21 more diamonds, 500 coins, boosters, lives
		// up to 8, and then the offer ends.
		Click(limit);
		Engine.Frame();
		Engine.Frame();

		Assert.Equal(31, UserManager.GetInstance().Diamonds);
		Assert.Equal(500, UserManager.GetInstance().Corns);
		Assert.Equal(7, GameBottomBannerView.GetInstance().Boost1Num);
		Assert.Equal(4, GameBottomBannerView.GetInstance().Boost4Num);
		Assert.Equal(8, LifeManager.GetInstance().Lives);
		Assert.Equal(2, GameEngine.GetInstance().PurchaseTotalTimes);
		Assert.False(LimitTimeProductManager.GetInstance().IsOfferEnable());
	}
}
