/*
 * Drives a prize wheel. A click starts a spin, which is either free or paid in diamonds. Update
 * turns the pointer clockwise at a speed that falls by a fixed rate until it stops. At the stop,
 * the pointer's final Z angle picks one of twelve sectors, each granting a prize and showing a
 * bonus window. While the pointer moves, the button and close-button sprites are greyed and
 * further clicks are ignored. UpdateStatus switches the label between a free look and the
 * SpinManager cost.
 */
using UnityEngine;

public class SpinButton : MonoBehaviour {
	
	public UISprite _priceIconSprite;
	public UISprite _pointerSprite;
	public UILabel _buttonLabel;
	public UISprite _freeSprite;
	
	/// <summary>
	/// Passed to the int overload of Random.Range, so the start speed is a whole number from 300 to
	/// 399 degrees per second.
	/// </summary>
	public const int MAX_SPEED = 400;
	public const int MIN_SPEED = 300;
	/// <summary>
	/// Slowdown in degrees per second squared. A start speed of 300 stops after about 10 seconds
	/// and about 1500 degrees of turning.
	/// </summary>
	public const float ACC = 30;
	
	
	
	
	
	private UISprite _buttonSprite;
	
	public UISprite _closeButtonSprite;
	
	private float speed;
	
	private bool _speeding = false;
	
	public bool Speeding{
		get{
			return _speeding;
		}
	}
		
	// Use this for initialization
	void Start () {
		_buttonSprite = this.GetComponent(typeof(UISprite))as UISprite;
		
		UpdateStatus();
	}
	
	public void UpdateStatus()
	{
		if (SpinManager.GetInstance().IsFreeSpinReady())
		{
			_priceIconSprite.alpha = 0.0f;
			_buttonLabel.text = "FREE";
			_buttonLabel.alpha = 0.0f;
			
			_freeSprite.alpha = 1.0f;
			
			_buttonLabel.transform.localPosition = new Vector3(0.0f, _buttonLabel.transform.localPosition.y, _buttonLabel.transform.localPosition.z);
		}
		else
		{
			_priceIconSprite.alpha = 1.0f;
			_buttonLabel.text = SpinManager.SPIN_COST.ToString();
			_buttonLabel.alpha = 1.0f;
			
			_freeSprite.alpha = 0.0f;
			
			_buttonLabel.transform.localPosition =new Vector3(-17.0f, _buttonLabel.transform.localPosition.y, _buttonLabel.transform.localPosition.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_speeding)
		{
			// A negative Z axis turns the pointer clockwise.
			_pointerSprite.transform.Rotate(new Vector3(0,0,-1.0f), speed *Time.deltaTime);
			
			speed -= ACC * Time.deltaTime;
			
			// The free/paid display is refreshed when the pointer stops, because a free spin
			// started by this click has already used up the free period.
			if (speed <= 0)
			{
				_speeding = false;
				
				UpdateStatus();
				CheckSpinResult();
				
				MusicManager.GetInstance().PlaySE(38, 100, 3);
			}
		}
		
		// Runs every frame, so the grey tint is removed on the same frame the spin stops.
		if (_speeding)
		{
			_buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);

			_closeButtonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
		}
		else
		{
			_buttonSprite.color = new Color(1, 1, 1, 1.0f);
			
			_closeButtonSprite.color = new Color(1, 1, 1, 1.0f);
		}
	}
	
	void OnClick()
	{
		
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// The click sound plays before this guard, so a click during a spin is still heard even
		// though it is ignored.
		if (_speeding == true)
		{
			return;
		}
		
		// A free spin calls UpdateSpinTime, which saves the current time and clears the free flag
		// until SPIN_FREE_TIME has passed.
		if (SpinManager.GetInstance().IsFreeSpinReady())
		{
			StartSpin();
			
			SpinManager.GetInstance().UpdateSpinTime();
		}
		else
		{
			// When there are too many diamonds to fail this check, the spin starts and SPIN_COST
			// diamonds are taken. Otherwise the purchase dialog opens and no spin starts.
			if (UserManager.GetInstance().Diamonds < SpinManager.SPIN_COST)
			{
				MessageWindow.GetInstance().PurchaseDiamonds();
			}
			else
			{
				StartSpin();
				UserManager.GetInstance().UseDiamonds(SpinManager.SPIN_COST);
			}
		}
	}
	
