using UnityEngine;

/// <summary>
/// Per-stage records (score, stars, lock) kept in PlayerPrefs, and the stage being prepared.
/// Stage 1 is open from the start; every other stage stays locked until SetStageLocked opens it.
/// </summary>
public class StageManager : MonoBehaviour {

	private const string HIGHEST_STAGE_RECORD = "HighestStageRecord";
	private const string STAGE_SCORE_RECORD = "StageScoreRecord";
	private const string STAGE_STARS_RECORD = "StageStarsRecord";
	private const string STAGE_LOCKED_RECORD = "StageLockedRecord";

	private static StageManager _instance;

	private int _currentStage = 1;
	private int _stageMode = (int)GameMode.One;

	void Start () {
		_instance = this;
	}

	public static StageManager GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// The highest stage passed; 0 when none is.
	/// </summary>
	public static int HighestStage
	{
		get { return PlayerPrefs.GetInt(HIGHEST_STAGE_RECORD, 0); }
	}

	public static int StageScore(int stage)
	{
		return PlayerPrefs.GetInt(STAGE_SCORE_RECORD + stage, 0);
	}

	/// <summary>
	/// Saving a stage's score marks it passed, so HighestStage follows; a lower score than the
	/// stage's best is not kept.
	/// </summary>
	public static void SetStageScore(int stage, int score)
	{
		if (score > StageScore(stage))
			PlayerPrefs.SetInt(STAGE_SCORE_RECORD + stage, score);
		if (stage > HighestStage)
			PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD, stage);
		PlayerPrefs.Save();
	}

	public static int StageStars(int stage)
	{
		return PlayerPrefs.GetInt(STAGE_STARS_RECORD + stage, 0);
	}

	/// <summary>
	/// Keeps the stage's best rating, so stars earned once are not paid again.
	/// </summary>
	public static void SetStageStars(int stage, int stars)
	{
		if (stars > StageStars(stage))
			PlayerPrefs.SetInt(STAGE_STARS_RECORD + stage, stars);
		PlayerPrefs.Save();
	}

	public static bool StageLocked(int stage)
	{
		return PlayerPrefs.GetInt(STAGE_LOCKED_RECORD + stage, stage == 1 ? 0 : 1) == 1;
	}

	public static void SetStageLocked(int stage, bool locked)
	{
		PlayerPrefs.SetInt(STAGE_LOCKED_RECORD + stage, locked ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The mode of the stage being prepared, compared with (int)GameMode.One.
	/// </summary>
	public int StageMode
	{
		get { return _stageMode; }
	}

	public int CurrentStage
	{
		get { return _currentStage; }
	}

	public void GotoStage(int stage)
	{
		Debug.Log("StageManager  GotoStage  enter " + stage);
		_currentStage = stage;
	}

	/// <summary>
	/// Prepares the stage's data; the even stages play the second mode.
	/// </summary>
	public void ReInitStageData(int stage)
	{
		Debug.Log("StageManager  ReInitStageData  enter " + stage);
		_currentStage = stage;
		_stageMode = stage % 2 == 0 ? (int)GameMode.Two : (int)GameMode.One;
	}
}
