/*
 * Shows the local player's avatar on the stage map. Start restores the saved name and profile
 * picture from PlayerPrefs, the first Update places the avatar beside the highest reached stage,
 * and GotoStage tweens it to another stage. When that tween ends during a next-stage transition,
 * UnlockStageCo unlocks the next stage. The picture is stored as a base64 PNG string plus width
 * and height keys.
 */
using UnityEngine;
using System.Collections;

public class FacebookPlayer : MonoBehaviour {
	
	/// <summary>
	/// The avatar sits this far left of and below a stage's position; e.g. a stage at (300,100)
	/// puts it at (222,98,-1). Start also sets the ring and particle to local x = X_OFFSET_AMT.
	/// </summary>
	public const int X_OFFSET_AMT=78;
	public const int Y_OFFSET_AMT=2;
	
	private const string PLAYER_NAME_RECORD = "PlayerNameRecord";
	private const string PLAYER_PROFILE_RECORD = "PlayerProfileRecord";
	
	public static FacebookPlayer _instance;
	
	public GameObject _playerObj;
	public UILabel _playerName;
	public UITexture _playerIcon;
	public UISprite _defaultIcon;
	public UISprite _ringSprite;
	public ParticleEmitter _stageParticle;
	
	public Material _playerM;
	public Material _playerMDefault;
	
	private string _name;
	private Texture2D _texture;
	
	private const float MOVE_FRAMES=60;
	
	private const float speedFactor=0.2f;
	
	private Vector3 targetPos;
	
	private bool _moving;
	
	private int moveIndex;

	private bool inited=false;
	
	// Use this for initialization
	void Start () {
		_instance=this;
		
		_name=PlayerPrefs.GetString(PLAYER_NAME_RECORD,"You");
		_playerName.text=_name;
		_playerName.text="me";

		_ringSprite.transform.localPosition=new Vector3(X_OFFSET_AMT,_ringSprite.transform.localPosition.y,_ringSprite.transform.localPosition.z);
		_stageParticle.transform.localPosition=new Vector3(X_OFFSET_AMT,
				_stageParticle.transform.localPosition.y,
				_stageParticle.transform.localPosition.z);
		
		ReadTexture();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once, on the first frame; the inited flag keeps it from overriding later
		// placements.
		if(!inited)
		{
			inited=true;
			
			Vector3 stagePos=MapPanel.GetInstance().GetStagePosition(StageManager.HighestStage);
			_playerObj.transform.localPosition=new Vector3(stagePos.x-X_OFFSET_AMT,
				stagePos.y-Y_OFFSET_AMT,
				-1.0f);
		}
		
		// Each frame covers speedFactor (20%) of the remaining distance, so 0.8^n of it remains
		// after n frames (about 1% after 20). On the 61st frame moveIndex passes MOVE_FRAMES and
		// the avatar snaps to targetPos.
		if(_moving)
		{
			Debug.Log("FacebookPlayer moving");
			moveIndex++;
			if(moveIndex>MOVE_FRAMES)
			{
				_moving=false;
				_playerObj.transform.localPosition=targetPos;
			}else{
				Vector3 delta=targetPos-_playerObj.transform.localPosition;
				delta*=speedFactor;
				
				_playerObj.transform.localPosition+=delta;
			}
		}
	}
	
    public static FacebookPlayer GetInstance()
    {
        return _instance;
    }
	
	/// <summary>
	/// Instant placement: stages above MapPanel.STAGE_NUM clamp to the last one, and the ring and
	/// particle are hidden and stay hidden, as nothing here turns them back on.
	/// </summary>
	public void SetToStagePosIm(int targetStage)
	{
		Debug.Log("FacebookPlayer  SetToStagePosIm  enter stage="+targetStage);
		
		if(targetStage>MapPanel.STAGE_NUM)
		{
			targetStage=MapPanel.STAGE_NUM;
		}
		
		Vector3 stagePos=MapPanel.GetInstance().GetStagePosition(targetStage);
				
		_ringSprite.gameObject.active=false;
		_stageParticle.gameObject.active=false;
		
		_playerObj.transform.localPosition=new Vector3(stagePos.x-X_OFFSET_AMT,stagePos.y-Y_OFFSET_AMT,-1.0f);
	}
	
	private float tweenTime=2.0f;
	
	public void GotoStage(int targetStage)
	{
		Debug.Log("FacebookPlayer  GotoStage  enter  targetStage="+targetStage);
		
		// The move goes ahead if the next stage is unlocked, TweenToNextStageFlag is set, or
		// HighestStage is 0 or less; otherwise it returns without moving.
		if(StageManager.StageLocked(StageManager.HighestStage+1) && !UIManager.GetInstance().TweenToNextStageFlag && StageManager.HighestStage>0)
        {
			return;
		}
		
		if(targetStage>MapPanel.STAGE_NUM)
		{
			targetStage=MapPanel.STAGE_NUM;
		}
		
		Vector3 stagePos=MapPanel.GetInstance().GetStagePosition(targetStage);
		
		_ringSprite.gameObject.active=false;
		_stageParticle.gameObject.active=false;
		
		// Local-space spring tween over tweenTime seconds; iTween then calls
		// GotoStageTweenComplete on this GameObject, which shows the ring and particle again.
		iTween.MoveTo(_playerObj,
			iTween.Hash("position",new Vector3(stagePos.x-X_OFFSET_AMT,
						stagePos.y-Y_OFFSET_AMT,-1.0f),
					"time",tweenTime,
					"easetype",iTween.EaseType.spring,
					"islocal",true,
                    "onComplete", "GotoStageTweenComplete",
                    "onCompleteTarget", gameObject));
		
	}

