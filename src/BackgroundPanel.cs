using UnityEngine;

/// <summary>
/// Keeps one of the three backgrounds active: main, map or game.
/// </summary>
public class BackgroundPanel : MonoBehaviour {

	public GameObject mainBg;
	public GameObject mapBg;
	public GameObject gameBg;

	private static BackgroundPanel _instance;

	void Start () {
		_instance = this;
	}

	public static BackgroundPanel GetInstance()
	{
		return _instance;
	}

	private void ShowBg(GameObject bg)
	{
		mainBg.active = bg == mainBg;
		mapBg.active = bg == mapBg;
		gameBg.active = bg == gameBg;
	}

	public void ShowMainBg()
	{
		ShowBg(mainBg);
	}

	public void ShowMapBg()
	{
		ShowBg(mapBg);
	}

	public void ShowGameBg()
	{
		ShowBg(gameBg);
	}
}
