using UnityEngine;

/// <summary>
/// A reward coin on the stage-pass panel: waits its delay, flies to the coin counter, then pays
/// one coin to the player and to the panel's reward label and destroys itself.
/// </summary>
public class JMRewardCoinsBullet : MonoBehaviour {

	private const int FLY_FRAMES = 20;

	private int _delayFrames = 0;
	private int _frameIndex = 0;
	private GameObject _targetObj;

	public void SetDelayFrames(int n)
	{
		_delayFrames = n;
	}

	public void SetTargetObj(GameObject obj)
	{
		_targetObj = obj;
	}

	void Update () {
		if (_delayFrames > 0)
		{
			_delayFrames--;
			return;
		}
		_frameIndex++;
		transform.position += (_targetObj.transform.position - transform.position) / (FLY_FRAMES - _frameIndex + 1);
		if (_frameIndex < FLY_FRAMES)
			return;
		// The panel looks for children named "coinsRBullet"; this one leaves it before paying, as
		// the destroy only happens at the end of the frame.
		transform.parent = null;
		UserManager.GetInstance().AddCorns(1);
		StagePassPanel.GetInstance().AddRewardCoins(1);
		Destroy(gameObject);
	}
}
