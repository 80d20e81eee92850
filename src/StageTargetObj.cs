using UnityEngine;

/// <summary>
/// The target shown on the stage panel: the chosen stage's number.
/// </summary>
public class StageTargetObj : MonoBehaviour {

	public UILabel targetLabel;

	private static StageTargetObj _instance;

	void Start () {
		_instance = this;
	}

	public static StageTargetObj GetInstance()
	{
		return _instance;
	}

	public void UpdateTarget()
	{
		targetLabel.text = UserManager.GetInstance().Stage.ToString();
	}
}
