/*
 * Caches profile pictures in PlayerPrefs as base64 PNG text keyed by an id, with the width and
 * height stored next to them. The request methods skip work when a cached entry already exists.
 * Otherwise a coroutine downloads the image with WWW, decodes it, saves it and tells the
 * leaderboard panel that profiles changed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class UserProfileImageManager : MonoBehaviour {
	
	private const string USER_PROFILE_IMAGE_RECORD_PREFIX = "UserProfileImageRecordPre-";
	private const string USER_PROFILE_IMAGE_WIDTH_PREFIX = "UserProfileImageWidthPre-";
	private const string USER_PROFILE_IMAGE_HEIGHT_PREFIX = "UserProfileImageHeightPre-";

	private static UserProfileImageManager _instance;


    // Use this for initialization
    void Start()
    {
        _instance = this;
    }
	
	
	public static UserProfileImageManager GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// Any non-empty stored string counts as cached; the data itself is not checked.
	/// </summary>
	public bool IsHaveProfile(string fid)
	{
		string profileString = PlayerPrefs.GetString(USER_PROFILE_IMAGE_RECORD_PREFIX + fid,string.Empty);
		
		if(profileString == null || profileString.Equals(string.Empty))
		{
			return false;
		}

		return true;
	}
	
	public Texture2D GetProfile(string fid)
	{
		string profileString = PlayerPrefs.GetString(USER_PROFILE_IMAGE_RECORD_PREFIX + fid,null);
		
		if(profileString == null || profileString.Equals(string.Empty))
		{
			return null;
		}
		
		// GetInt returns 0 for missing sizes. LoadImage resizes the texture to the decoded image
		// anyway.
		int width = PlayerPrefs.GetInt(USER_PROFILE_IMAGE_WIDTH_PREFIX + fid);
		int height = PlayerPrefs.GetInt(USER_PROFILE_IMAGE_HEIGHT_PREFIX + fid);
		
		byte[] bytes = Convert.FromBase64String(profileString);
		Texture2D texture = new Texture2D(width,height);
		texture.LoadImage(bytes);
		
		return texture;
	}
	
	/// <summary>
	/// PNG bytes are base64-encoded because PlayerPrefs stores only strings, ints and floats.
	/// </summary>
	public void SaveProfile(string fid,Texture2D texture)
	{
		Debug.Log("UserProfileImageManager  SaveProfile  enter");

		byte[] bytes;
		bytes = texture.EncodeToPNG();
		string bytesInString = Convert.ToBase64String(bytes);

		Debug.Log("UserProfileImageManager  SaveProfile length="+bytesInString.Length);

		PlayerPrefs.SetString(USER_PROFILE_IMAGE_RECORD_PREFIX + fid,bytesInString);
		PlayerPrefs.SetInt(USER_PROFILE_IMAGE_WIDTH_PREFIX + fid,texture.width);
		PlayerPrefs.SetInt(USER_PROFILE_IMAGE_HEIGHT_PREFIX + fid,texture.height);

		PlayerPrefs.Save();
	}

    /// <summary>
    /// The cache check and the save both use the key "me", not fid, so one picture is kept whatever
    /// id is passed.
    /// </summary>
    public void RequestProfileByMyID(string fid)
    {
		if(IsHaveProfile("me"))
        {
            return;
        }

        StartCoroutine(RequestProfileByMyIDCo(fid));
    }

    private IEnumerator RequestProfileByMyIDCo(string fid)
    {
        string url = "https://graph.facebook.com/"+fid+"/picture";
        WWW www = new WWW(url);
        yield return www;

        Debug.Log("RequestProfileByURLCo  www error == " + www.error);

        // A 2x2 placeholder that LoadImage replaces. On a network error or a failed decode,
        // nothing is saved and the panel is not notified.
        Texture2D texture = new Texture2D(2, 2);
        if (www.error == null && texture.LoadImage(www.bytes))
        {
            SaveProfile("me", texture);

            FacebookLeaderboardPannel.GetInstance().NotifyFriendsProfileLoaded();

        }
    }

	public void RequestProfileByURL(string fname, string url)
	{
		if(IsHaveProfile(fname))
		{
			return;
		}
		
		StartCoroutine(RequestProfileByURLCo(fname,url));
	}
	
	private IEnumerator RequestProfileByURLCo(string fname, string url)
	{		
		WWW www = new WWW(url);
		yield return www;
		
		Debug.Log("RequestProfileByURLCo  www error == " + www.error);
		
		Texture2D texture = new Texture2D(2, 2);
		if (www.error == null && texture.LoadImage(www.bytes))
		{
			SaveProfile(fname, texture);

            FacebookLeaderboardPannel.GetInstance().NotifyFriendsProfileLoaded();

		}
	}
}