	void StartSpin()
	{
		
		_speeding = true;
		
		// The pointer keeps its angle from the previous spin, so each result depends on that angle
		// plus this random speed.
		speed = Random.Range(MIN_SPEED, MAX_SPEED);
		
		MusicManager.GetInstance().PlaySE(37, 100, 3);
	}
	
	void CheckSpinResult()
	{
		Debug.Log("a=" + _pointerSprite.transform.localRotation.eulerAngles.z);
		
		int type = 1;
		
		// eulerAngles.z lies in [0, 360). The else-if chain splits that range into sectors, and
		// both the top band and the [0, 12) band map to prize 1.
		float zAngle = _pointerSprite.transform.localRotation.eulerAngles.z;
		
		if (zAngle >= 348 && zAngle < 360)
		{
			type = 1;
		}
		else if (zAngle >= 321.6f && zAngle < 348)
		{
			type = 2;
		}
		else if (zAngle >= 285 && zAngle <321.6f)
		{
			type = 3;
		}
		else if (zAngle >= 260 && zAngle <285)
		{
			type = 4;
		}
		else if (zAngle >= 223 && zAngle <260)
		{
			type = 5;
		}
		else if (zAngle >= 197 && zAngle <223)
		{
			type = 6;
		}
		else if (zAngle >= 163 && zAngle <197)
		{
			type = 7;
		}
		else if (zAngle >= 136 && zAngle <163)
		{
			type = 8;
		}
		else if (zAngle >= 100 && zAngle <136)
		{
			type = 9;
		}
		else if (zAngle >= 75 && zAngle <100)
		{
			type = 10;
		}
		else if (zAngle >= 38 && zAngle <75)
		{
			type = 11;
		}
		else if (zAngle >= 12 && zAngle <38)
		{
			type = 12;
		}else if (zAngle >= 0 && zAngle <12)
		{
			// Second half of the sector that wraps across 0 degrees. For example, 5 degrees gives
			// type 1, just as 355 degrees does.
			type = 1;
		}
		
		// Example: an angle of 90 falls in [75, 100), giving type 10, which adds 8 diamonds and
		// shows bonus window type 2 with amount 8.
		switch (type)
		{
		case 1://3 diamond
			UserManager.GetInstance().AddDiamonds(3);
			MessageWindow.GetInstance().ShowBonusFlashWindow(2, 3, false);
			break;
			
		case 2:
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 1);
			MessageWindow.GetInstance().ShowBonusFlashWindow(3, 1, false);
			break;
			
		case 3://3 life
			LifeManager.GetInstance().AddLife(3);
			MessageWindow.GetInstance().ShowBonusFlashWindow(7, 3, false);
			break;
			
		case 4:
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(4, 3);
			MessageWindow.GetInstance().ShowBonusFlashWindow(6, 3, false);
			break;
			
		case 5://6 life
			LifeManager.GetInstance().AddLife(6);
			MessageWindow.GetInstance().ShowBonusFlashWindow(7, 6, false);
			break;
			
		case 6://300 coins 
			UserManager.GetInstance().AddCorns(300);
			MessageWindow.GetInstance().ShowBonusFlashWindow(1, 300, false);
			break;
			
		case 7://5 life
			LifeManager.GetInstance().AddLife(5);
			MessageWindow.GetInstance().ShowBonusFlashWindow(7, 5, false);
			break;
			
		case 8:
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(2, 1);
			MessageWindow.GetInstance().ShowBonusFlashWindow(4, 1, false);
			break;
			
		case 9://1 life
			LifeManager.GetInstance().AddLife(1);
			MessageWindow.GetInstance().ShowBonusFlashWindow(7, 1, false);
			break;
			
		case 10://8 diamond
			UserManager.GetInstance().AddDiamonds(8);
			MessageWindow.GetInstance().ShowBonusFlashWindow(2, 8, false);
			break;
			
		case 11://200 coins
			UserManager.GetInstance().AddCorns(200);
			MessageWindow.GetInstance().ShowBonusFlashWindow(1, 200, false);
			break;
			
		case 12:
			GameBottomBannerView.GetInstance().AddBoostByNumberEx(3, 1);
			MessageWindow.GetInstance().ShowBonusFlashWindow(5, 1, false);
			break;
		}
	}
}
