/*
 * Runs the stage-clear result panel. PanelPreload resets the panel for a new result: it greys the
 * three stars, saves the score, sets the next-stage button by game mode and clears the coin count.
 * PanelLoaded then saves the stars earned, refreshes the map and starts the first star's scale-in
 * effect. StageStarScaleFinish advances through the stars with starIndex: each call lights one
 * star, may launch coin bullets and starts the next star's effect. Coins come back through
 * AddRewardCoins, and Update copies rewardCount to the label every frame.
 */
using UnityEngine;

public class StagePassPanel : MonoBehaviour {
	
	/// <summary>
	/// Set in Start, so GetInstance returns null until this panel's Start has run.
	/// </summary>
	private static StagePassPanel _instance;
	
	//============================================================			
	//Animation elems
	public UISprite _star1;
	public UISprite _star2;
	public UISprite _star3;
	public GameObject starParticlePrefab;
	
	public UILabel _stageScoreLabel;
	public UILabel _highScoreLabel;
	
	public UISprite _newRecordSprite;
	public UISprite _nextStageButton;
    public UISprite _nextStageButtonText;
	public UILabel _newRecordLabel;
	//============================================================
	
	public UILabel _rewardLabel;
	public UISprite _rewardCoinSprite;
	/// <summary>
	/// Coins credited while this result is shown. PanelPreload sets it to zero, AddRewardCoins
	/// raises it, and Update displays it.
	/// </summary>
	int rewardCount = 0;
	public GameObject _coinsRewardPrefab;
	
	public GameObject stageUnlockParticlePrefab;
	
	/// <summary>
	/// Which star, 1 to 3, the next StageStarScaleFinish call lights. PanelLoaded sets it to 1, and
	/// it only grows when another star's scale-in effect is spawned.
	/// </summary>
	int starIndex;
	/// <summary>
	/// The stage's star count from before this run. It must be read before SetStageStars overwrites
	/// it. Star n pays coins only when prevStars &lt; n, so stars earned again on a replay give
	/// nothing.
	/// </summary>
	int prevStars;
	
	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	
	// Update is called once per frame
	void Update () {
		// The label is refreshed every frame, so AddRewardCoins only has to change the number.
		_rewardLabel.text = rewardCount.ToString();
	}
	
	/// <summary>
	/// Every coin bullet is parented to this panel and named coinsRBullet. While FindChild still
	/// finds one among the direct children, the button state is left alone. Once none is found, the
	/// next-stage button and its text are turned on.
	/// </summary>
	public void AddRewardCoins(int c)
	{
		rewardCount += c;
		
		if(transform.FindChild("coinsRBullet") == null)
		{
			_nextStageButton.gameObject.active = true;
			_nextStageButtonText.gameObject.active = true;
		}
	}
	
	public void PanelPreload()
	{
		// Dim grey marks a star as not yet earned. StageStarScaleFinish turns each earned star
		// white.
		_star1.color = new Color(.4f, .4f, .4f, 1f);
		_star2.color = new Color(.4f, .4f, .4f, 1f);
		_star3.color = new Color(.4f, .4f, .4f, 1f);
		
        StageManager.SetStageScore(UserManager.GetInstance().Stage,  GameView.GetInstance().Score);
		
        // In GameMode.One the button and its text show at once. Other modes hide them until the
        // coins have landed, or until PanelLoaded finds that no new stars were earned.
        if(StageManager.GetInstance().StageMode == (int)GameMode.One)
            _nextStageButton.gameObject.active = true;
        else
            _nextStageButton.gameObject.active = false;

        if (StageManager.GetInstance().StageMode == (int)GameMode.One)
            _nextStageButtonText.gameObject.active = true;
        else
            _nextStageButtonText.gameObject.active = false;

		rewardCount = 0;		
	}
	
