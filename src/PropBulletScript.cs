/*
 * Flies a sprite from its spawn point to a target cube over about thirty frames, then changes that
 * cube, either to a new type or by raising its output count. The spawner must call SetBulletType
 * and SetTargetCube before Start runs, since Start picks the sprite from the type and Update
 * steers toward the target. Once the target is gone, the bullet destroys itself.
 */
using UnityEngine;

public class PropBulletScript : MonoBehaviour {
	// Const
	public const int FLAY_FRAMES = 30;

	// Components
	private UISprite _sprite;
	private int _type;
	private GameCube targetScript;

	// For tweens
	private int _frameIndex;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
		switch (_type) {
		case 1: _sprite.spriteName = "propBullet1"; break;
		case 2: _sprite.spriteName = "propBullet2"; break;
		case 3: _sprite.spriteName = "propBullet3"; break;
		case 4: _sprite.spriteName = "propBullet4"; break;
		case 5: _sprite.spriteName = "propBullet5"; break;
		case 6: _sprite.spriteName = "Fruit7"; break;
		default: _sprite.spriteName = "cubeProps4"; break;
		}
		_sprite.MakePixelPerfect ();
		_frameIndex = 0;
		
		// Type 6 expects a RotateMyself component on the same object; its speed is set to zero so
		// the sprite does not spin.
		if (_type == 6) {
			RotateMyself rotateMyself = GetComponent(typeof(RotateMyself)) as RotateMyself;
			rotateMyself.speed = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		_frameIndex++;
		
		// Work happens only on odd frame indices (1, 3, ..., 29, 31), so movement runs fifteen
		// times and the arrival check first passes at index 31.
		if (_frameIndex % 2 == 0) return;
		
		if (targetScript == null) {
			Destroy(gameObject);
			return;
		}
		
		if (_frameIndex >= FLAY_FRAMES) {
			if (targetScript != null) {
				// Types 1 to 5 turn the cube into the same type, type 6 turns it into type 7, and
				// any other type only increments OutputNum.
				switch (_type) {
				case 1: {
					targetScript.ChangeCubeType(1);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 1);
					break;
				}
				case 2: {
					targetScript.ChangeCubeType(2);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 2);
					break;
				}
				case 3: {
					targetScript.ChangeCubeType(3);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 3);
					break;
				}
				case 4: {
					targetScript.ChangeCubeType(4);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 4);
					break;
				}
				case 5: {
					targetScript.ChangeCubeType(5);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 5);
					break;
				}
				case 6: {
					targetScript.ChangeCubeType(7);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 7);
					break;
				}
				default: {
					targetScript.OutputNum++;
					break;
				}
				}
			}
			Destroy(gameObject);
		} else {
			// Each step covers 1/(30 - index) of the remaining distance, so at index 29 the
			// divisor is 1 and the bullet lands on the target. The divisor never reaches zero,
			// because this branch needs an index below 30. Type 6 also rises (30 - index) * 2
			// units, 58 at index 1, and the following steps pull that lift back toward the target.
			transform.localPosition += (targetScript.transform.localPosition - transform.localPosition)/(FLAY_FRAMES - _frameIndex);
			if (_type == 6) {
				transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex)*2, 0);
			}
		}

	}

	public void SetBulletType(int t) {
		_type = t;
	}

	public void SetTargetCube(GameCube tCube) {
		targetScript = tCube;
	}
}
