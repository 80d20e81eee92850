using UnityEngine;

/// <summary>
/// Set _blockIndex in the inspector to identify which roadblock this item unlocks.
/// </summary>
public class RoadBlockItemClick : MonoBehaviour {
	public int _blockIndex = 1;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void OnClick() {
		RoadBlockManager.GetInstance ().NotifyBlockItemUnlockButtonClicked (_blockIndex);
	}
}