	public void PanelLoaded()
	{
		if(GameView.GetInstance().Score == StageManager.StageScore(UserManager.GetInstance().Stage))
		{
		}
		
		// Read before the next line stores this run's stars, which would replace the old value.
		prevStars = StageManager.StageStars(UserManager.GetInstance().Stage);
		
		StageManager.SetStageStars(UserManager.GetInstance().Stage, GameTopBannerView.GetInstance().GetStageStars());
		
		// No new stars means no coin bullets will spawn, so the button is shown here instead of
		// waiting on AddRewardCoins. Example: prevStars 2, earned 2 shows the button now, while
		// earned 3 leaves it to the star-3 coins.
		if(GameTopBannerView.GetInstance().GetStageStars() <= prevStars)
		{
			_nextStageButton.gameObject.active = true;
            _nextStageButtonText.gameObject.active = true;
        }
		
		// The current stage and the one after it are both refreshed, so a stage this result
		// unlocks is redrawn on the map.
		MapPanel.GetInstance().UpdateStageStatus(UserManager.GetInstance().Stage);
		MapPanel.GetInstance().UpdateStageStatus(UserManager.GetInstance().Stage + 1);
		
        // With zero stars no effect is spawned, so the StageStarScaleFinish chain never starts and
        // all stars stay grey.
        starIndex = 1;
		if(GameTopBannerView.GetInstance().GetStageStars() >= 1)
		{
			GameObject starPrefab = (GameObject)Instantiate(GameEngine.GetInstance().starScaleInPrefab);
			starPrefab.transform.parent = _star1.transform.parent;
			starPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
			StarScaleInEffect seScript = (StarScaleInEffect)starPrefab.GetComponent(typeof(StarScaleInEffect));
            seScript.TargetScale = _star1.transform.localScale;
			// The effect sits at the star's x and y with z lowered by 0.1, so it overlays the star
			// sprite.
			starPrefab.transform.localPosition = new Vector3(_star1.transform.localPosition.x, _star1.transform.localPosition.y, _star1.transform.localPosition.z - 0.1f);
		}
	}
	
