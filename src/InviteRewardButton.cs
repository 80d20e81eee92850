/*
 * A button that can be greyed out. SetEnable tints the sprite only when the state actually
 * changes, and while disabled, presses and clicks are ignored. An enabled click notifies the
 * leaderboard panel.
 */
using UnityEngine;

public class InviteRewardButton : MonoBehaviour {
	
	private UISprite _sprite;
	
	private bool _enabled=true;
	
	// Use this for initialization
	void Start () {
		_sprite=GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetEnable(bool f)
	{
		// Repeated calls with the same value leave the color alone.
		if(f && !_enabled)
		{
			_sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
		
		if(!f && _enabled)
		{
			_sprite.color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		
		_enabled=f;
	}
	
	private void OnPress(bool p){
		if(!_enabled)
		{
			return;
		}
		
		if (p)
		{
			_sprite.color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			_sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	
	private void OnClick()
    {
		if(!_enabled)
		{
			return;
		}
		
		FacebookLeaderboardPannel.GetInstance().NotifyInviteRewardButtonClick();
    }
}
