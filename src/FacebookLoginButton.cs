/*
 * Tints the background sprite grey while the button is held and restores it on release; a click
 * plays the button sound and tells the leaderboard panel that login was requested.
 */
using UnityEngine;

public class FacebookLoginButton : MonoBehaviour {
	
	private UISprite _bgSprite;
	private UISprite _iconSprite;
	private UISprite _fruitSprite;
	
	// Use this for initialization
	void Start () {
		_bgSprite = transform.FindChild("Sprite (facebookLoginButton)").GetComponent(typeof(UISprite)) as UISprite;
		_iconSprite = transform.FindChild("Sprite (facebookIcon)").GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnPress(bool p){
        if (p)
        {
			// A white color leaves the sprite untinted, so release restores its normal look.
			_bgSprite.color = new Color(0.4f,0.4f,0.4f,1.0f);
        }
        else
        {
			_bgSprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
        }
	}
	
	private void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
		
		FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
    }
}
