/*
 * A leaderboard row for one friend that flies up into place when created and shows the friend's
 * picture. Start records the layout position as the target and drops the row FLY_Y_OFFSET below
 * it, and Update raises it back frame by frame. When noScore is set, the row acts as an invite
 * button: pressing tints the invite sprite and clicking asks the leaderboard panel to invite
 * friends.
 */
using UnityEngine;

public class FriendScoreItemScript : MonoBehaviour {
	
	private string _fId=string.Empty;
	
	public bool noScore=false;
	
	private const int FLY_Y_OFFSET=240;
	
	private Vector3 targetPos;
	
	private const float MOVE_FRAMES=12;
	
	
	private const float speedFactor=0.05f;
	private const float speed=20;
	
	private UISprite _inviteButton;
	
	private UITexture _friendIconTexture;
	
	private bool _moving;
	
	private int moveIndex;
	
	public string FacebookId{
		set{
			_fId=value;
		}
		get{
			return _fId;
		}
	}
	// Use this for initialization
	void Start () {
		targetPos=transform.localPosition;
		transform.localPosition=new Vector3(targetPos.x,targetPos.y-FLY_Y_OFFSET,targetPos.z);
		
		_moving=true;
		moveIndex=0;
		
		// The invite button is optional; _inviteButton stays null when the child is missing.
		Transform child=transform.FindChild("inviteButton");
		if(child!=null)
		{
			_inviteButton = transform.FindChild("inviteButton").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		// The picture is looked up by FacebookId, so it must be set before Start. A friend with no
		// cached image gets the player's default material until UpdateFriendProfile.
		_friendIconTexture = transform.FindChild("iconObj").FindChild("friendIcon").GetComponent(typeof(UITexture)) as UITexture;
		
		if(UserProfileImageManager.GetInstance().IsHaveProfile(_fId))
		{
			Material m=new Material(Shader.Find("Unlit/Transparent Colored"));
			m.mainTexture=UserProfileImageManager.GetInstance().GetProfile(_fId);
			_friendIconTexture.material=m;
		}else{
			_friendIconTexture.material=FacebookPlayer.GetInstance()._playerMDefault;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(_moving)
		{
			moveIndex++;
			// 12 steps of 20 units rise the 240 offset; the frame after, it is set to targetPos.
			if(moveIndex>MOVE_FRAMES)
			{
				_moving=false;
				transform.localPosition=targetPos;
			}else{
				transform.localPosition=new Vector3(transform.localPosition.x,
					transform.localPosition.y+speed,
					transform.localPosition.z);
			}
		}
	}
	
	
	public void UpdateFriendProfile()
	{
		if(UserProfileImageManager.GetInstance().IsHaveProfile(_fId))
		{
			Material m=new Material(Shader.Find("Unlit/Transparent Colored"));
			m.mainTexture=UserProfileImageManager.GetInstance().GetProfile(_fId);
			_friendIconTexture.material=m;
		}
	}
	
	private void OnPress(bool p){
		// Rows with a score ignore presses and clicks; only no-score rows act as invite buttons.
		if(!noScore)
		{
			return;
		}
			if (p)
			{
				_inviteButton.color = new Color(0.4f,0.4f,0.4f,1.0f);
			}
			else
			{
				_inviteButton.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
		
			_inviteButton.MarkAsChanged();
	}
	
	private void OnClick()
    {
		if(!noScore)
		{
			return;
		}
		MusicManager.GetInstance().PlayButtonClickSound();
		
		FacebookLeaderboardPannel.GetInstance().InviteFriendsNonPlay();
    }
}
