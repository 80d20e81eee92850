/*
 * Drives one stage button on the stage map. Start takes the stage number from the object's name,
 * finds its child sprites and paints the button locked, or unlocked with 1 to 3 lit stars, from
 * StageManager. UpdateStatus repaints it later. A click on an unlocked stage selects that stage,
 * prepares the stage data and description, and starts the switch to the game view. Press state is
 * also forwarded to StageTopGridScript so page snapping pauses while a button is held.
 */
using UnityEngine;

public class StageVectorClickScript : MonoBehaviour {

	private int _stage = 1;
	
	private UISprite _sprite;
	
	private UILabel _label;
	
	bool _locked = true;
	
	int _stars = 0;
	
	private UISprite _star1;
	private UISprite _star2;
	private UISprite _star3;
	
	// Use this for initialization
	void Start () {
		// The stage number is everything after the first five characters of the name, so a name
		// like "stage12" gives 12. Names with no digits there make int.Parse throw.
		_stage = int.Parse(gameObject.name.Substring(5));
		
		
		// The children stageLabel, stageBg, star1, star2 and star3 must exist, or GetComponent is
		// called on null.
		_label = (UILabel)transform.FindChild("stageLabel").GetComponent(typeof(UILabel));
		_sprite = (UISprite)transform.FindChild("stageBg").GetComponent(typeof(UISprite));
		_star1 = (UISprite)transform.FindChild("star1").GetComponent(typeof(UISprite));
		_star2 = (UISprite)transform.FindChild("star2").GetComponent(typeof(UISprite));
		_star3 = (UISprite)transform.FindChild("star3").GetComponent(typeof(UISprite));
		
		_label.text = _stage.ToString();
		
		_locked = StageManager.StageLocked(_stage);
		if(_locked)
		{
			_sprite.spriteName = "StageVectorStageOff";
			_label.alpha = 0f;
		}
		else
		{
			_stars = StageManager.StageStars(_stage);
			
			_sprite.spriteName = "StageVectorStageOn";
			// Any count other than 1, 2 or 3, including 0, matches no case and leaves the star
			// sprites unchanged.
			switch(_stars)
			{
			case 1:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOff";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 2:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 3:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOn";
				break;
			}
		}
		
		// MarkAsChanged flags each NGUI widget so the new sprite names are redrawn.
		_sprite.MarkAsChanged();
		_star1.MarkAsChanged();
		_star2.MarkAsChanged();
		_star3.MarkAsChanged();
	}
	
	public void UpdateStatus()
	{
        // Both values are re-read so a stage unlocked by a just-cleared stage repaints without a
        // reload.
        _locked = StageManager.StageLocked(_stage);
        _stars = StageManager.StageStars(_stage);

		if(_locked)
		{
			_sprite.spriteName = "StageVectorStageOff";
			_label.alpha = 0f;
		}
		else
		{
			_sprite.spriteName = "StageVectorStageOn";
			// This undoes the zero alpha set while the stage was locked.
			_label.alpha = 1f;
			switch(_stars)
			{
			case 1:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOff";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 2:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOff";
				break;
			case 3:
				_star1.spriteName = "StageVectorStageStarOn";
				_star2.spriteName = "StageVectorStageStarOn";
				_star3.spriteName = "StageVectorStageStarOn";
				break;
			}
		}
		
		_sprite.MarkAsChanged();
		_star1.MarkAsChanged();
		_star2.MarkAsChanged();
		_star3.MarkAsChanged();
	}
	
	void OnClick()
	{
		if(_locked)
			return;
		
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// Order matters: the user's stage is set first because ReInitStageData reads it back, and
		// the panels are prepared before ShowView starts the fade.
		UserManager.GetInstance().Stage = _stage;
				
		StageManager.GetInstance().GotoStage(_stage);
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);

        StageDescPanel.GetInstance().PanelPreload();
        StageTargetObj.GetInstance().UpdateTarget();

        UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);
	}
	
	void OnPress(bool pressed)
	{
		// This is forwarded before the lock check, so even a locked button pauses the grid's
		// snapping.
		StageTopGridScript.GetInstance().NotifyStageVectorPressed(pressed);
		
		if(_locked)
			return;
		
		if(pressed)
			_sprite.color = new Color(0.4f, 0.4f, 0.4f, 1f);
		else
			_sprite.color = new Color(1, 1, 1, 1f);
	}
}
