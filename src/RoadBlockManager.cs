using UnityEngine;

/// <summary>
/// Road blocks on the map; an opened block stays open across starts.
/// </summary>
public class RoadBlockManager : MonoBehaviour {

	private const string ROAD_BLOCK_RECORD = "RoadBlockRecord";

	private static RoadBlockManager _instance;

	void Start () {
		_instance = this;
		HideOpenedBlocks();
	}

	public static RoadBlockManager GetInstance()
	{
		return _instance;
	}

	public void NotifyBlockItemUnlockButtonClicked(int i)
	{
		Debug.Log("RoadBlockManager  NotifyBlockItemUnlockButtonClicked  enter " + i);
		PlayerPrefs.SetInt(ROAD_BLOCK_RECORD + i, 1);
		PlayerPrefs.Save();
		HideOpenedBlocks();
	}

	/// <summary>
	/// The road blocks are this object's children, each carrying a RoadBlockItemClick with its index.
	/// </summary>
	private void HideOpenedBlocks()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			RoadBlockItemClick block = transform.GetChild(i).GetComponent(typeof(RoadBlockItemClick)) as RoadBlockItemClick;
			if (block != null && PlayerPrefs.GetInt(ROAD_BLOCK_RECORD + block._blockIndex, 0) == 1)
				block.gameObject.active = false;
		}
	}
}
