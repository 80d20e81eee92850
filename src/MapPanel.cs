using UnityEngine;

/// <summary>
/// The stage map. Its stage markers are the StageVectorClickScript nodes named "stage" + n below
/// stagesRoot; GoStage scrolls the map so that a node sits at the centre.
/// </summary>
public class MapPanel : MonoBehaviour {

	/// <summary>
	/// Number of stages on the map; the last is the last limited-offer stage.
	/// </summary>
	public const int STAGE_NUM = 195;

	public GameObject stagesRoot;

	private static MapPanel _instance;

	void Start () {
		_instance = this;
	}

	public static MapPanel GetInstance()
	{
		return _instance;
	}

	public GameObject GetStageObject(int stage)
	{
		return FindNode(stagesRoot.transform, "stage" + stage);
	}

	/// <summary>
	/// The node's position relative to the map; stage 0 (nothing passed) is the first node's.
	/// </summary>
	public Vector3 GetStagePosition(int stage)
	{
		GameObject node = GetStageObject(stage < 1 ? 1 : stage);
		return node.transform.position - transform.position;
	}

	public void GoStage(int stage)
	{
		Debug.Log("MapPanel  GoStage  enter " + stage);
		if (stage > STAGE_NUM)
			stage = STAGE_NUM;
		Vector3 pos = GetStagePosition(stage);
		transform.localPosition = new Vector3(-pos.x, -pos.y, transform.localPosition.z);
	}

	public void UpdateStageStatus(int stage)
	{
		GameObject node = GetStageObject(stage);
		if (node != null)
			((StageVectorClickScript)node.GetComponent(typeof(StageVectorClickScript))).UpdateStatus();
	}

	public void UpdateAllStageStatus()
	{
		for (int i = 1; i <= STAGE_NUM; i++)
			UpdateStageStatus(i);
	}

	private static GameObject FindNode(Transform parent, string name)
	{
		Transform t = parent.FindChild(name);
		if (t != null)
			return t.gameObject;
		for (int i = 0; i < parent.childCount; i++)
		{
			GameObject found = FindNode(parent.GetChild(i), name);
			if (found != null)
				return found;
		}
		return null;
	}
}
