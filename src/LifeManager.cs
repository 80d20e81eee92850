using UnityEngine;

/// <summary>
/// The player's lives and their cap, both kept in PlayerPrefs. The cap is 5 until it is expanded.
/// </summary>
public class LifeManager : MonoBehaviour {

	private const string LIVES_RECORD = "LivesRecord";
	private const string MAX_LIVES_RECORD = "MaxLivesRecord";

	private static LifeManager _instance;

	void Start () {
		_instance = this;
	}

	public static LifeManager GetInstance()
	{
		return _instance;
	}

	public int MaxLives
	{
		get { return PlayerPrefs.GetInt(MAX_LIVES_RECORD, 5); }
	}

	public int Lives
	{
		get { return PlayerPrefs.GetInt(LIVES_RECORD, MaxLives); }
	}

	public void AddLife(int n)
	{
		Debug.Log("LifeManager  AddLife  enter " + n);
		PlayerPrefs.SetInt(LIVES_RECORD, Lives + n);
		PlayerPrefs.Save();
	}

	public void AddLifeToFull()
	{
		if (Lives < MaxLives)
			AddLife(MaxLives - Lives);
	}

	public void ExpandMaxLivesTo(int n)
	{
		Debug.Log("LifeManager  ExpandMaxLivesTo  enter " + n);
		PlayerPrefs.SetInt(MAX_LIVES_RECORD, n);
		PlayerPrefs.Save();
	}
}
