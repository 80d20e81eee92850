/*
 * Holds the stage the player chose, kept in memory and starting at 1, and the diamond and coin
 * balances, kept in PlayerPrefs and 0 when never saved. Each Add reads the saved balance, writes
 * the sum and saves at once. Each Use adds the negative amount, so a balance can go below zero.
 */
using UnityEngine;

/// <summary>
/// The player's chosen stage and balances. Diamonds and coins persist; callers check a balance
/// before they spend it.
/// </summary>
public class UserManager : MonoBehaviour {

	private const string DIAMONDS_RECORD = "DiamondsRecord";
	private const string CORNS_RECORD = "CornsRecord";

	private static UserManager _instance;

	private int _stage = 1;

	void Start () {
		_instance = this;
	}

	public static UserManager GetInstance()
	{
		return _instance;
	}

	public int Stage
	{
		get { return _stage; }
		set { _stage = value; }
	}

	public int Diamonds
	{
		get { return PlayerPrefs.GetInt(DIAMONDS_RECORD, 0); }
	}

	public int Corns
	{
		get { return PlayerPrefs.GetInt(CORNS_RECORD, 0); }
	}

	public void AddDiamonds(int n)
	{
		Debug.Log("UserManager  AddDiamonds  enter " + n);
		PlayerPrefs.SetInt(DIAMONDS_RECORD, Diamonds + n);
		PlayerPrefs.Save();
	}

	public void UseDiamonds(int n)
	{
		AddDiamonds(-n);
	}

	public void AddCorns(int n)
	{
		Debug.Log("UserManager  AddCorns  enter " + n);
		PlayerPrefs.SetInt(CORNS_RECORD, Corns + n);
		PlayerPrefs.Save();
	}

	public void UseCorns(int n)
	{
		AddCorns(-n);
	}
}
