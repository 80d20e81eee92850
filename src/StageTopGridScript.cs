/*
 * Eases a horizontally paged strip back to the nearest page boundary. While nothing is pressed,
 * Update moves x one tenth of the way to GetTargetPos each frame. StageVectorClickScript and
 * StageVectorDragScript report presses through NotifyStageVectorPressed, which pauses the
 * snapping.
 */
using UnityEngine;

public class StageTopGridScript : MonoBehaviour 
{
	private bool _pressed = false;
	private static StageTopGridScript _instance;
	private Vector3 _origPos;
	/// <summary>
	/// This gives a geometric ease. Example: 100 units off becomes 90 after one frame, then 81.
	/// </summary>
	private float _shiftAmtFactor = 0.1f;
	// Use this for initialization
	void Start () {
		_origPos = transform.localPosition;
		
		_instance = this;
	}

	public static StageTopGridScript GetInstance()
	{
		return _instance;
	}
	
	// Update is called once per frame
	void Update () {
		if(_pressed)
			return;
		
		float diffx = GetTargetPos() - transform.localPosition.x;
		transform.localPosition = new Vector3(transform.localPosition.x + diffx*_shiftAmtFactor, transform.localPosition.y, transform.localPosition.z);
	}
	
	public void NotifyStageVectorPressed(bool p)
	{
		_pressed = p;
	}
	
	public float GetTargetPos()
	{
		// Pages are 640 wide, with switch points halfway between them and measured from the start
		// position. Example: distx -700 is above -960, so the target is -640. Anything below -2240
		// clamps to -2560.
		float distx = transform.localPosition.x - _origPos.x;
		
		if(distx > -320f)
			return _origPos.x - 0f;
		else if(distx > -960f)
			return _origPos.x - 640f;
		else if(distx > -1600f)
			return _origPos.x - 1280f;
		else if(distx > -2240f)
			return _origPos.x - 1920f;
		else
			return _origPos.x - 2560f;
	}
}
