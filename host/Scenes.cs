/*
 * Turns the two scene texts below into live objects. Build picks a text by level. Add creates the
 * objects line by line with their scripts and defers every field=value word. Set applies those
 * words once all objects exist. A last pass fills each public field that is still empty by name,
 * through Ref, Near, Below and Collect. For any level but 0, Build then lays out the stage grid,
 * blacks out the camera mask, gives FacebookPlayer its materials and adds CloseAtStart, which
 * turns the "~" objects off when it starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Builds the two scenes from the game's own scripts. A scene is written one object a line,
/// nested by indentation: "name: Script Script field=value". A leading "-" builds the object
/// inactive (a prefab, or a window its script shows); "~" starts it with the scene and closes it
/// at the end of the first frame (a panel whose scripts others call before it first shows);
/// "N*" repeats the object and its children with # = 1..N. Then every public field still empty
/// is wired to the nearest object named like the field (an array: the objects below it, or below
/// the script); a component field with no such object takes the nearest ancestor's.
/// </summary>
static class Scenes
{
	/// <summary>
	/// Level 0: a single root whose logoDotPrefab field names the inactive LogoDot object that
	/// follows it.
	/// </summary>
	const string Logo = @"
FireLogo: FireLogo logoDotPrefab=LogoDot
-LogoDot: DotMoveTo ParticleEmitter minEmission=20 maxEmission=30";

	/// <summary>
	/// Every other level. Indentation is one space per level; a line with no colon, such as "Main
	/// Camera", is an object with no scripts.
	/// </summary>
	const string Main = @"
Managers: UserManager StageManager LifeManager MusicManager DailyBonusManager IAPConnection MyParseInitializeBehaviour ParseConnection ShareManager UserRewardManager UserProfileImageManager AdBannerManager TrainingManager PureMVCMain FacebookURLReceiver
Main Camera
UI2DRoot: MyUIRoot
 Camera: Camera UICamera
 BackgroundPanel: BackgroundPanel
  mainBg: UISprite
  mapBg: UISprite
  gameBg: UISprite
 gameEngineObj: GameEngine
  cube: UISprite GameCube
 _cameraMask: UISprite
 _splashView: UIPanel
  StoreBackButton: UIButtonSplash StoreBackButton
   Background: UISprite
 _aboutView: UIPanel
  AboutBackButton: UISprite AboutBackButton
  creditsPanel: UIPanel
   AutoScrollLabel: UILabel AutoScrollLabel
 _boostView: UIPanel
  BoostPanel: BoostPanel
   4*switch#: UISprite SwitchClick index=#
   totalPriceLabel: UILabel
 _stageView
 _stageVector
 _chapterView: UIPanel
 _stagePassView
 _globalScoresView: UIPanel
 _moreAppView: UIPanel
 _gameOverView: UIPanel
 mapDeepBgObject
 mapCreatureObject
 _mainView: UIPanel MainView
  _mapObjs
   MapPanel: MapPanel
    StageTopGrid: StageTopGridScript
     stagesRoot: UIGrid StageVectorDragScript
      195*stage#: StageVectorClickScript
       stageLabel: UILabel
       stageBg: UISprite
       3*star#: UISprite
    RoadBlockManager: RoadBlockManager
     3*roadBlock#: UISprite RoadBlockItemClick _blockIndex=#
    FacebookPlayer: FacebookPlayer
     _playerObj
      _playerName: UILabel
      _playerIcon: UITexture
      _defaultIcon: UISprite
      _ringSprite: UISprite
      _stageParticle: ParticleEmitter
  ~stagePanelObj: StageDescPanel
   stageLabel: UILabel
   StageTargetObj: StageTargetObj
    targetLabel: UILabel
   JMBoosterPanel: JMBoosterPanel
    4*booster#Script: UISprite JMBoosterItemScript bIndex=#
     background: UISprite
     numIcon: UISprite
     duihao: UISprite
   PlayGameButton: UISprite PlayGameButton
    heartSprite: UISprite
  ~stagePassPanelObj: StagePassPanel
   3*_star#: UISprite
   _stageScoreLabel: UILabel
   _highScoreLabel: UILabel
   _newRecordSprite: UISprite
   _nextStageButton: UISprite NextStageButton
   _nextStageButtonText: UISprite
   _newRecordLabel: UILabel
   _rewardLabel: UILabel
   _rewardCoinSprite: UISprite
  SpinManager: UISprite SpinManager UIButtonMessage target=MessageWindow functionName=ShowMiikWindow
   _iconButtonLabel: UILabel
   freeSprite: UISprite
  LimitTimeProductManager: LimitTimeProductManager
   iconObj: UISprite UIButtonMessage target=MessageWindow functionName=ShowLimitOfferWindow
   timeLabel: UILabel
  JMColumButton: JMColumButton
   button1Obj
    JMPurchase1YuanButton: UISprite JMPurchase1YuanButton
   button2Obj
    JMPurchaseDiamondButton: UISprite JMPurchaseDiamondButton
   button3Obj
    JMFirstPurchaseButton: UISprite JMFirstPurchaseButton
   button4Obj
    StoreEnableButton: UISprite StoreEnableButton
  JMDailyBonusButton: UISprite JMDailyBonusButton
  JMPurchaseCoinsButton: UISprite JMPurchaseCoinsButton
  AddCoinsButton: UISprite AddCoinsButton
  JMSupportUsButton: UISprite JMSupportUsButton
  JMFacebookButton: UISprite JMFacebookButton
  JMMessageButton: UISprite JMMessageButton
  JMFacebookInviteButton: UISprite JMFacebookInviteButton
  ShareButtonClickScript: UISprite ShareButtonClickScript shareType=SHARE_1YUAN_BONUS
  FacebookLeaderboardPannel: UIPanel FacebookLeaderboardPannel
   FacebookLoginButton: FacebookLoginButton
    Sprite (facebookLoginButton): UISprite
    Sprite (facebookIcon): UISprite
   InviteButton: UISprite InviteButton
   InviteRewardButton: UISprite InviteRewardButton
   itemsRoot: UIGrid
 _gameView: GameView
  topBanner: GameTopBannerView
  bottomBanner: GameBottomBannerView
  propsPanel: GamePropsPanel
   5*prop#Button: UISprite PropsButtonScript propButtonIndex=#
    prop#InnerObj
    prop#Coins: UISprite
    prop#PriceLabel: UILabel
    prop#LockSprite: UISprite
    prop#NumBg: UISprite
    prop#NumLabel: UILabel
    prop#Bg: UISprite
   collapseButton: UISprite GamePropsPanelCollapseButton
  GameHelpButton: UISprite GameHelpButton
 MessageWindow: MessageWindow
  -messageWindow
   messageLabel: UILabel
   MessageOKButton: UISprite MessageOKButton
   MessageNOButton: UISprite MessageNOButton
  -purchaseDiamondsWindow: JMPurchaseWindow JMPurchaseDiamondWindow
   6*purchaseItem#
    diamondPack: UISprite JMPurchaseCoinsItemScript
   firstPurchaseItemObj
   itemsGrid: UIGrid
   JMPurchaseBuyButton: UISprite JMPurchaseBuyButton
   JMPurchaseDiamondCloseButton: UISprite JMPurchaseDiamondCloseButton
   StoreRemoveIADButton: UISprite StoreRemoveIADButton
  -purchaseCoinsWindow: JMPurchaseCoinsWindow
   6*purchaseItem#
    coinPack: UISprite JMPurchaseCItemScript
   JMPurchaseCBuyButton: UISprite JMPurchaseCBuyButton
   JMPurchaseCoinsCloseButton: UISprite JMPurchaseCoinsCloseButton
  -purchaseLifeWindow
   JMIncreaseMaxLive: UISprite JMIncreaseMaxLive
   ShareDailyButtonClickScript: UISprite ShareDailyButtonClickScript
    _timeLabel: UILabel
  -boostPurchaseWindow
   BoostPurchaseWindowOKButton: UISprite BoostPurchaseWindowOKButton
   BoostPurchaseWindowCloseButton: UISprite BoostPurchaseWindowCloseButton
  -boostUnlockWindow
   JMBoosterUnlockCloseButton: UISprite JMBoosterUnlockCloseButton
  -dailyBonusWindow
   7*day_#: JMDailyBonusItemScript
    Amount-Label: UILabel
    background: UISprite
    day-Label: UILabel
    buttonBg: UISprite JMDailyBonusClaimButton
    icon: UISprite
    buttonText: UILabel
    hand: UISprite
    claimed: UISprite
    buttonTextSprite: UISprite
   JMDailyBonusCloseButton: UISprite JMDailyBonusCloseButton
   ShareButtonClickScript: UISprite ShareButtonClickScript shareType=SHARE_DAILY_BONUS
  -limitOfferWindow
   limitOfferLabels
    7*n#: UILabel
   limitOfferTimeLabel: UILabel
   JMPurchaseLimitOfferButton: UISprite JMPurchaseLimitOfferButton
   closeButton: UISprite UIButtonMessage target=MessageWindow functionName=CloseLimitOfferWindow
  -miikWindow
   SpinButton: UISprite SpinButton
    _priceIconSprite: UISprite
    _pointerSprite: UISprite
    _buttonLabel: UILabel
    _freeSprite: UISprite
   _closeButtonSprite: UISprite UIButtonMessage target=MessageWindow functionName=CloseMiikWindow
   SpinWindowTimeLabel: UILabel SpinWindowTimeLabel
  -bonusFlashWindow
   bonusFlashIcon: UISprite
   bonusFlashLabel: UILabel
   closeButton: UISprite UIButtonMessage target=MessageWindow functionName=CloseBonusFlashWindow
  -emailWindow
   JMEmailCloseButton: UISprite JMEmailCloseButton
   JMEmailPurchaseIssueButton: UISprite JMEmailPurchaseIssueButton
   JMEmailReportBugButton: UISprite JMEmailReportBugButton
   JMEmailSuggestionButton: UISprite JMEmailSuggestionButton
  -settingWindow
   JMEmailButton: UISprite JMEmailButton
   JMAboutButton: UISprite JMAboutButton
   FacebookLoginButtonClickScript: UISprite FacebookLoginButtonClickScript
  -supportUsWindow
  -facebookMessageWindow
   JMMessageCloseButton: UISprite JMMessageCloseButton
  -firstPurchaseWindow
   JMFirstPurchaseBuyButton: UISprite JMFirstPurchaseBuyButton
   JMFirstPurchaseCloseButton: UISprite JMFirstPurchaseCloseButton
   ShareButtonClickScript: UISprite ShareButtonClickScript shareType=SHARE_FIRST_PURCHASE
  -christmasPurchaseWindow
   ShareButtonClickScript: UISprite ShareButtonClickScript shareType=SHARE_CHRISTMAS_PURCHASE
  -firstPurchaseSplashWindow
   JMFirstPurchaseSplashCloseButton: UISprite JMFirstPurchaseSplashCloseButton
  -christmasPurchaseSplashWindow
  -friendAppRequestWindow
   friendAppRequestLabel: UILabel
   FriendAppRequestOKButton: UISprite FriendAppRequestOKButton
   FriendAppRequestNOButton: UISprite FriendAppRequestNOButton
  -pauseWindow
  -reviewWindow
   ReviewWindowOKButton: UISprite ReviewWindowOKButton
   ReviewWindowLaterButton: UISprite ReviewWindowLaterButton
   ReviewWindowNeverButton: UISprite ReviewWindowNeverButton
  -dialogWindow
   GetCoinsYES: UISprite GetCoinsYES
   GetCoinsNO: UISprite GetCoinsNO
 UIManager: UIManager
-buyBoosterWindowPrefab: JMBuyBoosterWindow
 _descLabel: UILabel
 _boosterIconSprite: UISprite
 _amountLabel: UILabel
 _priceLabel: UILabel
 _priceIcon: UISprite
 buyButton: UISprite UIButtonMessage target=buyBoosterWindowPrefab functionName=NotifyBuyButtonClicked
 closeButton: UISprite UIButtonMessage target=MessageWindow functionName=CloseBuyBoosterWindow
-starScaleInPrefab: UISprite StarScaleInEffect
-_coinsRewardPrefab: UISprite JMRewardCoinsBullet
-starParticlePrefab: ParticleEmitter CFX_Demo_RandomDir
-stageUnlockParticlePrefab: ParticleEmitter
-scoreItemPrefab: UISprite FriendScoreItemScript
 nameLabel: UILabel
 stageLabel: UILabel
 iconObj
  friendIcon: UITexture
-inviteItemPrefab: UISprite FriendScoreItemScript noScore=true
 nameLabel: UILabel
 inviteButton: UISprite
 iconObj
  friendIcon: UITexture
-friendIconPrefab: FriendIconItemScript
 Texture: UITexture
-propBulletPrefab: UISprite RotateMyself PropBulletScript speed=360
-pumpkinBulletPrefab: UISprite PumpkinBulletScript";

	/// <summary>The scene builder Application.LoadLevel hands its level to.</summary>
	public static void Build(int level)
	{
		// Blank lines are dropped, so the leading newline of each text adds no object.
		string[] lines = (level == 0 ? Logo : Main).Split('\n').Where(l => l.Trim() != "").ToArray();
		// Field settings wait here until every object is built, so a value such as
		// target=MessageWindow can name an object that appears later in the text.
		List<KeyValuePair<GameObject, string>> sets = new List<KeyValuePair<GameObject, string>>();
		// Gathers the "~" objects for CloseAtStart.
		List<GameObject> closing = new List<GameObject>();
		// Each call builds one top-level line with all of its subtree and returns the index of the
		// next top-level line.
		for (int i = 0; i < lines.Length; )
			i = Add(lines, i, null, "", sets, closing);
		foreach (KeyValuePair<GameObject, string> s in sets)
			Set(s.Key, s.Value);
		// Works on a copied array of the objects. GetFields yields public fields only, and the
		// static ones are skipped. Value-type fields are never null, and fields already given a
		// value by Set or an initializer are left alone. Ref returns null for types that are not
		// engine objects, so a field of such a type stays empty.
		foreach (GameObject go in Engine.Objects.ToArray())
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				foreach (FieldInfo f in mb.GetType().GetFields())
					if (!f.IsStatic && f.GetValue(mb) == null)
						f.SetValue(mb, Ref(f.FieldType, f.Name, go));
		if (level == 0)
			return;
		// Stages go in rows of five, 100 apart across and 60 apart upwards. Stage index 7 lands at
		// ((7 % 5) - 2) * 100 = 0 and 7 * 60 = 420; index 0 lands at (-200, 0).
		Transform stages = Near("stagesRoot", null).transform;
		for (int i = 0; i < stages.childCount; i++)
			stages.GetChild(i).localPosition = new Vector3((i % 5 - 2) * 100f, i * 60f, 0f);
		// The mask starts fully opaque black.
		Near("_cameraMask", null).GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 1f);
		FacebookPlayer player = Near("FacebookPlayer", null).GetComponent<FacebookPlayer>();
		// FacebookPlayer gets two separate material instances built from the same shader.
		player._playerM = new Material(Shader.Find("Unlit/Transparent Colored"));
		player._playerMDefault = new Material(Shader.Find("Unlit/Transparent Colored"));
		// Created after every other object, and handed the list of "~" objects that Add recorded.
		new GameObject("CloseAtStart").AddComponent<CloseAtStart>().panels = closing;
	}

	/// <summary>Builds line i (repeated when it says N*) with its children; returns the line after them.</summary>
	static int Add(string[] lines, int i, Transform parent, string n, List<KeyValuePair<GameObject, string>> sets, List<GameObject> closing)
	{
		// Depth is the count of leading spaces. The subtree runs up to the first later line that
		// is indented no deeper, and end marks that line.
		int depth = lines[i].Length - lines[i].TrimStart().Length;
		int end = i + 1;
		while (end < lines.Length && lines[end].Length - lines[end].TrimStart().Length > depth)
			end++;
		// The groups are the "-" or "~" prefix, the optional repeat count, the name up to the
		// colon, and the rest. For "4*switch#: UISprite SwitchClick index=#" this gives count 4,
		// the names switch1 to switch4 and index=1 to index=4.
		Match m = Regex.Match(lines[i].Trim(), @"^([-~]?)(?:(\d+)\*)?([^:]+):?(.*)$");
		int count = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
		for (int k = 1; k <= count; k++)
		{
			// An unrepeated line passes on its parent's index, so children such as prop#InnerObj
			// under 5*prop#Button become prop1InnerObj to prop5InnerObj. Top-level lines get "" as
			// their index.
			string index = m.Groups[2].Success ? k.ToString() : n;
			GameObject go = new GameObject(m.Groups[3].Value.Trim().Replace("#", index));
			// "-" objects start inactive; "~" objects start active and are also recorded for
			// closing.
			go.active = m.Groups[1].Value != "-";
			if (m.Groups[1].Value == "~")
				closing.Add(go);
			if (parent != null)
				go.transform.parent = parent;
			// Words with "=" are deferred to Set. Every other word is a script type, looked up
			// first in the game's assembly, then in UIWidget's assembly, then in that assembly
			// with "UnityEngine." put in front. A name found in none of these throws.
			foreach (string word in m.Groups[4].Value.Replace("#", index).Split(' ', StringSplitOptions.RemoveEmptyEntries))
				if (word.Contains('='))
					sets.Add(new KeyValuePair<GameObject, string>(go, word));
				else
					go.AddComponent(typeof(UIManager).Assembly.GetType(word) ?? typeof(UIWidget).Assembly.GetType(word)
						?? typeof(UIWidget).Assembly.GetType("UnityEngine." + word) ?? throw new ArgumentException("no script " + word));
			// Children are built again inside each repetition, so every copy gets its own subtree
			// with its own index.
			for (int j = i + 1; j < end; )
				j = Add(lines, j, go.transform, index, sets, closing);
		}
		return end;
	}

	/// <summary>Sets "field=value" on the first component of go that has the field.</summary>
	static void Set(GameObject go, string word)
	{
		// Splits at the first "=" only, so the value may itself contain "=".
		string[] fv = word.Split('=', 2);
		foreach (Component c in go.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(fv[0]);
			if (f == null)
				continue;
			Type t = f.FieldType;
			// Enums are parsed by member name, as in shareType=SHARE_DAILY_BONUS. Engine-object
			// fields resolve the value as an object name searched from go. Everything else is
			// converted with the invariant culture, so speed=360 gives 360 and noScore=true gives
			// true.
			f.SetValue(c, t.IsEnum ? Enum.Parse(t, fv[1]) : typeof(UnityEngine.Object).IsAssignableFrom(t) ? Ref(t, fv[1], go)
				: Convert.ChangeType(fv[1], t, CultureInfo.InvariantCulture));
			return;
		}
		// Reached only when no component of go declares a public field of that name.
		throw new ArgumentException(go.name + " has no field " + fv[0]);
	}

	/// <summary>The object (or its component of type t) nearest to from that is named name.</summary>
	static object Ref(Type t, string name, GameObject from)
	{
		// An array of components collects every matching component below the object named like the
		// field, or below from when no object has that name. The object searched from is never
		// included itself. Entries come in depth-first order, so 195 stage objects yield their
		// StageVectorClickScript components from stage1 upward.
		if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()))
		{
			List<Component> list = new List<Component>();
			Collect((Near(name, from) ?? from).transform, t.GetElementType(), list);
			Array a = Array.CreateInstance(t.GetElementType(), list.Count);
			Array.Copy(list.ToArray(), a, list.Count);
			return a;
		}
		if (!typeof(UnityEngine.Object).IsAssignableFrom(t))
			return null;
		GameObject go = Near(name, from);
		// When a GameObject is wanted, a missing name simply yields null. When a component is
		// wanted and the name exists, the result is that object's component of type t, which may
		// be null.
		if (t == typeof(GameObject) || go != null)
			return t == typeof(GameObject) ? go : go.GetComponent(t);
		// With no object of that name, the walk starts at from itself and goes up through its
		// parents, taking the first component of type t it finds.
		for (Transform p = from.transform; p != null; p = p.parent)
			if (p.GetComponent(t) != null)
				return p.GetComponent(t);
		return null;
	}

	/// <summary>The object named name in from's subtree, else in its parent's, and so on up to the whole scene.</summary>
	static GameObject Near(string name, GameObject from)
	{
		// The search widens one ancestor at a time, so a repeated name resolves to the closest
		// copy. A field set from inside bonusFlashWindow finds that window's closeButton before
		// the one under limitOfferWindow.
		for (Transform t = from == null ? null : from.transform; t != null; t = t.parent)
		{
			GameObject go = Below(t, name);
			if (go != null)
				return go;
		}
		// A null from, or a name that is nowhere on the chain, falls back to the first object in
		// the engine's list with that name.
		return Engine.Objects.FirstOrDefault(o => o.name == name);
	}

	static GameObject Below(Transform t, string name)
	{
		// Preorder: the node itself is tested before its children, and the first match found
		// depth-first wins.
		if (t.name == name)
			return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject go = Below(t.GetChild(i), name);
			if (go != null)
				return go;
		}
		return null;
	}

	static void Collect(Transform t, Type type, List<Component> list)
	{
		// Only descendants are tested, never t itself. Each child is checked before its own
		// subtree.
		for (int i = 0; i < t.childCount; i++)
		{
			Component c = t.GetChild(i).GetComponent(type);
			if (c != null)
				list.Add(c);
			Collect(t.GetChild(i), type, list);
		}
	}
}

/// <summary>Closes the "~" panels once every script of the scene has started (it is built last).</summary>
class CloseAtStart : MonoBehaviour
{
	public List<GameObject> panels;

	void Start()
	{
		// Each recorded object is made inactive once, when this component starts.
		foreach (GameObject go in panels)
			go.active = false;
	}
}
