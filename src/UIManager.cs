/*
 * Owns the game's top-level views and switches between them by numeric id. ShowView stores the
 * target in _pendingView and fades _cameraMask to opaque. Its callback passes that id to
 * ShowViewEx, which starts the fade back to clear, parks every view through HideAllViews, and
 * activates and positions the chosen one. When that fade ends, OnCameraFadeOutComplete does the
 * main-map follow-up: the stage-pass star sequence, the map's stage refresh, popup notices and
 * moving to the next stage. Start calls ShowViewEx for the splash directly, without the fade to
 * black.
 */
using UnityEngine;

/// <summary>
/// UIManager 
/// Management UI View switch
/// Switches screens behind a black fade. ShowView fades the mask to black, then ShowViewEx
/// swaps the views and fades back in.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// This is only read or written through NewGameFlag.
    /// </summary>
    private bool newGameFlag = true;

    /// <summary>
    /// These ids are passed to ShowView and ShowViewEx. ShowViewEx has no case for VIEW_STORE or
    /// VIEW_STAGE, and the VIEW_CHART case does nothing, so those ids leave every view hidden.
    /// </summary>
    public const int VIEW_MAIN     = 1;
    public const int VIEW_GAME     = 2;
    public const int VIEW_CHART    = 3;
    public const int VIEW_ABOUT    = 4;
    public const int VIEW_STORE    = 5;
    public const int VIEW_BOOST    = 6;
	public const int VIEW_CHAPTER  = 7;
	public const int VIEW_STAGE_PASS  = 8;
	public const int VIEW_GLOBAL_SCORES = 9;
	public const int VIEW_MORE_APP = 10;
	public const int VIEW_GAME_OVER = 11;
	public const int VIEW_STAGE = 12;
    public const int VIEW_SPLASH = 13;
    public const int VIEW_STAGE_VECTOR = 14;

    [System.NonSerialized]
    public float tweenTime;
    /// <summary>
    /// Duration in seconds of each half of the fade, so a full ShowView switch takes about twice
    /// this value.
    /// </summary>
    public float _cameraFadeTweenTime = 1f;

    public bool NewGameFlag
    {
        get { return newGameFlag; }
        set { newGameFlag = value; }
    }

	public UIPanel _mainView;
    public GameObject _mapObjs;
    public UIPanel _aboutView;
	public GameObject _stageView;
	public UIPanel _boostView;
	public UIPanel _chapterView;
	public GameObject _stagePassView;
	public UIPanel _globalScoresView;
	public UIPanel _moreAppView;
	public UIPanel _gameOverView;
    public GameObject _gameView;
    public GameObject _splashView;
    public GameObject _stageVector;
    public GameObject mapDeepBgObject;
    public GameObject mapCreatureObject;
    public GameObject _cameraMask;

	/// <summary>
	/// The target of the current or last switch. CurrentView returns it, so during a fade it
	/// already reports the incoming view.
	/// </summary>
	private int _pendingView = 0;
    private static UIManager _instance;
    private int _currentWindowState = 0;
    private GameObject _uiRoot;
    private Camera _camera;
    private UICamera _uiCamera;
	
	private bool _tweenToNextStageFlag = false;
	private int launchCheckDailyBonus;
    // Use this for initialization
    void Start()
    {
        // This needs a scene object named UI2DRoot with a child named Camera carrying both Camera
        // and UICamera.
        _uiRoot = GameObject.Find("UI2DRoot");
        _camera = (Camera)_uiRoot.transform.FindChild("Camera").
            GetComponent(typeof(Camera));
        _uiCamera = (UICamera)_uiRoot.transform.FindChild("Camera").
            GetComponent(typeof(UICamera));
        _instance = this;

        _camera.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Setting this keeps OnCameraFadeOutComplete from doing main-map work when the first
        // splash fade ends.
        _pendingView = VIEW_SPLASH;
        ShowViewEx(VIEW_SPLASH);
        
        Debug.Log("UImanager  iTween color TO");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public UICamera GetUICamera()
    {
        return _uiCamera;
    }

    public static UIManager GetInstance()
    {
        return _instance;
    }

    public Camera GetCamera()
    {
        return _camera;
    }

    public void OnGameTweenComplete()
    {
        Debug.Log("OnGameTweenComplete  start");
    }

	/// <summary>
	/// Deactivates and parks every view. _mainView stays active here; only its map background
	/// objects are turned off. Parked views go to multiples of 1136 so they sit off the visible
	/// screen even while active.
	/// </summary>
	private void HideAllViews()
	{
		if(_stageVector != null)
		{
            _stageVector.transform.localPosition = new Vector3(5000f, 5000f, 0f);
			_stageVector.gameObject.active = false;
		}
		if (_splashView != null)
		{
			_splashView.transform.localPosition = new Vector3(0f, -1136f*2, 0f);
			_splashView.gameObject.active = false;
		}
		
		if(_mainView != null)
		{
			_mainView.transform.localPosition = new Vector3(1136f*2, 1136f*2, 0f);
            // HideAllViews expects mapDeepBgObject and mapCreatureObject to be set whenever
            // _mainView is.
            mapDeepBgObject.active = false;
            mapCreatureObject.active = false;
		}
		if(_aboutView != null)
		{
			_aboutView.gameObject.active = false;
			_aboutView.transform.localPosition = new Vector3(1136f, 0f, 0f);
		}
		if(_stageView != null)
		{
			_stageView.gameObject.active = false;
			_stageView.transform.localPosition = new Vector3(-1136f, -1136f, 0f);
			
		}
		if(_gameView != null)
		{
			_gameView.gameObject.active = false;
			_gameView.transform.localPosition = new Vector3(0f, 1136f, 0f);
		}
		if(_boostView != null)
		{
			_boostView.gameObject.active = false;
			_boostView.transform.localPosition = new Vector3(-1136f, 0f, 0f);
		}
		if(_chapterView != null)
		{
			_chapterView.gameObject.active = false;
			_chapterView.transform.localPosition = new Vector3(-1136f*2, 0 , 0);
		}
		if(_stagePassView != null)
		{
			_stagePassView.gameObject.active = false;
			_stagePassView.transform.localPosition = new Vector3(-1136f, -1136f , 0);
		}
		if(_globalScoresView != null)
		{
			_globalScoresView.gameObject.active = false;
			_globalScoresView.transform.localPosition = new Vector3(-1136f, -1136f*2 , 0);
		}
		if(_moreAppView != null)
		{
			_moreAppView.gameObject.active = false;
			_moreAppView.transform.localPosition = new Vector3(-1136f*2, -1136f*2, 0f);
		}
		if(_gameOverView != null)
		{
			_gameOverView.gameObject.active = false;
			_gameOverView.transform.localPosition = new Vector3(-1136f*3, -1136f*2 , 0f);
		}
	}
	
	public void ShowViewEx(int viewIndex)
    {
        // The fade to clear starts first, but the views are swapped in the same call. When this is
        // reached from ShowView, the swap therefore happens while the mask is still opaque.
        iTween.ColorTo(
            _cameraMask.gameObject, iTween.Hash("color", new Color(0f, 0f, 0f, 0f), 
        								"time", _cameraFadeTweenTime,
                                        "onComplete", "OnCameraFadeOutComplete",
                                        "onCompleteTarget", gameObject)
                                        );
        HideAllViews();
		// The vertical position used for the shown view. It is 0 in every case here.
		float _vp = 0;        
		switch(viewIndex)
		{
            case VIEW_STAGE_VECTOR:
                _stageVector.gameObject.active = true;
				_stageVector.transform.localPosition = new Vector3(0f, _vp, 0f);
				
				if(BackgroundPanel.GetInstance() != null)
					BackgroundPanel.GetInstance().ShowMainBg();
				break;
            case VIEW_SPLASH:
                _splashView.gameObject.active = true;
				_splashView.transform.localPosition = new Vector3(0f, 0f, 0f);
				
				if(BackgroundPanel.GetInstance() != null)
					BackgroundPanel.GetInstance().ShowMainBg();
				break;
            case VIEW_MAIN:
                _mainView.gameObject.active = true;
                mapDeepBgObject.active = true;
                mapCreatureObject.active = true;
                _mapObjs.active = true;
				_mainView.transform.localPosition = new Vector3(0f, _vp, 0f);
				
				if(BackgroundPanel.GetInstance() != null)
					BackgroundPanel.GetInstance().ShowMapBg();
				
				if(MapPanel.GetInstance() != null)
				{
					// HighestStage 0 means no stage is cleared, so the map starts at stage 1.
					// Otherwise it goes to the stage after the highest, for example 5 when the
					// highest is 4.
					if(StageManager.HighestStage == 0)
						MapPanel.GetInstance().GoStage(1);
					else
						MapPanel.GetInstance().GoStage(StageManager.HighestStage + 1);
				}
                break;
            case VIEW_GAME:
                _gameView.gameObject.active = true;
			
                // HideAllViews leaves _mainView active, so the game view turns off the main panel
                // and map objects itself.
                _mainView.gameObject.active = false;
                _mapObjs.active = false;
                _gameView.transform.localPosition = new Vector3(0f, 0f, 0f);

                if(StageManager.GetInstance().StageMode == (int)GameMode.One)
				    MusicManager.GetInstance().PlayBGM(1, 36);
                else
                    MusicManager.GetInstance().PlayBGM(2, 100);

				if(BackgroundPanel.GetInstance() != null)
                    BackgroundPanel.GetInstance().ShowGameBg();
				MyUIRoot.GetInstance().ResetGameEnginePos();

                // The game starts at UserManager's stage, which StageVectorClickScript sets before
                // calling ShowView.
                GameView.GetInstance().GameStartFromStage(UserManager.GetInstance().Stage);
                break;
			case VIEW_CHART:
                break;
            case VIEW_ABOUT:
                _aboutView.gameObject.active = true;
                _aboutView.transform.localPosition = new Vector3(0f, _vp, 0f);
				AutoScrollLabel.GetInstance().ScrollFromStart();
                break;
			case VIEW_BOOST:
				_boostView.gameObject.active = true;
				_boostView.transform.localPosition = new Vector3(0f, _vp, 0f);
				break;
			case VIEW_CHAPTER:
				_chapterView.gameObject.active = true;
				_chapterView.transform.localPosition = new Vector3(0f, _vp, 0f);
				
				if(BackgroundPanel.GetInstance() != null)
					BackgroundPanel.GetInstance().ShowMainBg();
				break;
			case VIEW_STAGE_PASS:
				_stagePassView.gameObject.active = true;
				_stagePassView.transform.localPosition = new Vector3(0f, _vp, 0f);
                break;
			case VIEW_GLOBAL_SCORES:
				_globalScoresView.gameObject.active = true;
				_globalScoresView.transform.localPosition = new Vector3(0f, _vp, 0f);
				break;
			case VIEW_MORE_APP:
				_moreAppView.gameObject.active = true;
				_moreAppView.transform.localPosition = new Vector3(0f, _vp, 0f);
				break;
			case VIEW_GAME_OVER:
				_gameOverView.gameObject.active = true;
				_gameOverView.transform.localPosition = new Vector3(0f, _vp, 0f);
				break;
			
			}
	}
	
	public int CurrentView()
	{
		return _pendingView;
	}

    /// <summary>
    /// Called when ShowView's fade to black completes; it performs the actual swap.
    /// </summary>
    public void OnCameraFadeInComplete()
    {
		ShowViewEx(_pendingView);
    }
	
	public bool TweenToNextStageFlag
	{
		get { return _tweenToNextStageFlag; }
		set { _tweenToNextStageFlag = value; }
	}
	
	public void CheckUserNotify()
	{
		Debug.Log("CheckUserNotify   enter");
		
		// Only one window opens per call, checked in order: daily bonus, then the limited offer,
		// then the free spin. None opens while the stage pass view is showing.
		if(DailyBonusManager.GetInstance().HaveBonusItemCanCheck() && MainView.GetInstance().IsStagePassViewShow() == false)
        {
			Debug.Log("CheckUserNotify   ShowDailyBonusWindow");
			MessageWindow.GetInstance().ShowDailyBonusWindow();
		}
		else if(LimitTimeProductManager.GetInstance().IsOfferEnable() && LimitTimeProductManager.GetInstance().OfferNotifyed == false && MainView.GetInstance().IsStagePassViewShow() == false)
		{
			Debug.Log("CheckUserNotify   ShowLimitOfferWindow");
			// The flag is set when the window opens, so the offer is shown only once even if later
			// checks pass.
			LimitTimeProductManager.GetInstance().OfferNotifyed = true;
			MessageWindow.GetInstance().ShowLimitOfferWindow();
		}
        else if (SpinManager.GetInstance().IsFreeSpinReady() && MainView.GetInstance().IsStagePassViewShow() == false)
        {
            Debug.Log("CheckUserNotify   ShowMiikWindow");
            MessageWindow.GetInstance().ShowMiikWindow();
        }
	}
	
    public void OnCameraFadeOutComplete()
    {
        // These run once the main view has faded in. If the stage pass view is up, its star
        // sequence starts now, so the animation plays where it can be seen.
        if (_pendingView == VIEW_MAIN)
        {
            if (MainView.GetInstance().IsStagePassViewShow() == true)
            {
				StagePassPanel.GetInstance().PanelLoaded();
                PlayGameButton.GetInstance().ResetHeartBullet();
            }
			PlayGameButton.GetInstance().LifeHeartFlying = false;

			MapPanel.GetInstance().UpdateAllStageStatus();
			
			CheckUserNotify();
			MainView.GetInstance().ResetPos();
        }
		if (_pendingView == VIEW_MAIN)
		{
            // The map and player marker move to HighestStage+1 when the played stage is at or
            // below the highest cleared stage, or when TweenToNextStageFlag is set. Example:
            // played 6 with highest 5 and the flag off means no move, unless highest is 0, which
            // goes to stage 1.
            if (UserManager.GetInstance().Stage <= StageManager.HighestStage || TweenToNextStageFlag)
			{
				FacebookPlayer.GetInstance().GotoStage(StageManager.HighestStage + 1);
				MapPanel.GetInstance().GoStage(StageManager.HighestStage + 1);
			}
			else if(StageManager.HighestStage == 0)
			{
				FacebookPlayer.GetInstance().GotoStage(1);
				MapPanel.GetInstance().GoStage(1);
			}
		}
    }

    public void ShowView(int viewIndex)
    {
        iTween.ColorTo(
            _cameraMask.gameObject, iTween.Hash("color", new Color(0f, 0f, 0f, 1f), "time", _cameraFadeTweenTime,
        								"onComplete", "OnCameraFadeInComplete",
                                        "onCompleteTarget", gameObject)
                                        );
		// The callback reads this later, so a second ShowView before the fade ends replaces the
		// target.
		_pendingView = viewIndex;
		
		// Going to the main view activates its panel as soon as the fade to black starts, before
		// ShowViewEx runs.
		if(_pendingView == VIEW_MAIN)
			_mainView.gameObject.active = true;	
        // hide any showing windows
        FacebookLeaderboardPannel.GetInstance().HideWindow();
    }
}
