/*
 * Flies a bean sprite to a target cube along a raised arc over thirty frames, turns the cube into
 * type 7 and notifies the game engine. Each exit path destroys the bullet and lowers
 * GameEngine.FlyingBeansNum by one, so that count tracks the beans in flight.
 */
using UnityEngine;

public class PumpkinBulletScript : MonoBehaviour {
	// Const
	public const int FLAY_FRAMES = 30;
	public const float FLY_DOWN_TWEEN_TIME = 0.4f;
	
	// Components
	private UISprite _sprite;
	private int _type;
	private GameCube targetScript;
	
	// For tweens
	private int _frameIndex;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect ();
		_frameIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		_frameIndex++;
				
		if (targetScript == null) {
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		if (_frameIndex >= FLAY_FRAMES) {
			if (targetScript != null) {
				targetScript.ChangeCubeType(7);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 7);		
			}
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
		} else {
			// Unlike the prop bullet, this moves on every frame. The extra lift of (30 - index) *
			// 0.9, 26.1 at index 1, shrinks to 0.9 at index 29.
			Vector3 positionDelta = (targetScript.transform.localPosition - transform.localPosition)/(FLAY_FRAMES - _frameIndex);
			transform.localPosition += positionDelta;
			transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex) * 0.9f, 0f);
		}
		
	}
	
	void FlyDownTweenCompleteHandle() {
	}
	
	public void SetBulletType(int t) {
		_type = t;
	}
	
	public void SetTargetCube(GameCube tCube) {
		targetScript = tCube;
	}

}
