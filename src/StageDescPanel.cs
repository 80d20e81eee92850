using UnityEngine;

/// <summary>
/// The stage panel shown before a game: the chosen stage's number and the pre-game boosters.
/// </summary>
public class StageDescPanel : MonoBehaviour {

	public UILabel stageLabel;

	private static StageDescPanel _instance;

	void Start () {
		_instance = this;
	}

	public static StageDescPanel GetInstance()
	{
		return _instance;
	}

	public void PanelPreload()
	{
		Debug.Log("StageDescPanel  PanelPreload  enter");
		stageLabel.text = UserManager.GetInstance().Stage.ToString();
		JMBoosterPanel.GetInstance().ResetEnableFlags();
	}
}