    /// <summary>
    /// Each branch lights star starIndex and plays the spark sound. If the earned count reaches the
    /// next star, it spawns that star's effect and increments starIndex. Example with 2 stars: the
    /// first call lights star 1, spawns star 2's effect and sets starIndex to 2. The second call
    /// lights star 2 and stops, because 2 &lt; 3.
    /// </summary>
    public void StageStarScaleFinish()
    {
        if(starIndex == 1)
        {
            _star1.spriteName = "BigStar";
            _star1.color = new Color(1f,1f,1f,1f);
            GameObject starParticle1 = (GameObject)Instantiate(starParticlePrefab);
            starParticle1.transform.parent = _star1.transform.parent;
            starParticle1.transform.localScale = new Vector3(1f, 1f, 1f);
            // The particle is placed 100 units lower in z than the star, further than the 0.1 used
            // by the scale-in effect.
            starParticle1.transform.localPosition = new Vector3(_star1.transform.localPosition.x, _star1.transform.localPosition.y, _star1.transform.localPosition.z - 100f);
			MusicManager.GetInstance().PlaySE(7, 100, (int)GameObjectSoundTag.ClassicSpark);
			
			// Coins are paid only outside GameMode.One and only for a star not held before. Star 1
			// sends 5 bullets, star 2 sends 10 and star 3 sends 20.
			if(StageManager.GetInstance().StageMode != (int)GameMode.One && prevStars < 1)
			{
				// create coinRewardsBullet
				for(int i = 0; i < 5; i ++)
				{
					GameObject go = (GameObject)Instantiate(_coinsRewardPrefab);
					go.transform.parent = gameObject.transform;
					go.transform.localPosition = _star1.transform.localPosition;
					go.name = "coinsRBullet";
					JMRewardCoinsBullet rb = (JMRewardCoinsBullet)go.GetComponent(typeof(JMRewardCoinsBullet));
					// Each bullet gets a different delay value, 1 up to the bullet count, and all
					// bullets fly toward the reward coin sprite.
					rb.SetDelayFrames(i + 1);
					rb.SetTargetObj(_rewardCoinSprite.gameObject);
				}
			}
			
	        if(GameTopBannerView.GetInstance().GetStageStars() >= 2)
	        {
	            GameObject starPrefab = (GameObject)Instantiate(GameEngine.GetInstance().starScaleInPrefab);
	            starPrefab.transform.parent = _star2.transform.parent;
	            starPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
	            StarScaleInEffect seScript = (StarScaleInEffect)starPrefab.GetComponent(typeof(StarScaleInEffect));
	            seScript.TargetScale = _star2.transform.localScale;
	            starPrefab.transform.localPosition = new Vector3(_star2.transform.localPosition.x, _star2.transform.localPosition.y, _star2.transform.localPosition.z - 0.1f);
				starIndex ++;
	        }
		}
        else if(starIndex == 2)
        {
            _star2.spriteName = "BigStar";
            _star2.color = new Color(1f,1f,1f,1f);
            GameObject starParticle2 = (GameObject)Instantiate(starParticlePrefab);
            starParticle2.transform.parent = _star1.transform.parent;
            starParticle2.transform.localScale = new Vector3(1f, 1f, 1f);
            starParticle2.transform.localPosition = new Vector3(_star2.transform.localPosition.x, _star2.transform.localPosition.y, _star2.transform.localPosition.z - 100f);
			MusicManager.GetInstance().PlaySE(7, 100, (int)GameObjectSoundTag.ClassicSpark);
			
			if(StageManager.GetInstance().StageMode != (int)GameMode.One && prevStars < 2)
			{
				// create coinRewardsBullet
				for(int i = 0; i < 10; i ++)
				{
					GameObject go = (GameObject)Instantiate(_coinsRewardPrefab);
					go.transform.parent = gameObject.transform;
					go.transform.localPosition = _star2.transform.localPosition;
					go.name = "coinsRBullet";
					JMRewardCoinsBullet rb = (JMRewardCoinsBullet)go.GetComponent(typeof(JMRewardCoinsBullet));
					rb.SetDelayFrames(i + 1);
					rb.SetTargetObj(_rewardCoinSprite.gameObject);
				}
			}
			
	        if(GameTopBannerView.GetInstance().GetStageStars() >= 3)
	        {
	            GameObject starPrefab = (GameObject)Instantiate(GameEngine.GetInstance().starScaleInPrefab);
	            starPrefab.transform.parent = _star3.transform.parent;
	            starPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
	            StarScaleInEffect seScript = (StarScaleInEffect)starPrefab.GetComponent(typeof(StarScaleInEffect));
	            seScript.TargetScale = _star3.transform.localScale;
	            starPrefab.transform.localPosition = new Vector3(_star3.transform.localPosition.x, _star3.transform.localPosition.y, _star3.transform.localPosition.z - 0.1f);
	            starIndex ++;
	        }
        }
        else if(starIndex == 3)
        {
            // The last star: it lights and may pay 20 bullets, with no further star to chain to.
            _star3.spriteName = "BigStar";
            _star3.color = new Color(1f,1f,1f,1f);
            GameObject starParticle3 = (GameObject)Instantiate(starParticlePrefab);
            starParticle3.transform.parent = _star1.transform.parent;
            starParticle3.transform.localScale = new Vector3(1f, 1f, 1f);
            starParticle3.transform.localPosition = new Vector3(_star3.transform.localPosition.x, _star3.transform.localPosition.y, _star3.transform.localPosition.z - 100f);
			MusicManager.GetInstance().PlaySE(7, 100, (int)GameObjectSoundTag.ClassicSpark);
			
			if(StageManager.GetInstance().StageMode != (int)GameMode.One && prevStars < 3)
			{
				// create coinRewardsBullet
				for(int i = 0; i < 20; i ++)
				{
					GameObject go = (GameObject)Instantiate(_coinsRewardPrefab);
					go.transform.parent = gameObject.transform;
					go.transform.localPosition = _star3.transform.localPosition;
					go.name = "coinsRBullet";
					JMRewardCoinsBullet rb = (JMRewardCoinsBullet)go.GetComponent(typeof(JMRewardCoinsBullet));
					rb.SetDelayFrames(i + 1);
					rb.SetTargetObj(_rewardCoinSprite.gameObject);
				}
			}
        }
    }
	
	public static StagePassPanel GetInstance()
	{
		return _instance;
	}
}
