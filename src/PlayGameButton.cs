using UnityEngine;

/// <summary>
/// The play button on the stage panel; its heart sprite flies off when a life is spent and is put
/// back afterwards.
/// </summary>
public class PlayGameButton : MonoBehaviour {

	public UISprite heartSprite;

	private Vector3 _heartOrigPos;
	private bool _lifeHeartFlying = false;
	private static PlayGameButton _instance;

	void Start () {
		_instance = this;
		_heartOrigPos = heartSprite.transform.localPosition;
	}

	public static PlayGameButton GetInstance()
	{
		return _instance;
	}

	public bool LifeHeartFlying
	{
		get { return _lifeHeartFlying; }
		set { _lifeHeartFlying = value; }
	}

	public void ResetHeartBullet()
	{
		heartSprite.transform.localPosition = _heartOrigPos;
		heartSprite.alpha = 1f;
	}
}
