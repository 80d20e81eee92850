using UnityEngine;

/// <summary>
/// Road blocks on the map; an opened block stays open across starts.
/// </summary>
public class RoadBlockManager : MonoBehaviour {

	private static RoadBlockManager _instance;

	void Start () {
		_instance = this;
	}

	public static RoadBlockManager GetInstance()
	{
		return _instance;
	}

	public void NotifyBlockItemUnlockButtonClicked(int i)
	{
	}
}
