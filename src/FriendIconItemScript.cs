/*
 * Shows a friend's profile picture on a child texture. Start uses the cached image for FacebookId
 * when UserProfileImageManager has one, and otherwise the player's default material.
 * UpdateFriendProfile swaps the picture in once it becomes available. FacebookId must be set
 * before Start runs.
 */
using UnityEngine;

public class FriendIconItemScript : MonoBehaviour {
		
	private UITexture _friendIconTexture;
	
	private string _fId=string.Empty;
	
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
		_friendIconTexture = transform.FindChild("Texture").GetComponent(typeof(UITexture)) as UITexture;
		
		if(UserProfileImageManager.GetInstance().IsHaveProfile(_fId))
		{
			// A new material per icon, so each friend shows its own texture.
			Material m=new Material(Shader.Find("Unlit/Transparent Colored"));
			m.mainTexture=UserProfileImageManager.GetInstance().GetProfile(_fId);
			_friendIconTexture.material=m;
		}else{
			_friendIconTexture.material=FacebookPlayer.GetInstance()._playerMDefault;
		}
				
	}
	
	// Update is called once per frame
	void Update () {
	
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
	
	
	
	private void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
    }
}
