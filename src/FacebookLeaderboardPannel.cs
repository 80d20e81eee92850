/*
 * Runs the leaderboard's network flow. Login asks the SDK for the player's profile and friends,
 * pays a one-time diamond reward and shows the first pending app request. The friends' answer
 * fills the id and name tables and then triggers a rebuild, which draws score rows and map icons
 * from the ParseConnection scores and adds invite rows after them. Profile pictures are requested
 * for each row, and NotifyFriendsProfileLoaded pushes them into the rows, the icons and the
 * player's own picture.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// The Facebook leaderboard: login, friends' score rows, invites and app requests.
/// </summary>
public class FacebookLeaderboardPannel : MonoBehaviour {

	/// <summary>
	/// Paid once per player; the flag kept in UserRewardManager stops any second payment.
	/// </summary>
	private const int FACEBOOK_LOGIN_REWARD_DIAMONDS = 30;
	/// <summary>
	/// Vertical distance between rows, in local units.
	/// </summary>
	private const int ITEM_HEIGHT = 110;
	/// <summary>
	/// The text sent with every app request, whether invite-all or invite-non-players.
	/// </summary>
	private const string INVITE_MESSAGE = "快来和我一起玩吧！";

	/// <summary>
	/// Rows of friends with scores (noScore off, children nameLabel and stageLabel) and invite rows
	/// (noScore on, children nameLabel and inviteButton); both carry iconObj/friendIcon.
	/// </summary>
	public GameObject scoreItemPrefab;
	public GameObject inviteItemPrefab;
	public GameObject itemsRoot;
	/// <summary>
	/// A friend's picture on the map at the friend's highest stage (child Texture).
	/// </summary>
	public GameObject friendIconPrefab;

	private static FacebookLeaderboardPannel _instance;

	/// <summary>
	/// Filled only by FriendsCallback and cleared at the start of each fill.
	/// </summary>
	private List<string> _friendsIds = new List<string>();
	/// <summary>
	/// Keyed by player id. Names from the player's own /me answer and from friends share this
	/// table.
	/// </summary>
	private Dictionary<string, string> _friendNames = new Dictionary<string, string>();
	private List<FriendScoreItemScript> _scoreItems = new List<FriendScoreItemScript>();
	private List<FriendIconItemScript> _iconItems = new List<FriendIconItemScript>();
	/// <summary>
	/// The request currently on screen; it is deleted from the SDK before the next one is shown.
	/// </summary>
	private FBAppRequest _shownRequest;

	void Start () {
		_instance = this;
	}

	public static FacebookLeaderboardPannel GetInstance()
	{
		return _instance;
	}

	public void HideWindow()
	{
		gameObject.active = false;
	}

	public void NotifyLoginButtonClicked()
	{
		Debug.Log("FacebookLeaderboardPannel  NotifyLoginButtonClicked  enter");
		FB.Login("public_profile,user_friends", LoginCallback);
	}

	private void LoginCallback(FBResult result)
	{
		// A failed or cancelled login stops here: no reward and no further requests.
		if(result.Error != null || result.Cancelled)
		{
			Debug.Log("FacebookLeaderboardPannel  LoginCallback  login failed error=" + result.Error);
			return;
		}

		// After a successful login the requests run in this order: own profile, the one-time
		// reward, the friend list, then the first pending request.
		FB.API("/me", MeCallback);

		if(!UserRewardManager.GetInstance().FacebookLoginRewarded)
		{
			UserManager.GetInstance().AddDiamonds(FACEBOOK_LOGIN_REWARD_DIAMONDS);
			UserRewardManager.GetInstance().FacebookLoginRewarded = true;
		}

		FB.API("/me/friends", FriendsCallback);
		CheckPendingAppRequest();
	}

	private void MeCallback(FBResult result)
	{
		// The player's own name is stored under their id, so the player's own score row can show
		// it.
		Dictionary<string, object> me = Json.Deserialize(result.Text) as Dictionary<string, object>;
		_friendNames[FB.UserId] = me["name"].ToString();
		FacebookPlayer.GetInstance().SetPlayerName(_friendNames[FB.UserId]);
		UserProfileImageManager.GetInstance().RequestProfileByMyID(FB.UserId);
	}

	private void FriendsCallback(FBResult result)
	{
		// Cleared first, so a second login does not list friends twice.
		_friendsIds.Clear();
		Dictionary<string, object> answer = Json.Deserialize(result.Text) as Dictionary<string, object>;
		foreach(object o in answer["data"] as List<object>)
		{
			Dictionary<string, object> friend = o as Dictionary<string, object>;
			_friendsIds.Add(friend["id"].ToString());
			_friendNames[friend["id"].ToString()] = friend["name"].ToString();
		}

		// Local scores are updated before the rebuild, whose loaded flag comes from HaveScores.
		ParseConnection.GetInstance().UpdateMyScoresToLocal();
		NotifyScoresLoaded(ParseConnection.GetInstance().HaveScores());
	}

	public List<string> GetFriendsIds()
	{
		return _friendsIds;
	}

	/// <summary>
	/// Shows the leaderboard again (a view change hides it) and rebuilds the rows: friends with
	/// scores by highest stage, then an invite row for each friend without a score (every friend
	/// when the scores are not loaded).
	/// </summary>
	public void NotifyScoresLoaded(bool loaded)
	{
		Debug.Log("FacebookLeaderboardPannel  NotifyScoresLoaded  enter loaded=" + loaded);
		// Reactivated first, because a view change may have hidden the panel.
		gameObject.active = true;
		// Rows and map icons from the previous rebuild are destroyed before the new ones are
		// built.
		foreach(FriendScoreItemScript item in _scoreItems)
		{
			Destroy(item.gameObject);
		}
		foreach(FriendIconItemScript icon in _iconItems)
		{
			Destroy(icon.gameObject);
		}
		_scoreItems.Clear();
		_iconItems.Clear();

		ParseConnection parse = ParseConnection.GetInstance();
		if(loaded)
		{
			parse.SortByHighestStage();
			for(int i=0;i<parse.GetFacebookFriendsScoreCount();i++)
			{
				string fid = parse.GetFacebookIdByIndex(i);
				int stage = parse.GetHighestStage(fid);
				FriendScoreItemScript item = AddItem(scoreItemPrefab, fid);
				(item.transform.FindChild("stageLabel").GetComponent(typeof(UILabel)) as UILabel).text = stage.ToString();

				// The player's own score row gets no map icon; only friends are drawn on the map.
				if(fid != FB.UserId)
				{
					GameObject iconObj = (GameObject)Instantiate(friendIconPrefab);
					iconObj.transform.parent = MapPanel.GetInstance().transform;
					// The icon sits at the position MapPanel gives for the friend's highest stage.
					iconObj.transform.localPosition = MapPanel.GetInstance().GetStagePosition(stage);
					iconObj.active = true;
					FriendIconItemScript icon = iconObj.GetComponent(typeof(FriendIconItemScript)) as FriendIconItemScript;
					icon.FacebookId = fid;
					_iconItems.Add(icon);
				}
			}
		}

		foreach(string fid in _friendsIds)
		{
			// With no scores loaded every friend gets an invite row; otherwise only those without
			// a score do.
			if(!loaded || !parse.ContainsScoreFacebookId(fid))
			{
				AddItem(inviteItemPrefab, fid);
			}
		}
	}

	private FriendScoreItemScript AddItem(GameObject prefab, string fid)
	{
		GameObject itemObj = (GameObject)Instantiate(prefab);
		itemObj.transform.parent = itemsRoot.transform;
		// Every row, invites included, is added to _scoreItems, so the count places rows one after
		// another. The third row sits at y = -110 * 2 = -220.
		itemObj.transform.localPosition = new Vector3(0, -ITEM_HEIGHT * _scoreItems.Count, 0);
		itemObj.active = true;

		FriendScoreItemScript item = itemObj.GetComponent(typeof(FriendScoreItemScript)) as FriendScoreItemScript;
		item.FacebookId = fid;
		string name;
		// An unknown id leaves name null.
		_friendNames.TryGetValue(fid, out name);
		(itemObj.transform.FindChild("nameLabel").GetComponent(typeof(UILabel)) as UILabel).text = name;
		_scoreItems.Add(item);

		// Each row asks for the id's profile picture, which arrives later through
		// NotifyFriendsProfileLoaded.
		UserProfileImageManager.GetInstance().RequestProfileByURL(fid, "https://graph.facebook.com/" + fid + "/picture");
		return item;
	}

	public void NotifyFriendsProfileLoaded()
	{
		Debug.Log("FacebookLeaderboardPannel  NotifyFriendsProfileLoaded  enter");
		foreach(FriendScoreItemScript item in _scoreItems)
		{
			item.UpdateFriendProfile();
		}
		foreach(FriendIconItemScript icon in _iconItems)
		{
			icon.UpdateFriendProfile();
		}
		FacebookPlayer.GetInstance().SetPlayerTexture(UserProfileImageManager.GetInstance().GetProfile("me"));
	}

	public void NotifyInviteRewardButtonClick()
	{
		Debug.Log("FacebookLeaderboardPannel  NotifyInviteRewardButtonClick  enter");
		// Passes no recipient list, unlike InviteFriendsNonPlay, which names the recipients.
		FB.AppRequest(INVITE_MESSAGE, null, InviteCallback);
	}

	/// <summary>
	/// Invites the friends who have no score yet.
	/// </summary>
	public void InviteFriendsNonPlay()
	{
		Debug.Log("FacebookLeaderboardPannel  InviteFriendsNonPlay  enter");
		List<string> to = new List<string>();
		foreach(string fid in _friendsIds)
		{
			// Uses the loaded score ids, so a friend with no score counts as a non-player.
			if(!ParseConnection.GetInstance().ContainsScoreFacebookId(fid))
			{
				to.Add(fid);
			}
		}
		FB.AppRequest(INVITE_MESSAGE, to.ToArray(), InviteCallback);
	}

	private void InviteCallback(FBResult result)
	{
		if(result.Error != null)
		{
			Debug.Log("FacebookLeaderboardPannel  InviteCallback  not sent error=" + result.Error);
			return;
		}
		MessageWindow.GetInstance().ShowWarning("邀请已发送！");
	}

	/// <summary>
	/// Drops the request shown before, if any, and shows the next one.
	/// </summary>
	public void CheckPendingAppRequest()
	{
		// Deleting the request shown before lets each call move on to the next pending one.
		if(_shownRequest != null)
		{
			FB.DeleteRequest(_shownRequest.Id);
			_shownRequest = null;
		}

		if(FB.PendingRequests.Count == 0)
		{
			return;
		}

		// Only the first pending request is shown; the others wait for later calls.
		_shownRequest = FB.PendingRequests[0];
		MessageWindow.GetInstance().ShowFriendAppRequest(_shownRequest.FromName + ": " + _shownRequest.Message);
	}

	public void AcceptPendingAppRequest()
	{
		Debug.Log("FacebookLeaderboardPannel  AcceptPendingAppRequest  enter id=" + _shownRequest.Id);
		// Accepting deletes the shown request and brings up the next one, if any.
		CheckPendingAppRequest();
	}
}
