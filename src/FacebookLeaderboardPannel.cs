using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Facebook leaderboard: login, friends' score rows, invites and app requests.
/// </summary>
public class FacebookLeaderboardPannel : MonoBehaviour {

	private static FacebookLeaderboardPannel _instance;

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
	}

	public List<string> GetFriendsIds()
	{
		return new List<string>();
	}

	public void NotifyScoresLoaded(bool loaded)
	{
	}

	public void NotifyFriendsProfileLoaded()
	{
	}

	public void NotifyInviteRewardButtonClick()
	{
	}

	public void InviteFriendsNonPlay()
	{
	}

	public void CheckPendingAppRequest()
	{
	}

	public void AcceptPendingAppRequest()
	{
	}
}
