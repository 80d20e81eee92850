/*
 * Starts store purchases and pays out what they bought. Each Buy method hands a product id to
 * Purchase, which sets Purchasing and passes OnPurchaseResult to AppStore.Purchase, and Update
 * calls AppStore.Update every frame. OnPurchaseResult clears Purchasing. For a paid result it
 * picks the reward by product id: the 1-yuan package, the limited offer, or else a diamond pack
 * whose number follows the DiamondPack prefix. Each paid result then counts a purchase, shows a
 * message and uploads the record.
 */
using Billing;
using UnityEngine;

/// <summary>
/// The connection to the app store's billing.
/// </summary>
public class IAPConnection : MonoBehaviour {

	private const string ONE_YUAN_PACKAGE_PRODUCT = "OneYuanPackage";
	private const string LIMIT_PACKAGE_PRODUCT = "LimitPackage";
	private const string DIAMOND_PACK_PRODUCT = "DiamondPack";

	/// <summary>
	/// The diamonds the 1-yuan package gives.
	/// </summary>
	private const int ONE_YUAN_PACKAGE_DIAMONDS = 10;

	/// <summary>
	/// The diamonds of the packs: pack i gives entry i - 1, the diamond amounts the coin shop's tiles
	/// take.
	/// </summary>
	private static readonly int[] DIAMOND_PACK_DIAMONDS = { 500, 300, 100, 50, 25, 10 };

	private static IAPConnection _instance;

	private bool _purchasing = false;

	void Start () {
		_instance = this;
	}

	void Update () {
		AppStore.Update();
	}

	public static IAPConnection GetInstance()
	{
		return _instance;
	}

	public bool Purchasing
	{
		get { return _purchasing; }
	}

	public void Buy1YuanPackage()
	{
		Debug.Log("IAPConnection  Buy1YuanPackage  enter");
		Purchase(ONE_YUAN_PACKAGE_PRODUCT);
	}

	public void BuyLimitPackage()
	{
		Debug.Log("IAPConnection  BuyLimitPackage  enter");
		Purchase(LIMIT_PACKAGE_PRODUCT);
	}

	public void BuyDiamondPack(int i)
	{
		Debug.Log("IAPConnection  BuyDiamondPack  enter " + i);
		// The pack number is appended to the prefix, so pack 3 becomes DiamondPack3;
		// OnPurchaseResult reads the number back from there.
		Purchase(DIAMOND_PACK_PRODUCT + i);
	}

	private void Purchase(string productId)
	{
		_purchasing = true;
		AppStore.Purchase(productId, OnPurchaseResult);
	}

	private void OnPurchaseResult(string productId, bool paid)
	{
		// Cleared before the paid check, so an unpaid result also ends the purchase.
		_purchasing = false;
		if (!paid)
		{
			MessageWindow.GetInstance().ShowWarning("购买未完成，未扣费。");
			return;
		}
		if (productId == ONE_YUAN_PACKAGE_PRODUCT)
		{
			UserManager.GetInstance().AddDiamonds(ONE_YUAN_PACKAGE_DIAMONDS);
			GameEngine.GetInstance().Purchase1Yuan += 1;
		}
		else if (productId == LIMIT_PACKAGE_PRODUCT)
		{
			// The offer's seven numbers: diamonds, coins, boosters 1 to 4, lives.
			int[] n = new int[7];
			LimitTimeProductManager.GetInstance().GetOfferNums(out n[0], out n[1], out n[2], out n[3], out n[4], out n[5], out n[6]);
			UserManager.GetInstance().AddDiamonds(n[0]);
			UserManager.GetInstance().AddCorns(n[1]);
			// Booster i takes n[i + 1], so booster 1 gets n[2] and booster 4 gets n[5].
			for (int i = 1; i <= 4; i++)
				GameBottomBannerView.GetInstance().AddBoostByNumberEx(i, n[i + 1]);
			LifeManager.GetInstance().AddLife(n[6]);
			LimitTimeProductManager.GetInstance().DisalbeCurrentOffer();
		}
		else
		{
			// For DiamondPack3 the text after the 11-character prefix is 3, which picks entry 2,
			// or 100 diamonds; only numbers 1 to 6 have an entry.
			UserManager.GetInstance().AddDiamonds(DIAMOND_PACK_DIAMONDS[int.Parse(productId.Substring(DIAMOND_PACK_PRODUCT.Length)) - 1]);
		}
		GameEngine.GetInstance().PurchaseTotalTimes += 1;
		MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
		ParseConnection.GetInstance().UploadRecordToServerById();
	}
}
