using UnityEngine;

/// <summary>
/// One cube of the board at cell (COX, COY); bullets change its type.
/// </summary>
public class GameCube : MonoBehaviour {

	public int cox;
	public int coy;
	public int cubeType;

	private int _outputNum;

	public int OutputNum
	{
		get { return _outputNum; }
		set { _outputNum = value; }
	}

	public int GetCOX()
	{
		return cox;
	}

	public int GetCOY()
	{
		return coy;
	}

	public void ChangeCubeType(int t)
	{
		cubeType = t;
	}
}
