using UnityEngine;

/// <summary>
/// The connection to the app store's billing.
/// </summary>
public class IAPConnection : MonoBehaviour {

	private static IAPConnection _instance;

	private bool _purchasing = false;

	void Start () {
		_instance = this;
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
	}

	public void BuyLimitPackage()
	{
	}

	public void BuyDiamondPack(int i)
	{
	}
}
