using UnityEngine;

/// <summary>
/// The UI root; puts the game board object back where the scene placed it.
/// </summary>
public class MyUIRoot : MonoBehaviour {

	public GameObject gameEngineObj;

	private Vector3 _gameEngineOrigPos;
	private static MyUIRoot _instance;

	void Start () {
		_instance = this;
		_gameEngineOrigPos = gameEngineObj.transform.localPosition;
	}

	public static MyUIRoot GetInstance()
	{
		return _instance;
	}

	public void ResetGameEnginePos()
	{
		gameEngineObj.transform.localPosition = _gameEngineOrigPos;
	}
}
