using UnityEngine;

public class UserRewardManager : MonoBehaviour {
	// Constant
	private const string FACEBOOK_LOGIN_REWARD_RECORD	= "FacebookLoginRewardRecord";
	private const string REVIEW_REWARD_RECORD			= "ReviewRewardRecord";

	// For version control to cleanse previous preferences
	private const string APP_VERTION_RECORD				= "AppVersionRecord";

	// Instance of UserRewardManager
	static UserRewardManager _instance;
	
	// Use this for initialization
	void Start () {
		// The version string is overwritten on every start.
		PlayerPrefs.SetString(APP_VERTION_RECORD, "1.0.0");
		PlayerPrefs.Save ();
		_instance = this;
	}

	// Give the instance of user reward manager
	public static UserRewardManager GetInstance() {
		return _instance;
	}
	
	/// <summary>
	/// Stored as 1 or 0; any other stored value reads as false.
	/// </summary>
	public bool ReviewRewarded {
		get {
			int r = PlayerPrefs.GetInt(REVIEW_REWARD_RECORD, 0);
			return r == 1;
		}
		set {
			PlayerPrefs.SetInt(REVIEW_REWARD_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
	
	public bool FacebookLoginRewarded {
		get {
			int r = PlayerPrefs.GetInt(FACEBOOK_LOGIN_REWARD_RECORD, 0);
			return r == 1;
		}
		set {
			PlayerPrefs.SetInt(FACEBOOK_LOGIN_REWARD_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
