using UnityEngine;

/// <summary>
/// Grows a result star to TargetScale over a few frames, then tells the stage-pass panel that
/// this star is done and destroys itself.
/// </summary>
public class StarScaleInEffect : MonoBehaviour {

	private const int SCALE_FRAMES = 10;

	private Vector3 _targetScale = new Vector3(1f, 1f, 1f);
	private int _frameIndex = 0;

	public Vector3 TargetScale
	{
		get { return _targetScale; }
		set { _targetScale = value; }
	}

	void Update () {
		_frameIndex++;
		transform.localScale = _targetScale * ((float)_frameIndex / SCALE_FRAMES);
		if (_frameIndex == SCALE_FRAMES)
		{
			StagePassPanel.GetInstance().StageStarScaleFinish();
			Destroy(gameObject);
		}
	}
}
