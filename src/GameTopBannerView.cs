using UnityEngine;

/// <summary>
/// The top banner of the game view: the stars the game in play has earned so far.
/// </summary>
public class GameTopBannerView : MonoBehaviour {

	private static GameTopBannerView _instance;

	private int _stageStars;

	void Start () {
		_instance = this;
	}

	public static GameTopBannerView GetInstance()
	{
		return _instance;
	}

	public int StageStars
	{
		get { return _stageStars; }
		set { _stageStars = value; }
	}

	public int GetStageStars()
	{
		return _stageStars;
	}

	public void HideWindow()
	{
		gameObject.active = false;
	}
}