    void GotoStageTweenComplete()
    {
		_ringSprite.gameObject.active=true;
		_stageParticle.gameObject.active=true;
		
        if (UIManager.GetInstance().TweenToNextStageFlag)
        {
			StartCoroutine("UnlockStageCo");
			
			ParseConnection.GetInstance().UploadRecordToServerById();
		}
    }
	/// <summary>
	/// Every step targets stage HighestStage+1; the unlock particle spawns 0.1 in front of that
	/// stage's object.
	/// </summary>
	private IEnumerator UnlockStageCo()
    {
		StageManager.SetStageLocked(StageManager.HighestStage+1,false);
		LimitTimeProductManager.GetInstance().CheckLimitOffer(StageManager.HighestStage+1);
		MapPanel.GetInstance().UpdateStageStatus(StageManager.HighestStage+1);
		GameObject effObj=(GameObject)GameObject.Instantiate(
					StagePassPanel.GetInstance().stageUnlockParticlePrefab);
	    effObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GameObject targetObj=MapPanel.GetInstance().GetStageObject(StageManager.HighestStage+1);
	    effObj.transform.position = new Vector3(targetObj.transform.position.x, targetObj.transform.position.y, targetObj.transform.position.z - 0.1f);
				
		// If a boost message is shown, the coroutine stops here and leaves TweenToNextStageFlag
		// set; otherwise, after 0.6 s, it clears the flag and opens the stage view.
		if(!GameBottomBannerView.GetInstance().DisplayBoostUnlockMessage(StageManager.HighestStage+1))
        {
			yield return new WaitForSeconds(0.6f);
			
			UIManager.GetInstance().TweenToNextStageFlag = false;
            MainView.GetInstance().ShowStageView();
		}
	}
	
	private void MoveTo(Vector3 t)
	{
		_moving=true;
		targetPos=t;
		moveIndex=0;
	}
	
	public string PlayerName{
		get{
			return _name;
		}
	}
	
	public void SetPlayerName(string name)
	{
		PlayerPrefs.SetString(PLAYER_NAME_RECORD,name);
		PlayerPrefs.Save();
		
		_name=name;
		_playerName.text=_name;
	}
	
	public void SetPlayerTexture(Texture2D tex)
	{	  
		
		// A null texture leaves the icon and saved picture unchanged.
		if(tex==null)
		{
			return ;
		}
		
		_texture=tex;
		
		_playerIcon.material=_playerM;
		
		_playerIcon.material.mainTexture=tex;
		
		_playerIcon.alpha=1.0f;
		_defaultIcon.alpha=0.0f;

		
		SaveTexture();
		
		Debug.Log("SetPlayerTexture  leave");
	}
	
	public bool HavePlayerTexture()
	{
		string base64String=PlayerPrefs.GetString(PLAYER_PROFILE_RECORD,null);
		if(base64String==null||base64String.Equals(string.Empty))
		{
			return false;
		}
		
		return true;
		
	}
	
	/// <summary>
	/// Needs _texture set and readable; the size goes under the key plus _w and _h.
	/// </summary>
	private void SaveTexture()
	{
		//texture enocde to png
		byte[] texturePNGEncoded=_texture.EncodeToPNG();
		
		//convert to base64 string
        string base64_texture = System.Convert.ToBase64String(texturePNGEncoded);
		
		PlayerPrefs.SetString(PLAYER_PROFILE_RECORD,base64_texture);
		
		PlayerPrefs.SetInt(PLAYER_PROFILE_RECORD+"_w",_texture.width);
		PlayerPrefs.SetInt(PLAYER_PROFILE_RECORD+"_h",_texture.height);
		
		PlayerPrefs.Save();
	}
	private Texture2D ReadTexture()
	{
		string base64String=PlayerPrefs.GetString(PLAYER_PROFILE_RECORD,null);
		
		if(base64String==null||base64String.Equals(string.Empty))
		{
			_playerIcon.material=_playerMDefault;
			
			_playerIcon.alpha=0.0f;
			_defaultIcon.alpha=1.0f;
			
			return null;
		}
		
		// Missing size keys read as 0; LoadImage resizes the texture to the PNG's own size anyway.
		int w=PlayerPrefs.GetInt(PLAYER_PROFILE_RECORD+"_w");
		int h=PlayerPrefs.GetInt(PLAYER_PROFILE_RECORD+"_h");
		
		//convert to byte array
		byte [] bData= System.Convert.FromBase64String(base64String);
		
	    //Prepare Texture
	    Texture2D  tex = new Texture2D(w,h);
	    
	    //LoadImage
	    tex.LoadImage(bData);
		_texture=tex;

		
		_playerIcon.material=_playerM;
		
		_playerIcon.material.mainTexture=tex;
		
		_playerIcon.alpha=1.0f;
		_defaultIcon.alpha=0.0f;
		
		return tex;
	}
}
