/*
 * Tracks four boost toggles, all on at first, and adds up their prices into a total shown on a
 * label. Click handlers on the switches call NotifySwitchClick with an index from 1 to 4. That
 * call flips the matching flag, redraws the four switch sprites and the price label, and plays a
 * sound effect. Other code reads the flags and TotalPrice through the static instance.
 */
using UnityEngine;

public class BoostPanel : MonoBehaviour {
	
	public UISprite switch1;
	public UISprite switch2;
	public UISprite switch3;
	public UISprite switch4;
	
	public UILabel totalPriceLabel;
	
	/// <summary>
	/// Prices for boosts 1 to 4 in the same order as switch1 to switch4 and the four selection
	/// flags.
	/// </summary>
	private int price1 = 200;
	private int price2 = 200;
	private int price3 = 150;
	private int price4 = 150;
	
	private static BoostPanel _instnace;
	
	bool _scoreFactorSelected = true;
	bool _10SecondsSelected = true;
	bool _brushSelected = true;
	bool _bombSelected = true;
	
	// Use this for initialization
	void Start () {
		_instnace = this;
		
		UpdateSwitchStatus();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static BoostPanel GetInstance()
	{
		return _instnace;
	}
	
	/// <summary>
	/// Recomputed on every read from the current flags. With all four on it is 200+200+150+150 =
	/// 700; turning off boost 3 gives 550.
	/// </summary>
	public int TotalPrice
	{
		get {
			int totalP = 0;
			if (_scoreFactorSelected == true)
			{
				totalP += price1;
			}
			
			if (_10SecondsSelected == true)
			{
				totalP += price2;
			}
			
			if (_brushSelected == true)
			{
				totalP += price3;
			}
			
			if (_bombSelected == true)
			{
				totalP += price4;
			}
			
			return totalP;
		}
	}
	
	public bool ScoreFactorSelected{
		get{
			return _scoreFactorSelected;
		}
	}
	
	public bool MoreSecondsSelected{
		get{
			return _10SecondsSelected;
		}
	}
	
	public bool BrushSelected{
		get{
			return _brushSelected;
		}
	}
	
	public bool BombSelected{
		get
		{
			return _bombSelected;
		}
	}
	
	
	
	
	
	/// <summary>
	/// An index outside 1 to 4 changes no flag, but the sprites and label are still refreshed and
	/// the sound still plays.
	/// </summary>
	public void NotifySwitchClick(int index)
	{
		switch(index)
		{
		case 1:
			_scoreFactorSelected = ! _scoreFactorSelected;
			break;
			
		case 2:
			_10SecondsSelected = ! _10SecondsSelected;
			break;
			
		case 3:
			_brushSelected = ! _brushSelected;
			break;
			
		case 4:
			_bombSelected=! _bombSelected;
			break;
		}
		
		UpdateSwitchStatus();
		
		MusicManager.GetInstance().PlaySE(19, 2, 1);
	}
	
	
	private void UpdateSwitchStatus()
	{
		if (_scoreFactorSelected)
		{
			switch1.spriteName = "switchOn";
		}
		else
		{
			switch1.spriteName = "switchOff";
		}
		
		
		if (_10SecondsSelected)
		{
			switch2.spriteName = "switchOn";
		}
		else
		{
			switch2.spriteName = "switchOff";
		}
		
		
		if (_brushSelected)
		{
			switch3.spriteName = "switchOn";
		}
		else
		{
			switch3.spriteName = "switchOff";
		}
		
		
		if (_bombSelected)
		{
			switch4.spriteName = "switchOn";
		}
		else
		{
			switch4.spriteName = "switchOff";
		}
		
		// Flags each sprite so the UI rebuilds it after its spriteName changed.
		switch1.MarkAsChanged();
		switch2.MarkAsChanged();
		switch3.MarkAsChanged();
		switch4.MarkAsChanged();
		
		totalPriceLabel.text = TotalPrice.ToString();
	}
}
