/*
 * Manages ads for a Unity game: a bottom AdMob banner and full-screen interstitials rotated among
 * Chartboost, Unity Ads and AdMob. Awake and Start read flags stored in PlayerPrefs, cache
 * interstitials, start a country lookup coroutine, and create the banner when the screen leaves
 * room for it. A stored disabled flag, which defaults to 1, gates every display; DisableAd and
 * EnableAd write it and hide or show the banner. ShowInterstitialAD walks the networks from a
 * remembered next type, shows the first one that is ready, then re-caches according to which one
 * was shown. AdMob load and close events request new banners and interstitials.
 */
using UnityEngine;
using System.Collections;

using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdBannerManager : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for the country-derived flag that CheckCountry writes; Awake reads it with a
    /// default of 1.
    /// </summary>
    private const string RECORD_NAME_ADMOB = "AdFlag";

    private const string MY_AD_LOG = "MyAdLog";
    /// <summary>
    /// PlayerPrefs key for the disabled flag, where 1 means disabled. A missing key reads as
    /// DEFAULT_DISABLE_AD_FLAG, so ads stay off until EnableAd stores 0.
    /// </summary>
    private const string RECORD_NAME = "AdDisabled";
    /// <summary>
    /// PlayerPrefs key that becomes 1 after the first Chartboost interstitial is shown. Until then
    /// the rotation skips Unity Ads and AdMob, and WillDisplayAD returns false.
    /// </summary>
    private const string INTERSTITIAL_CACHED_ONCE = "InterstitialCachedOnce";
    
    private const int DEFAULT_DISABLE_AD_FLAG = 1;


    /// <summary>
    /// Measured in the 640-wide frame.
    /// </summary>
    public const int DEFINE_BANNER_HEIGHT = 100;

    // Interstitial Type definition
    private const int INTERSTITIAL_TYPE_CB = 1;
    /// <summary>
    /// In ShowInterstitialAD the UPSIGHT slot shows the Unity Ads zone.
    /// </summary>
    private const int INTERSTITIAL_TYPE_UPSIGHT = 2;    
    private const int INTERSTITIAL_TYPE_ADMOB = 3;
    /// <summary>
    /// One past the last type. It sets both the rotation loop count (MAX-1 = 3) and the point where
    /// the type wraps back to 1.
    /// </summary>
    private const int INTERSTITIAL_TYPE_MAX = 4;
    
    private int adAdmobFlag;

    //My AdMob　ID
    private string admobBannerId = "ca-app-pub-0000000000000000/0000000000";
    private string admobInterstitialId = "ca-app-pub-0000000000000000/0000000000"; 

    private BannerView bannerView;
    private InterstitialAd interstitial; 


    private static AdBannerManager _instance;

    private int adDisabled;    
    /// <summary>
    /// Field copy of the INTERSTITIAL_CACHED_ONCE key, read in Awake and raised to 1 in
    /// ShowInterstitialAD.
    /// </summary>
    private int interstitialCachedOnce;

    // Interstitial Type
    private int interstitialNextType = INTERSTITIAL_TYPE_CB;

    private bool requesting;
    
    private bool userAdmob;
    private bool useriAD = true;




    //if userAdmob = 0, 代表用iOS廣告
    void Awake()
    {

        // A missing key reads as 1, which selects the AdMob branch.
        adAdmobFlag = PlayerPrefs.GetInt(RECORD_NAME_ADMOB,1);
        if (adAdmobFlag == 1) {
            userAdmob = true;
            useriAD = false;
        } else {
            userAdmob = false;
            useriAD = true;
        }

        //since iAD is not implemented, here always use Admob
        useriAD = false;

        // userAdmob is then set by screen shape alone. Height is scaled to a 640-wide frame, 960
        // is subtracted and the rest is halved. For example, 2000x1000 gives 1280, 320 and 160,
        // which is at least 100, so true. 1136x640 gives 1136, 176 and 88, so false.
        if (((Screen.height*640.0f/Screen.width) - 960.0f)/2 >= DEFINE_BANNER_HEIGHT) {
            userAdmob = true;
        } else {
            userAdmob = false;
        }


        adDisabled = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
        // No default is passed, so a missing key reads as 0.
        interstitialCachedOnce = PlayerPrefs.GetInt(INTERSTITIAL_CACHED_ONCE);

        Debug.Log(MY_AD_LOG + "  Awake enter *****");
    }

    void OnBannerClicked() {
        Debug.Log("iAD Banner Clicked!\n");
    }

    void OnBannerLoaded() {
        Debug.Log("iAD Banner Loaded!\n");
    }

    void Start() {

        // _instance is set here rather than in Awake, so GetInstance returns null until this Start
        // has run.
        _instance = this;

        Debug.Log(MY_AD_LOG + "  Start enter *****  userAdmob=" + userAdmob);
        adDisabled = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
        
        // Interstitials are cached before the banner is considered. The call only does work if ads
        // are already enabled.
        InterstitialADInit();        
        
        Debug.Log("Start enter *****  leave");

        // The coroutine runs alongside the rest of Start. Its result is only stored for the next
        // launch and changes nothing in this session.
        StartCoroutine("CheckCountry");

        // WillDisplayAD repeats the screen test and also requires ads enabled and the cached-once
        // flag set. So a first session with no Chartboost display shows no banner.
        if (userAdmob && WillDisplayAD()) {
            RequestBanner();
            // Show is called right after LoadAd starts; HandleAdLoaded calls Show again once the
            // ad arrives.
            bannerView.Show();
        }
    }   
    
    
    /// <summary>
    /// Fetches a text response and treats everything after the first "&lt;br&gt;" as a country
    /// code. The listed codes store 0 and any other code stores 1. On a network error nothing is
    /// stored.
    /// </summary>
    IEnumerator CheckCountry() {
        Debug.Log(MY_AD_LOG + "  !!!!!!!! www CheckCountry  starting");
        WWW wwwData = new WWW("http://api.wipmania.com/");
        
        yield return wwwData;
        if(wwwData.error != null) {
            Debug.Log(MY_AD_LOG + "  !!!!!!!! www error:" + wwwData.error);    
        } else {
            Debug.Log(MY_AD_LOG + "  !!!!!!!! www succeed   text=" + wwwData.text);
            
            // When "<br>" is absent, IndexOf returns -1, so the substring starts at index 3.
            // Equals is an exact match, so any extra characters send the code to the final else.
            string cID = wwwData.text.Substring(wwwData.text.IndexOf("<br>") + 4);
            
            if (cID.Equals("US")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("CA")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("AU")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("NZ")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("JP")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("FR")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("DE")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("IT")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("ES")) {
                adAdmobFlag = 0;
            } else if (cID.Equals("GB")) {
                adAdmobFlag = 0;
            } else {
                adAdmobFlag = 1;
            }
            
            // Saved at once so the value is there for the next Awake.
            PlayerPrefs.SetInt(RECORD_NAME_ADMOB, adAdmobFlag);
            PlayerPrefs.Save();            
        }
        // Disposed after both branches, so the request is released whether or not it failed.
        wwwData.Dispose();
    }
    

    // check if reach banner height threshold
    public static bool WillDisplayAD() {
        // 是否關閉廣告
        int adDisabled = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
        // Static, and reads PlayerPrefs rather than fields, so it works without an instance. Three
        // gates apply in order: ads enabled, cached-once flag set, then the same margin test as
        // Awake.
        if (adDisabled == 1) {
            return false;
        }
        
        // 是否第一次cache過
        adDisabled = PlayerPrefs.GetInt(INTERSTITIAL_CACHED_ONCE);
        // The local is reused for the cached-once key; a missing key reads as 0 and blocks the
        // banner.
        if ( adDisabled == 0) {
            return false;
        }

        if (((Screen.height*640.0f/Screen.width) - 960.0f)/2 >= DEFINE_BANNER_HEIGHT ) {
            return true;
        } else {
            return false;
        }
    }
    
    
    public static AdBannerManager GetInstance() {
        return _instance;
    }
    
    /// <summary>
    /// Reads PlayerPrefs on every call, so it reflects DisableAd and EnableAd at once; a missing
    /// key counts as disabled.
    /// </summary>
    public static bool IsAdDisabled() {
        int iFlag = 0;
        iFlag = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
        
        if (iFlag == 1) {
            return true;
        } else {
            return false;
        }
    }
    
    /// <summary>
    /// The flag is stored before the banner is hidden, so later ShowInterstitialAD and
    /// HandleAdLoaded calls see it. A banner still loading stays hidden because HandleAdLoaded
    /// checks IsAdDisabled. Interstitial objects are left in place.
    /// </summary>
    public void DisableAd() {
        adDisabled = 1;
        PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
        PlayerPrefs.Save();
        
        // 除去廣告
        if (useriAD) {
        } else if (userAdmob && bannerView != null) {
            bannerView.Hide();
        }
    }

    /// <summary>
    /// Shows only an existing banner. If none was created in Start, none appears until the next
    /// launch. The interstitials are cached here when Start left them out.
    /// </summary>
    public void EnableAd() {
        adDisabled = 0;
        PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
        PlayerPrefs.Save();

        // interstitial is null only if InterstitialADInit never passed its enabled check, so a
        // second EnableAd call does not cache again.
        if (interstitial == null) {
            InterstitialADInit();
        }

        // 顯示廣告
        if (useriAD) {
        } else if (userAdmob && bannerView != null) {
            bannerView.Show();
        }
    }

    //====================================================    
    //===================   Interstitial AD   ============
    //====================================================
    private void InterstitialADInit() {
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@  InterstitialAD  enter");
        
        // 顯示廣告
        if (IsAdDisabled() == false) {
            Debug.Log(MY_AD_LOG + "  @@@@@@@@@@@@@@@@@@@@@@@@@@@@  Start  call CBBinding init");
            
            // Both networks are cached here only when ads are enabled at start. Otherwise EnableAd
            // calls this again later.
            CBExternal.cacheInterstitial(CBLocation.Default);
            // Unity Ads is never requested in this class; ShowInterstitialAD only checks whether
            // its zone is ready.
            RequestInterstitial();
        }
    }

    private void PrecacheInterstitialAD(int adType) {
        switch(adType) {        
        case INTERSTITIAL_TYPE_CB: {
        }
            break;            
            
        case INTERSTITIAL_TYPE_UPSIGHT: {
        }
            break;
            
        case INTERSTITIAL_TYPE_ADMOB: {
        }
            break;
        }
    }

    //顯示Interstitial廣告
    public void ShowInterstitialAD() {
        // 顯示廣告
        if (IsAdDisabled() == false) {
            Debug.Log(MY_AD_LOG + "MMMMMMMMMMM  CB cache = " + CBExternal.hasInterstitial(CBLocation.Default));
            Debug.Log(MY_AD_LOG + "  MMMMMMMMMMM  Unity cache = " + Advertisement.isReady("defaultVideoAndPictureZone"));
            // interstitial must exist here. It is created whenever InterstitialADInit runs with
            // ads enabled, from Start or EnableAd.
            Debug.Log(MY_AD_LOG + "MMMMMMMMMMM  Admob cache = " + interstitial.IsLoaded());

            
            // Save the order of showed Interstitial type
            int iTypeSave = interstitialNextType;

            // check every Interstitial if it has been cached. only 1 Interstitial is shown at a time.
            int interstitialTypeIdx = 0;
                        
            // Checks each of the three types once, starting at interstitialNextType. Setting i to
            // INTERSTITIAL_TYPE_MAX ends the loop after the first ad shown. Example: next type is
            // 2, Unity is not ready, and AdMob is loaded with the cached-once flag set. Type 3
            // shows and the next type becomes 1.
            for (int i = 0; i < INTERSTITIAL_TYPE_MAX-1; i++) {
                switch(iTypeSave) {
                case INTERSTITIAL_TYPE_CB: {
                    if ( CBExternal.hasInterstitial(CBLocation.Default) )
                    {
                        Debug.Log (MY_AD_LOG + "  ShowInterstitialAD  enter  Displayed Chartboost ==== ");
                        // 一旦顯示後, 停止check接下來的項目
                        i = INTERSTITIAL_TYPE_MAX;
                        // next type
                        interstitialNextType = INTERSTITIAL_TYPE_UPSIGHT;    
                        CBExternal.showInterstitial(CBLocation.Default); 
                        interstitialTypeIdx = INTERSTITIAL_TYPE_CB;
                    }
                }
                    break;

                case INTERSTITIAL_TYPE_UPSIGHT: {
                    // Unity Ads and AdMob are skipped until the cached-once flag is 1, so before
                    // the first Chartboost display only Chartboost can appear.
                    if ( Advertisement.isReady("defaultVideoAndPictureZone") && interstitialCachedOnce == 1) 
                    {
                        Debug.Log (MY_AD_LOG + "  ShowInterstitialAD  enter  Displayed Unity ==== ");
                        // 一旦顯示後, 停止check接下來的項目
                        i = INTERSTITIAL_TYPE_MAX;
                        // next type
                        interstitialNextType = INTERSTITIAL_TYPE_ADMOB;
                    
                        Debug.Log (MY_AD_LOG + "Has cached unity ads. Display it");
                        Advertisement.Show("defaultVideoAndPictureZone", null);
                        interstitialTypeIdx = INTERSTITIAL_TYPE_UPSIGHT;
                    }                        
                }
                    break;
                    
                case INTERSTITIAL_TYPE_ADMOB: {
                    if ( interstitial.IsLoaded() && interstitialCachedOnce == 1) 
                    {
                        Debug.Log (MY_AD_LOG + "  ShowInterstitialAD  enter  Displayed AdMob ==== ");
                        // 一旦顯示後, 停止check接下來的項目
                        i = INTERSTITIAL_TYPE_MAX;
                        interstitialNextType = INTERSTITIAL_TYPE_CB;
                        interstitial.Show();  
                        interstitialTypeIdx = INTERSTITIAL_TYPE_ADMOB;
                    }
                }
                    break;
                }
                
                // Wraps 3 back to 1, so a start at 2 checks 2, 3, 1.
                iTypeSave++;
                if (iTypeSave >= INTERSTITIAL_TYPE_MAX ) {
                    iTypeSave = INTERSTITIAL_TYPE_CB;
                }
            }
            
            // 決定預先該Cache什麼廣告
            switch (interstitialTypeIdx) {
                //  all AD is not shown.
                case 0: 
                    // Nothing was shown and interstitialNextType is unchanged. AdMob is requested
                    // only if it is not loaded, and Chartboost is cached again unconditionally.
                    Debug.Log(MY_AD_LOG + "  _+_+_+_+_+_+_+_+  start cache all ADS");
                    if (interstitial.IsLoaded() == false) {
                        RequestInterstitial();
                    }
                    CBExternal.cacheInterstitial(CBLocation.Default);

                    break;

                // Chartboost ADs is shown.
                case INTERSTITIAL_TYPE_CB: 
                    Debug.Log(MY_AD_LOG + "  MMMMMMMMMMM  start cache CB and unity and Admob"); 
                    
                    if (CBExternal.hasInterstitial(CBLocation.Default) == false) {
                        Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache CB");
                        CBExternal.cacheInterstitial(CBLocation.Default);
                    }
                    if (interstitial.IsLoaded() == false ) {
                        Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache Admob");                        
                        RequestInterstitial();
                    }

                    // The first Chartboost display unlocks the other two networks and the banner
                    // check, and it is stored for later launches.
                    if (interstitialCachedOnce == 0) {
                        interstitialCachedOnce = 1;
                        PlayerPrefs.SetInt(INTERSTITIAL_CACHED_ONCE, 1);
                        PlayerPrefs.Save();
                    }
                    break;

                // Upsight (unity) ADs is shown.
                case INTERSTITIAL_TYPE_UPSIGHT: 
                    Debug.Log(MY_AD_LOG + "MMMMMMMMMMM  start cache CB and Admob");  
                        
                    if (CBExternal.hasInterstitial(CBLocation.Default) == false) {
                        Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache CB");
                        CBExternal.cacheInterstitial(CBLocation.Default);
                    }
                    if (interstitial.IsLoaded() == false) {
                        Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache ADmob");                        
                        RequestInterstitial();
                    }
                    break;

                // Admob ADs is shown.
                case INTERSTITIAL_TYPE_ADMOB: 
                    // AdMob is not requested here because HandleInterstitialClosed requests a new
                    // one when the shown ad closes.
                    Debug.Log(MY_AD_LOG + "MMMMMMMMMMM  start cache CB and Upsight");  
 
                    if (CBExternal.hasInterstitial(CBLocation.Default) == false) {
                        Debug.Log(MY_AD_LOG + "_+_+_+_+_+_+_+_+  start cache CB");
                        CBExternal.cacheInterstitial(CBLocation.Default);
                    }
                    break;
            }                   
        }
    }

    //====================================================    
    //==================  AdMob Banner AD   ==============
    //====================================================    
    private void RequestBanner() {
        Debug.Log(MY_AD_LOG + "  RequestBanner enter---");

        // The earlier banner is destroyed first so only one native banner exists. This also runs
        // on every retry from HandleAdFailedToLoad.
        if(bannerView != null) {
            bannerView.Destroy();
            bannerView = null;
        }
        
        // A smart-size banner docked at the bottom. Its handlers are attached before LoadAd so the
        // load events are received.
        bannerView = new BannerView(admobBannerId, AdSize.SmartBanner, AdPosition.Bottom);
        
        bannerView.AdLoaded += HandleAdLoaded;        
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;        
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;        
        bannerView.AdClosed += HandleAdClosed;        
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        bannerView.LoadAd(createAdRequest());
    }

    //====================================================    
    //=================  AdMob Interstitial AD  ==========
    //====================================================    
    private void RequestInterstitial() {
        Debug.Log(MY_AD_LOG + "  RequestInterstitial  enter");
        
        // Any earlier interstitial is destroyed before it is replaced, so only one AdMob
        // interstitial object is held.
        if(interstitial != null) {
            interstitial.Destroy();
            interstitial = null;
        }
        
        interstitial = new InterstitialAd(admobInterstitialId);
        
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }
    
    private AdRequest createAdRequest() {
        // Banner and interstitial loads share this request's keyword, targeting and extras.
        return new AdRequest.Builder()
            .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new System.DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }
    
    private void ShowInterstitial() {
        // Shows the AdMob interstitial directly, outside the rotation and without checking the
        // disabled flag.
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        else {
            print("Interstitial is not ready yet.");
        }
    }

    public void HandleAdLoaded(object sender, System.EventArgs args) {
        print("HandleAdLoaded event received.");

        // show banner
        if (userAdmob && IsAdDisabled() == false) {
            // Each load shows the banner only while userAdmob is set and ads are enabled.
            bannerView.Show();
        }
    }
    
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);        
        // A failed load builds a new banner view and loads again at once.
        RequestBanner();
    }
    
    public void HandleAdOpened(object sender, System.EventArgs args) {
        print("HandleAdOpened event received");
    }
    
    void HandleAdClosing(object sender, System.EventArgs args) {
        print("HandleAdClosing event received");
    }
    
    public void HandleAdClosed(object sender, System.EventArgs args) {
        print("HandleAdClosed event received");    
    }
    
    public void HandleAdLeftApplication(object sender, System.EventArgs args) {
        print("HandleAdLeftApplication event received");
    }
    
    //==============================================================================   
    //=========   interstititial event handler for AdMob
    //==============================================================================
    
    public void HandleInterstitialLoaded(object sender, System.EventArgs args) {
        Debug.Log(MY_AD_LOG + "  HandleInterstitialLoaded event received.");        
        print("HandleInterstitialLoaded event received.");
    }
    
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Debug.Log(MY_AD_LOG + "  HandleInterstitialFailedToLoad event received with message: " + args.Message);        
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);        
    }
    
    public void HandleInterstitialOpened(object sender, System.EventArgs args) {
        print("HandleInterstitialOpened event received");
    }
    
    void HandleInterstitialClosing(object sender, System.EventArgs args) {
        print("HandleInterstitialClosing event received");
    }
    
    public void HandleInterstitialClosed(object sender, System.EventArgs args) {
        print("HandleInterstitialClosed event received");
        // A closed AdMob interstitial is replaced immediately, so a later rotation can find one
        // loaded.
        RequestInterstitial();
    }
    
    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args) {
        print("HandleInterstitialLeftApplication event received");
    }
}
