using UnityEngine;

/// <summary>
/// The game view: the score of the game in play and the start of a stage.
/// </summary>
public class GameView : MonoBehaviour {

	public GameTopBannerView topBanner;
	public GamePropsPanel propsPanel;

	private static GameView _instance;

	private int _score;
	private int _stage;

	void Start () {
		_instance = this;
	}

	public static GameView GetInstance()
	{
		return _instance;
	}

	public int Score
	{
		get { return _score; }
		set { _score = value; }
	}

	public int Stage
	{
		get { return _stage; }
	}

	public void GameStartFromStage(int stage)
	{
		Debug.Log("GameView  GameStartFromStage  enter " + stage);
		_stage = stage;
		_score = 0;
		topBanner.gameObject.active = true;
		topBanner.StageStars = 0;
		propsPanel.ResetPropsButton();
		propsPanel.UpdatePropsStatus();
	}
}
