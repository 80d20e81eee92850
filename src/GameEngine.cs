/*
 * Keeps the board's shared state on its single instance. Two purchase counters live in PlayerPrefs
 * and are saved on every write. The count of beans in flight lives only in memory. A map holds,
 * for each cell, the cube type last reported for it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board's engine: the purchase counters (persisted), the beans in flight and the record of
/// cube types the bullets changed.
/// </summary>
public class GameEngine : MonoBehaviour {

	private const string PURCHASE_1YUAN_RECORD = "Purchase1YuanRecord";
	private const string PURCHASE_TOTAL_TIMES_RECORD = "PurchaseTotalTimesRecord";

	public GameObject starScaleInPrefab;

	private static GameEngine _instance;

	private int _flyingBeansNum;
	private Dictionary<int, int> _cubeTypes = new Dictionary<int, int>();

	void Start () {
		_instance = this;
	}

	public static GameEngine GetInstance()
	{
		return _instance;
	}

	public int Purchase1Yuan
	{
		get { return PlayerPrefs.GetInt(PURCHASE_1YUAN_RECORD, 0); }
		set { PlayerPrefs.SetInt(PURCHASE_1YUAN_RECORD, value); PlayerPrefs.Save(); }
	}

	public int PurchaseTotalTimes
	{
		get { return PlayerPrefs.GetInt(PURCHASE_TOTAL_TIMES_RECORD, 0); }
		set { PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD, value); PlayerPrefs.Save(); }
	}

	public int FlyingBeansNum
	{
		get { return _flyingBeansNum; }
		set { _flyingBeansNum = value; }
	}

	public void NotifyCubeTypeChanged(int x, int y, int type)
	{
		Debug.Log("GameEngine  NotifyCubeTypeChanged  " + x + "," + y + " -> " + type);
		// The cell is packed into one key as x*1000+y, so cell (3, 7) is stored under 3007.
		// CubeTypeAt reads the same key and answers 0 for a cell never reported.
		_cubeTypes[x * 1000 + y] = type;
	}

	public int CubeTypeAt(int x, int y)
	{
		int t;
		return _cubeTypes.TryGetValue(x * 1000 + y, out t) ? t : 0;
	}
}
