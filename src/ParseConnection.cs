/*
 * Keeps the player's game record in step with a Parse table and holds a local cache of friends'
 * per-stage scores. On Start it reloads four things from PlayerPrefs: the last upload time, the
 * last retrieve time, the stored server object id and the cached scores JSON. Parse lookups and
 * saves finish in ContinueWith callbacks that only set fields and pending flags. Update picks
 * those flags up on a later frame to write PlayerPrefs, merge the local player's scores, notify
 * the leaderboard panel or start a queued upload. _checkingIDFlag and _uploadingRecordFlag keep a
 * lookup and an upload from running at the same time.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System.Collections.Generic;
using System;
using MiniJSON;




public class ParseConnection : MonoBehaviour
{
	private const string PARSE_SCORE_TABLE_NAME = "YummyCScoresBase";
	/// <summary>
	/// Row limit for the friends query in TestUploadDataToServer.
	/// </summary>
	private const int RECORD_NUM = 100;
	private const int STAGE_DATA_NUM = 300;
	/// <summary>
	/// PlayerPrefs keys for the persisted upload time, retrieve time, server object id and cached
	/// scores JSON.
	/// </summary>
	private const string PARSE_LAST_UPDATE_DATETIME_RECORD = "ParseLastUpdateDatetimeRecord";
	private const string PARSE_LAST_RETRIEVE_DATETIME_RECORD = "ParseLastRetrieveDatetimeRecord";
	private const string PARSE_OBJECT_ID_RECORD = "ParseObjectIdRecord";
	private const string SCORES_RECORD_NUM = "LocalScoresRecordNum";
	private const string SCORES_RECORD = "LocalScoresRecord";

	/// <summary>
	/// Minimum whole minutes between uploads, compared with TotalMinutes since _lastUpdateTime.
	/// Last upload 10:00 and a call at 10:02 gives 2, which is declined; a call at 10:03 gives 3,
	/// which passes.
	/// </summary>
	private const int PARSE_UPDATE_TIMEGAP_CONTROL = 3;
	private const int PARSE_RETRIEVE_TIMEGAP_CONTROL = 3;

	/// <summary>
	/// Tells the lookup callback what to do next. Only CHECK_OPERATION_UPLOAD queues a follow-up
	/// upload.
	/// </summary>
	private const int CHECK_OPERATION_UPLOAD = 1;
	private const int CHECK_OPERATION_RETRIEVE = 2;

	/// <summary>
	/// Set in Start, so GetInstance returns null before this component has started.
	/// </summary>
	private static ParseConnection _instance;

	private string _serverUserId = string.Empty;
	
	private DateTime _lastUpdateTime;
	private DateTime _lastRetrieveTime;

	/// <summary>
	/// Empty means no server row is known, and the next upload creates a new row.
	/// </summary>
	private string _parseObjectId ;
	private int _scoresRecordNum ;
	private string _scoresJsonTxt;
	/// <summary>
	/// Deserialized scores cache: each item is a dictionary with "facebookId" and
	/// "level1".."levelN" keys, and the values are read back through ToString and int.Parse. Null
	/// when nothing is cached.
	/// </summary>
	private List<System.Object> friendsScore;

	private bool _pendingRetrieveOperation = false;
	private bool _pendingSaveScoresJsonTxt = false;
	private string _pendingSaveScoresJsonString = null;
	private bool _pendingSaveUpdateTime = false;
	private bool _pendingSaveRetrieveTime = false;
	private bool _pendingScoresLoaded = false;
	private bool _pendingSetParseObjectId = false;
	/// <summary>
	/// Set as soon as a lookup callback runs, whether it found a row, faulted or was canceled, so
	/// later calls skip the lookup.
	/// </summary>
	private bool _checkFBIDExistFlag = false;
	/// <summary>
	/// Written by a task callback and read by Update, hence volatile.
	/// </summary>
	private volatile bool _pendingUploadScoreToServer = false;
    private bool _checkingIDFlag = false;
    private int _checkOperation = 0;

	/// <summary>
	/// Last values read from or saved to the server row. TryGetValue fills them in the callbacks.
	/// </summary>
	private int _serverUserCashCount;
	private int _serverUserCoinsCount;
	private int _serverUserHighLevel;
	private int _serverUesrBooster1Num;
	private int _serverUesrBooster2Num;
	private int _serverUesrBooster3Num;
	private int _serverUesrBooster4Num;
	private int _serverUesrBooster5Num;
	private int _serverUserMaxLifeNum;
	/// <summary>
	/// Set only after a lookup returns a row.
	/// </summary>
	private bool _serverDataValidFlag = false;

    private bool _uploadingRecordFlag = false;


	// Use this for initialization
	void Start ()
	{
		_instance = this;

		GetUpdateTime();
		GetRetrieveTime();
		GetParseObjectId();
		GetScoresJsonTxt();

	}



	// Update is called once per frame
	void Update ()
	{

		// Each flag is cleared before its work runs, so a callback that sets it again meanwhile is
		// handled on a later frame. The PlayerPrefs writes and scene calls happen here instead of
		// in the task callbacks.
		if(_pendingSaveUpdateTime)
		{
			_pendingSaveUpdateTime = false;
			SaveUpdateTime();
		}
		
		if(_pendingSaveRetrieveTime)
		{
			_pendingSaveRetrieveTime = false;
			SaveRetrieveTime();
		}
		
		if(_pendingSetParseObjectId)
		{
			_pendingSetParseObjectId = false;
			SetParseObjectId();
		}

		if(_pendingSaveScoresJsonTxt)
		{
			_pendingSaveScoresJsonTxt = false;
			// Saves the string stashed in _pendingSaveScoresJsonString, not a fresh copy of the
			// cache.
			SaveScoresJsonTxt(_pendingSaveScoresJsonString);
		}

		if(_pendingScoresLoaded)
		{
			_pendingScoresLoaded = false;
			// The player's own stage scores are merged into the cache before the panel is told the
			// scores are ready.
			UpdateMyScoresToLocal();
			FacebookLeaderboardPannel.GetInstance().NotifyScoresLoaded(true);
		}

		if(_pendingUploadScoreToServer)
		{
			_pendingUploadScoreToServer = false;
			// Runs the upload that a finished lookup queued.
			UploadRecordToServerById();
		}

	}

	public static ParseConnection GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// Wipes the persisted cache, times, object id and profile record. The in-memory _parseObjectId
	/// and friendsScore keep their values until they are next reloaded.
	/// </summary>
	public void ClearPlayerRecord()
	{
		SaveScoresJsonTxt(string.Empty);
		
		// A time far in the past, so the next upload passes the minute-gap check.
		_lastUpdateTime = new DateTime(2000, 1, 1, 1, 1, 1);
		PlayerPrefs.SetString(PARSE_LAST_UPDATE_DATETIME_RECORD, _lastUpdateTime.ToString());

		_lastRetrieveTime = new DateTime(2000, 1, 1, 1, 1, 1);
		PlayerPrefs.SetString(PARSE_LAST_RETRIEVE_DATETIME_RECORD, _lastRetrieveTime.ToString());

		PlayerPrefs.SetString(PARSE_OBJECT_ID_RECORD, string.Empty);

		PlayerPrefs.SetString("PlayerProfileRecord", string.Empty);

		PlayerPrefs.Save();
		
	}

	
	/// <summary>
	/// Loads the cached JSON into friendsScore. If the JSON root is not an array, the as-cast
	/// yields null and HaveScores then reports false.
	/// </summary>
	private string GetScoresJsonTxt()
	{		
		_scoresJsonTxt = PlayerPrefs.GetString(SCORES_RECORD,string.Empty);

		if(_scoresJsonTxt.Equals(string.Empty))
		{
			friendsScore = null;
		}
		else
		{
			friendsScore = Json.Deserialize(_scoresJsonTxt) as List<System.Object>;
			// Adds or refreshes the logged-in player's own entry in the freshly loaded list.
			UpdateMyScoresToLocal();
		}

		return _scoresJsonTxt;
	}

	public bool HaveScores()
	{
		if(friendsScore == null)
		{
			return false;
		}

		return true;
	}

	private void SaveScoresJsonTxt(string txt)
	{
		Debug.Log("SaveScoresJsonTxt  enter");
		_scoresJsonTxt = txt;
		PlayerPrefs.SetString(SCORES_RECORD,_scoresJsonTxt);		
		PlayerPrefs.Save();
	}
	
	private void SaveUpdateTime()
	{
		Debug.Log("SaveUpdateTime  enter");
		_lastUpdateTime = DateTime.Now;
		PlayerPrefs.SetString(PARSE_LAST_UPDATE_DATETIME_RECORD, _lastUpdateTime.ToString());
		PlayerPrefs.Save();
	}
	
	private void SaveRetrieveTime()
	{
		Debug.Log("SaveRetrieveTime  enter");
		_lastRetrieveTime = DateTime.Now;
		PlayerPrefs.SetString(PARSE_LAST_RETRIEVE_DATETIME_RECORD, _lastRetrieveTime.ToString());
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Falls back to the fixed early time when the key is missing, empty or unparsable, which lets
	/// the first upload pass the gap check.
	/// </summary>
	private DateTime GetUpdateTime()
	{
		string txt = PlayerPrefs.GetString(PARSE_LAST_UPDATE_DATETIME_RECORD,null);
		if(txt == null || txt.Equals(string.Empty))
		{
			_lastUpdateTime = new DateTime(2000, 1, 1, 1, 1, 1);
			return _lastUpdateTime;
		}

		try
		{
			_lastUpdateTime = DateTime.Parse(txt);
		}
		catch(Exception)
		{
			_lastUpdateTime = new DateTime(2000, 1, 1, 1, 1, 1);
		}

		return _lastUpdateTime;
	}
	
	private DateTime GetRetrieveTime()
	{		
		string txt = PlayerPrefs.GetString(PARSE_LAST_RETRIEVE_DATETIME_RECORD,null);
		if(txt == null || txt.Equals(string.Empty))
		{
			_lastRetrieveTime = new DateTime(2000, 1, 1, 1, 1, 1);
			return _lastRetrieveTime;
		}
		
		try
		{
			_lastRetrieveTime = DateTime.Parse(txt);
		}
		catch(Exception)
		{
			_lastRetrieveTime = new DateTime(2000, 1, 1, 1, 1, 1);
		}
		
		return _lastRetrieveTime;
	}
	
	/// <summary>
	/// Normalises a missing key to an empty id, which UploadRecordToServerById reads as "create a
	/// new row".
	/// </summary>
	private string GetParseObjectId()
	{
		string id = PlayerPrefs.GetString(PARSE_OBJECT_ID_RECORD,null);

		if(id == null || id.Equals(string.Empty))
		{
			_parseObjectId = string.Empty;
			return _parseObjectId;
		}
		
		_parseObjectId = id;
		return _parseObjectId;
	}
	
	private void SetParseObjectId()
	{
		Debug.Log("SetParseObjectId  enter");
		PlayerPrefs.SetString(PARSE_OBJECT_ID_RECORD,_parseObjectId);
		PlayerPrefs.Save();
	}


	/// <summary>
	/// Queries a test table for rows whose playerName is among the friend ids, up to RECORD_NUM
	/// rows, and only logs the result.
	/// </summary>
	public void TestUploadDataToServer()
	{
		Debug.Log("ParseConnection   TestUploadDataToServer   enter");

		ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScoreTest")
			.WhereContainedIn("playerName", FacebookLeaderboardPannel.GetInstance().GetFriendsIds())
				.Limit(RECORD_NUM);

		query.FindAsync().
			ContinueWith(task => {
				Debug.Log("ParseConnection   TestUploadDataToServer   returned");
				if (task.IsCanceled)
				{
					Debug.Log("ParseConnection   TestUploadDataToServer   IsCanceled");
				}
				else if (task.IsFaulted)
				{
					Debug.Log("ParseConnection   TestUploadDataToServer   IsFaulted  exception="+task.Exception);
				}
				else
				{
					Debug.Log("ParseConnection   TestUploadDataToServer   successfully ");
					
					IEnumerable<ParseObject> result = task.Result;
					foreach(ParseObject gs in result)
					{
						Debug.Log("TestUploadDataToServer   successfully  id="+gs.ObjectId);
					}
					
				}
			});
		
	}

	/// <summary>
	/// Returns -1 with no cache or no matching entry. For a match it counts consecutive stages from
	/// 1 that have a score above zero and stops at the first zero: level1=120, level2=80, level3=0
	/// gives 2, and level1=0 gives 0.
	/// </summary>
	public int GetHighestStage(string fid)
	{
		if(friendsScore == null)
		{
			return -1;
		}
		
		int highestStage = -1;
		int thisLevelScore = 0;
		int friendsCount = friendsScore.Count;
		for(int i=0;i<friendsCount;i++)
		{
			Dictionary<string,System.Object> friendScores = friendsScore[i] as Dictionary<string,System.Object>;
			
			if(friendScores["facebookId"].ToString().Equals(fid))
			{
				highestStage = 0;
				
				for(int j=1;j<=MapPanel.STAGE_NUM;j++)
				{
					thisLevelScore = int.Parse(friendScores["level"+j.ToString()].ToString());
					if(thisLevelScore>0)
					{
						highestStage = j;
					}
					else
					{
						return highestStage;
					}
				}
			}
		}
		
		return highestStage;
	}

	/// <summary>
	/// Returns -1 with no cache or no match. Because the loop does not break, the last entry with
	/// this id wins.
	/// </summary>
	public int GetStageScore(string fid,int stage)
	{
		if(friendsScore == null)
		{
			return -1;
		}


		int thisLevelScore = -1;

		int friendsCount = friendsScore.Count;
		for(int i=0;i<friendsCount;i++)
		{
			Dictionary<string,System.Object> friendScores = friendsScore[i] as Dictionary<string,System.Object>;
			
			if(friendScores["facebookId"].ToString().Equals(fid))
			{
				thisLevelScore = int.Parse(friendScores["level"+stage.ToString()].ToString());

			}
		}
		
		return thisLevelScore;
	}

	/// <summary>
	/// Orders entries by the given stage's score, highest first: 300, 500, 100 becomes 500, 300,
	/// 100. List.Sort is not stable, so equal scores may swap places.
	/// </summary>
	public void SortByStageScore(int stage)
	{
		if(friendsScore == null)
		{
			return;
		}

		friendsScore.Sort(delegate(System.Object a, System.Object b)
		{
			Dictionary<string,System.Object> friendScoresA = a as Dictionary<string,System.Object>;
			Dictionary<string,System.Object> friendScoresB = b as Dictionary<string,System.Object>;

			int scoreA = int.Parse(friendScoresA["level"+stage.ToString()].ToString());
			int scoreB = int.Parse(friendScoresB["level"+stage.ToString()].ToString());

			return scoreB.CompareTo(scoreA);
		});
	}

	/// <summary>
	/// Orders entries by the same consecutive-stage count as GetHighestStage, highest first.
	/// </summary>
	public void SortByHighestStage()
	{
		if(friendsScore == null)
		{
			return;
		}

		friendsScore.Sort(delegate(System.Object a, System.Object b)
		{
			Dictionary<string,System.Object> friendScoresA = a as Dictionary<string,System.Object>;
			Dictionary<string,System.Object> friendScoresB = b as Dictionary<string,System.Object>;

			int currentHighestStageA = 0;
			int thisLevelScoreA = 0;

			for(int i=1;i<=MapPanel.STAGE_NUM;i++)
			{
				thisLevelScoreA = int.Parse(friendScoresA["level"+i.ToString()].ToString());
				if(thisLevelScoreA>0)
				{
					currentHighestStageA = i;
				}
				else
				{
					break;
				}
			}

			int currentHighestStageB = 0;
			int thisLevelScoreB = 0;
			
			for(int i=1;i<=MapPanel.STAGE_NUM;i++)
			{
				thisLevelScoreB = int.Parse(friendScoresB["level"+i.ToString()].ToString());
				if(thisLevelScoreB>0)
				{
					currentHighestStageB = i;
				}
				else
				{
					break;
				}
			}

			return currentHighestStageB.CompareTo(currentHighestStageA);
		});
	}

	public int GetFacebookFriendsScoreCount()
	{
		if(friendsScore == null)
		{
			return 0;
		}
		
		return friendsScore.Count;
	}
	
	/// <summary>
	/// The index follows the list's current order, so it reflects the most recent sort.
	/// </summary>
	public string GetFacebookIdByIndex(int index)
	{
		if(friendsScore == null)
		{
			return null;
		}

		if(index <0 || index >= friendsScore.Count )
		{
			return null;
		}
		
		Dictionary<string,System.Object> friendScores = friendsScore[index] as Dictionary<string,System.Object>;
		
		return friendScores["facebookId"].ToString();
	}
	
	public bool ContainsScoreFacebookId(string fid)
	{
		if(friendsScore == null)
		{
			return false;
		}
		
		int friendsCount = friendsScore.Count;
		for(int i=0;i<friendsCount;i++)
		{
			Dictionary<string,System.Object> friendScores = friendsScore[i] as Dictionary<string,System.Object>;
			
			// This matches fid against every value in the entry, the level strings included, not
			// only the facebookId key.
			if(friendScores.ContainsValue(fid))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Only the in-memory list changes; nothing is written to PlayerPrefs here. It needs both a
	/// cache and a Facebook login.
	/// </summary>
	public void UpdateMyScoresToLocal()
	{
		if(friendsScore == null)
		{
			return;
		}

		if(!FB.IsLoggedIn)
		{
			return;
		}

		Debug.Log("UpdateMyScoresToLocal  DO");

		bool friendsXMLContainMyScore = false;
		int friendsCount = friendsScore.Count;
		Dictionary<string,System.Object> friendScores;
		for(int i=0;i<friendsCount;i++)
		{
			friendScores = friendsScore[i] as Dictionary<string,System.Object>;
			
			// Every entry with the player's id is overwritten with the current StageManager
			// scores, stored as strings.
			if(friendScores["facebookId"].ToString().Equals(FB.UserId))
			{			
				for(int j=1;j<=MapPanel.STAGE_NUM;j++)
				{
					friendScores["level"+j.ToString()] = (StageManager.StageScore(j)).ToString();
				}
				friendsXMLContainMyScore = true;
			}
		}
		
		// No entry matched, so a new one with the same key layout is appended.
		if(!friendsXMLContainMyScore)
		{
			friendScores = new Dictionary<string, System.Object>();
			
			friendScores["facebookId"] = FB.UserId;
			
			for(int i=1;i<=MapPanel.STAGE_NUM;i++)
			{
				friendScores["level"+i.ToString()] = (StageManager.StageScore(i)).ToString();
			}
			
			friendsScore.Add(friendScores);
		}
	}
	

	
	/// <summary>
	/// Looks up the server row by Facebook user id. It returns at once while another lookup or an
	/// upload is running.
	/// </summary>
	private void CheckIfUserIdRecordExist()
	{
        if(_checkingIDFlag || _uploadingRecordFlag)
        {
            return;
        }

        _checkingIDFlag = true;

		try
		{
			Debug.Log("ParseConnection  CheckIfUserIdRecordExist   entered  -------");
			ParseQuery<ParseObject> query = ParseObject.GetQuery(PARSE_SCORE_TABLE_NAME)
				.WhereEqualTo("userId", FB.UserId);
			
			query.FirstAsync().ContinueWith(t => {
                // Marked at the start of the callback, so even a failed lookup counts as done.
                _checkFBIDExistFlag = true;

                if (t.IsCanceled)
                {
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   IsCanceled");
                }
                else if (t.IsFaulted)
                {
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   IsFaulted  exception="+t.Exception.ToString());
                }
                else{
					ParseObject getScoreObj = t.Result;

					// The id is persisted later by Update through _pendingSetParseObjectId.
					_parseObjectId = getScoreObj.ObjectId;
                    _pendingSetParseObjectId = true;

					Debug.Log("ParseConnection  CheckIfUserIdRecordExist   successfully id="+getScoreObj.ObjectId);

					
					// TryGetValue leaves each field at its default when the key is missing or
					// cannot be read as the requested type.
					getScoreObj.TryGetValue<string>("userId", out _serverUserId);
                    getScoreObj.TryGetValue<int>("cash", out _serverUserCashCount);
                    getScoreObj.TryGetValue<int>("coins", out _serverUserCoinsCount);
					getScoreObj.TryGetValue<int>("level", out _serverUserHighLevel);
					getScoreObj.TryGetValue<int>("booster1", out _serverUesrBooster1Num);
					getScoreObj.TryGetValue<int>("booster2", out _serverUesrBooster2Num);
					getScoreObj.TryGetValue<int>("booster3", out _serverUesrBooster3Num);
					getScoreObj.TryGetValue<int>("booster4", out _serverUesrBooster4Num);
					getScoreObj.TryGetValue<int>("booster5", out _serverUesrBooster5Num);
					getScoreObj.TryGetValue<int>("maxLife", out _serverUserMaxLifeNum);

                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   userId=" + _serverUserId);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   cash=" + _serverUserCashCount);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   coins=" + _serverUserCoinsCount);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   level=" + _serverUserHighLevel);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   booster1=" + _serverUesrBooster1Num);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   booster2=" + _serverUesrBooster2Num);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   booster3=" + _serverUesrBooster3Num);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   booster4=" + _serverUesrBooster4Num);
                    Debug.Log("ParseConnection  CheckIfUserIdRecordExist   maxLife=" + _serverUserMaxLifeNum);

                    _serverDataValidFlag = true;

                }

			    // Cleared before the upload is queued; otherwise UploadRecordToServerById would
			    // return at its guard.
			    _checkingIDFlag = false;

                if(_checkOperation == CHECK_OPERATION_UPLOAD)
                {
				    _pendingUploadScoreToServer = true;   //if now i'm uploading, call parse api(ContinueWith delegate) would cause exception
                }
			});
		}
		catch(Exception)
		{
            // A synchronous failure while building or starting the query must release the flag, or
            // every later call would return early.
            _checkingIDFlag = false;
			Debug.Log("ParseConnection  CheckIfUserIdRecordExist   Exception");
		}
	}

	/// <summary>
	/// Uploads the player's current totals to the server row. Logged in with no lookup done, it
	/// runs the lookup first and retries from Update. It skips the upload when fewer than
	/// PARSE_UPDATE_TIMEGAP_CONTROL minutes have passed since the last successful one.
	/// </summary>
	public void UploadRecordToServerById()
	{
        if(_checkingIDFlag || _uploadingRecordFlag)
        {
            return;
        }

		Debug.Log("ParseConnection  UploadRecordToServerById   enter");
		// Without a Facebook login there is no user id to look up; the record is kept by its object id.
		if(!_checkFBIDExistFlag && FB.IsLoggedIn)
		{
            // Tells the lookup callback to queue this upload again through Update.
            _checkOperation = CHECK_OPERATION_UPLOAD;
			CheckIfUserIdRecordExist();
			return;
		}
		
		
		DateTime now = DateTime.Now;
		double timeGap;
		System.TimeSpan diff = now.Subtract(_lastUpdateTime);
		timeGap = diff.TotalMinutes;
		if(timeGap >= PARSE_UPDATE_TIMEGAP_CONTROL )
		{		
			try
			{
                // Set before SaveAsync. Each callback path clears it, and so does the catch below.
                _uploadingRecordFlag = true;

                // No known row: every field is sent from the current game state.
                if(_parseObjectId.Equals(string.Empty))
                {
				    Debug.Log("ParseConnection  UploadRecordToServerById   new object  to server");
				
				    ParseObject gameScore = new ParseObject(PARSE_SCORE_TABLE_NAME);
				
				    gameScore["userId"] = FB.UserId;
				    gameScore["cash"] = UserManager.GetInstance().Diamonds.ToString();
				    gameScore["coins"] = UserManager.GetInstance().Corns.ToString();
                    gameScore["level"] = StageManager.HighestStage.ToString();
				    gameScore["booster1"] = GameBottomBannerView.GetInstance().Boost1Num.ToString();
                    gameScore["booster2"] = GameBottomBannerView.GetInstance().Boost2Num.ToString();
                    gameScore["booster3"] = GameBottomBannerView.GetInstance().Boost3Num.ToString();
                    gameScore["booster4"] = GameBottomBannerView.GetInstance().Boost4Num.ToString();
                    gameScore["booster5"] = GameBottomBannerView.GetInstance().Boost5Num.ToString();
                    gameScore["maxLife"] = LifeManager.GetInstance().MaxLives.ToString();
				
				    gameScore.SaveAsync().ContinueWith(task => {
					    Debug.Log("ParseConnection  UploadRecordToServerById  new object  returned");
					    if (task.IsCanceled)
					    {
						    Debug.Log("ParseConnection  UploadRecordToServerById   IsCanceled");
					    }
					    else if (task.IsFaulted)
					    {
						    Debug.Log("ParseConnection  UploadRecordToServerById   IsFaulted  exception="+task.Exception);
					    }
					    else
					    {
						    Debug.Log("ParseConnection  UploadRecordToServerById   successfully  gamescore="+gameScore.ToString());
						
						
						    gameScore.TryGetValue<string>("userId", out _serverUserId);
						    gameScore.TryGetValue<int>("cash", out _serverUserCashCount);
						    gameScore.TryGetValue<int>("coins", out _serverUserCoinsCount);
						    gameScore.TryGetValue<int>("level", out _serverUserHighLevel);
						    gameScore.TryGetValue<int>("booster1", out _serverUesrBooster1Num);
						    gameScore.TryGetValue<int>("booster2", out _serverUesrBooster2Num);
						    gameScore.TryGetValue<int>("booster3", out _serverUesrBooster3Num);
						    gameScore.TryGetValue<int>("booster4", out _serverUesrBooster4Num);
						    gameScore.TryGetValue<int>("booster5", out _serverUesrBooster5Num);
						    gameScore.TryGetValue<int>("maxLife", out _serverUserMaxLifeNum);
					

						    // The new row id and the upload time are persisted by Update on the
						    // next frame.
						    _parseObjectId = gameScore.ObjectId;
                            _pendingSetParseObjectId = true;
						
                            _pendingSaveUpdateTime = true;
					    }

                        _uploadingRecordFlag = false;
				    });
                }
                else
                {
                    // Known row: a fresh object carrying the stored ObjectId, so SaveAsync writes
                    // to that row.
                    ParseObject gameScore = new ParseObject(PARSE_SCORE_TABLE_NAME);

                    gameScore["userId"] = FB.UserId;
                    gameScore["cash"] = UserManager.GetInstance().Diamonds.ToString();
                    gameScore["coins"] = UserManager.GetInstance().Corns.ToString();
                    // Level and maxLife are only sent when the local value exceeds the last known
                    // server value. Server level 12 and local 10 leaves level out.
                    if(_serverUserHighLevel < StageManager.HighestStage)
                    {
                        gameScore["level"] = StageManager.HighestStage.ToString();
                    }
                    gameScore["booster1"] = GameBottomBannerView.GetInstance().Boost1Num.ToString();
                    gameScore["booster2"] = GameBottomBannerView.GetInstance().Boost2Num.ToString();
                    gameScore["booster3"] = GameBottomBannerView.GetInstance().Boost3Num.ToString();
                    gameScore["booster4"] = GameBottomBannerView.GetInstance().Boost4Num.ToString();
                    gameScore["booster5"] = GameBottomBannerView.GetInstance().Boost5Num.ToString();
                    if(_serverUserMaxLifeNum < LifeManager.GetInstance().MaxLives)
                    {
                        gameScore["maxLife"] = LifeManager.GetInstance().MaxLives.ToString();
                    }

                    gameScore.ObjectId = _parseObjectId;

                    gameScore.SaveAsync().ContinueWith(task => {
                        Debug.Log("ParseConnection  UploadRecordToServerById update object  returned");
                        if (task.IsCanceled)
                        {
                            Debug.Log("ParseConnection  UploadRecordToServerById   IsCanceled");
                        }
                        else if (task.IsFaulted)
                        {
                            Debug.Log("ParseConnection  UploadRecordToServerById   IsFaulted  exception="+task.Exception);
                        }
                        else
                        {
                            Debug.Log("ParseConnection  UploadRecordToServerById   successfully  gamescore="+gameScore.ToString());
                            
                            
                            gameScore.TryGetValue<string>("userId", out _serverUserId);
                            gameScore.TryGetValue<int>("cash", out _serverUserCashCount);
                            gameScore.TryGetValue<int>("coins", out _serverUserCoinsCount);
                            gameScore.TryGetValue<int>("level", out _serverUserHighLevel);
                            gameScore.TryGetValue<int>("booster1", out _serverUesrBooster1Num);
                            gameScore.TryGetValue<int>("booster2", out _serverUesrBooster2Num);
                            gameScore.TryGetValue<int>("booster3", out _serverUesrBooster3Num);
                            gameScore.TryGetValue<int>("booster4", out _serverUesrBooster4Num);
                            gameScore.TryGetValue<int>("booster5", out _serverUesrBooster5Num);
                            gameScore.TryGetValue<int>("maxLife", out _serverUserMaxLifeNum);

                            // The time is saved only on success, so a failed upload does not hold
                            // the next attempt back by the gap.
                            _pendingSaveUpdateTime = true;
                        }

                        _uploadingRecordFlag = false;
                    });
                }
			}
			catch(Exception)
			{
                _uploadingRecordFlag = false;
				Debug.Log("ParseConnection  UploadRecordToServerById   Exception");
			}
		}
		else
		{
			// Nothing is queued here, so a later call has to try again.
			Debug.Log("ParseConnection  UploadRecordToServerById   declined by time control");
		}
	}
	
	
	/// <summary>
	/// Only starts a lookup, which fills the _server* fields, when logged in and no lookup has run.
	/// The RETRIEVE operation queues nothing afterwards.
	/// </summary>
	public void RetrieveRecordById()
	{
        if(_checkingIDFlag || _uploadingRecordFlag)
        {
            return;
        }

		Debug.Log("ParseConnection  RetrieveRecordById   enter");
		if(!_checkFBIDExistFlag && FB.IsLoggedIn)
		{
            _checkOperation = CHECK_OPERATION_RETRIEVE;
            CheckIfUserIdRecordExist();
			
			return;
			
		}
	}
}
