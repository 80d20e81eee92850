using UnityEngine;

/// <summary>
/// The main (map) view: its stage-pass result panel and its stage panel.
/// </summary>
public class MainView : MonoBehaviour {

	public GameObject stagePassPanelObj;
	public GameObject stagePanelObj;

	private Vector3 _origPos;
	private static MainView _instance;

	void Start () {
		_instance = this;
		_origPos = transform.localPosition;
	}

	public static MainView GetInstance()
	{
		return _instance;
	}

	public bool IsStagePassViewShow()
	{
		return stagePassPanelObj.activeInHierarchy;
	}

	public void ResetPos()
	{
		transform.localPosition = _origPos;
	}

	/// <summary>
	/// Shows the stage panel for the next stage to play.
	/// </summary>
	public void ShowStageView()
	{
		Debug.Log("MainView  ShowStageView  enter");
		UserManager.GetInstance().Stage = StageManager.HighestStage + 1;
		stagePanelObj.active = true;
		StageDescPanel.GetInstance().PanelPreload();
		StageTargetObj.GetInstance().UpdateTarget();
	}
}
