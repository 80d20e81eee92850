/*
 * Every frame, shows an invite image when the Facebook SDK reports a login and a reward image
 * otherwise. Clicks go to the leaderboard panel's login or invite handler to match.
 */
using UnityEngine;

public class JMFacebookInviteButton : MonoBehaviour
{
	private void Start()
	{
		this._sprite = (base.GetComponent(typeof(UISprite)) as UISprite);
	}

	private void Update()
	{
		if (FB.IsLoggedIn)
		{
			this._sprite.alpha = 1f;
			this._sprite.spriteName = "FacebookConnectInviteButton";
			return;
		}
		this._sprite.alpha = 1f;
		this._sprite.spriteName = "FacebookConnectRewardButton";
	}

	private void OnClick()
	{
		if (!FB.IsLoggedIn)
		{
			FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
			return;
		}
		MusicManager.GetInstance().PlayButtonClickSound();
		FacebookLeaderboardPannel.GetInstance().NotifyInviteRewardButtonClick();
	}

	private UISprite _sprite;
}
