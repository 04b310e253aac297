/*
 * Keeps one persistent ad and purchase controller alive across scenes, deciding when banner,
 * interstitial and rewarded video ads appear and turning ads off once the removeads product is
 * bought. A shared counter ties the methods together: WillShowInterstialAd raises it on each call,
 * OnGameOver offers the rewarded video once it reaches 4, ShowInterstitalAd shows an interstitial
 * only at 5 or more and then clears it, and a completed rewarded video also clears it. The isPro
 * flag is loaded from encrypted prefs in Awake and set on purchase or restore. It suppresses
 * banners, interstitials and the promo call. Ad listeners restore the game's stored time scale and
 * refetch ads after an ad closes.
 */
using UnityEngine;
using System.Collections;
using Heyzap;

public class AdsManager : MonoBehaviour {
  public static AdsManager Instance;
  /// <summary>
  /// Counts calls to WillShowInterstialAd since the last shown interstitial or completed rewarded
  /// video; for example, starting at 0, the fifth call makes it 5, the first value at which an
  /// interstitial may show.
  /// </summary>
  public int adsCounter;
  public bool isPro;

  bool canShowBanner;

  /// <summary>
  /// The first instance becomes the singleton and survives scene loads, and any later copy destroys
  /// its own object. The pro flag is read only on that first instance, from key IsPro, where 1
  /// means ads were removed.
  /// </summary>
  void Awake()
  {
    if (Instance == null) {
      Instance = this;      
      DontDestroyOnLoad(gameObject);
      
      if(CryptoPlayerPrefs.GetInt("IsPro",0) == 1)
      {
        isPro = true;
      }
    } else if (Instance != this) {
      Destroy(gameObject);
    }
  }

  // Use this for initialization
  void Start () {

    Prime31.FlurryAnalytics.startSession("FLURRY_API_KEY", false);

    // The counter is reset here, so it starts at zero on each launch and is never saved.
    adsCounter = 0;

    if(!isPro)
    {
      StartCoroutine(ShowTelbetorPromo());
    }

    // Both run regardless of isPro, so rewarded videos and restore stay usable after ads are
    // removed.
    InitHeyzap();
    InitIAP();
  }

  /// <summary>
  /// Prefetches a rewarded video so that one may be loaded by the first game over.
  /// </summary>
  public void OnGameInit()
  {  
    if (!HZIncentivizedAd.IsAvailable())
    {
      HZIncentivizedAd.Fetch();
    }
  }

  public void OnGameStart()
  {

  }

  public void OnGameOver()
  {

    // The watch-video button is offered only once the counter has reached 4. If no video is loaded
    // yet, a fetch starts instead, so a later game over can offer it.
    if(adsCounter >= 4)
    {
      
      if(HZIncentivizedAd.IsAvailable())
      {
        MenuLogic.Instance.ShowButtonWatchVideoAd();
      }else
      {
        HZIncentivizedAd.Fetch();
      }
    }

    
    if(!isPro)
    {
      ShowBanner();
    }
    
  }

  void ShowBanner()
  {

    HZBannerShowOptions showOptions = new HZBannerShowOptions();

    showOptions.Tag = "bottom";
    showOptions.Position = "bottom";

    HZBannerAd.ShowWithOptions(showOptions);
    
  }

  /// <summary>
  /// Increments the counter on every call, pro users included, then reports whether an interstitial
  /// is both due and loaded. It starts a fetch when none is loaded so a later call can succeed. It
  /// never shows the ad itself; ShowInterstitalAd must follow.
  /// </summary>
  public bool WillShowInterstialAd()
  {
    adsCounter++;

    if(isPro)
    {
      return false;
    }

    if(!HZInterstitialAd.IsAvailable())
    {
      HZInterstitialAd.Fetch();
    }

    if(adsCounter >= 5 && HZInterstitialAd.IsAvailable())
    {
      return true;
    }

    return false;
  }

  public void ShowInterstitalAd()
  { 

    // The same condition is checked again here, so calling this alone never shows an ad early. The
    // counter is cleared only when an ad is actually shown.
    if(adsCounter >= 5 && HZInterstitialAd.IsAvailable())
    {

      adsCounter = 0;
      HZInterstitialAd.Show();
    }

    
  }

#region InApp Purchase

  void InitIAP()
  {
    // The handler is subscribed before Init, so it is already in place when purchase results
    // arrive.
    UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
    UM_InAppPurchaseManager.Instance.Init();
  }

  void OnPurchaseFlowFinishedAction (UM_PurchaseResult __res) 
  {
    if (__res.isSuccess) 
    {
      // Only the removeads product changes state; other successful purchases are ignored here.
      if(__res.product.id == "removeads")
      {
        DisableAdsAfterPurchase();
      }
    }
    
  }

  public void PurchaseIAPNoAds()
  {
      if(UM_InAppPurchaseManager.instance.IsInited)
      {
        UM_InAppPurchaseManager.Instance.Purchase("removeads");
      }
  }

  public void RestoreIAP()
  {
      if(UM_InAppPurchaseManager.instance.IsInited)
      {
        
        // On iOS and other non-Android platforms a store restore is requested. On Android the
        // owned product is checked directly, and ads are disabled at once if it is owned.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
          UM_InAppPurchaseManager.Instance.RestorePurchases();  
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
          if(UM_InAppPurchaseManager.Instance.IsProductPurchased("removeads"))
          {
              DisableAdsAfterPurchase();
          }
        }
        else
        {
          UM_InAppPurchaseManager.Instance.RestorePurchases();  
        }
        
      }
  }

  /// <summary>
  /// Saves the flag first so ads stay off on the next launch, then updates the in-memory flag and
  /// the menu and removes any banner already shown.
  /// </summary>
  public void DisableAdsAfterPurchase()
  {
    CryptoPlayerPrefs.SetInt("IsPro",1);
    CryptoPlayerPrefs.Save();

    isPro = true;
    MenuLogic.Instance.UpdatePanelMenuIAP();

    HZBannerAd.Destroy();
  }
  #endregion

#region HeyZap

  private void InitHeyzap()
  {

    
    HeyzapAds.Start ("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

    // Runs on each interstitial state change. On hide it restores the game's stored time scale and
    // fetches the next interstitial, so a later counter check can find one loaded.
    HZInterstitialAd.AdDisplayListener interstitialListener = delegate(string adState, string adTag) {
      
      if (adState.Equals("show")) 
      {
        
      }

      if (adState.Equals("hide")) 
      {

        Time.timeScale = GameLogic.Instance.currentTimeScale;
        
        if (!HZInterstitialAd.IsAvailable())
        {
          HZInterstitialAd.Fetch();
        }
      }
    };
    HZInterstitialAd.SetDisplayListener(interstitialListener);
  }
  #endregion HeyZap

#region TelbetorPromo

/// <summary>
/// Waits briefly, then calls ShowCrossPromo on the current Android activity; Start runs this only
/// for non-pro users.
/// </summary>
IEnumerator ShowTelbetorPromo()
{

    yield return new WaitForSeconds(0.1f);

    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    jo.Call("ShowCrossPromo");
}

#endregion TelbetorPromo

#region CoinsManagement
  
  public void ShowVideoAdForCoinsFromGameOver()
  {

    // Sets this listener before showing, so results are handled for the game-over screen: the time
    // scale is restored, the counter is reset and the menu button is updated.
    HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
      
      if (adState.Equals("show")) 
      {
        
      }
      if (adState.Equals("hide")) 
      {

        Time.timeScale = GameLogic.Instance.currentTimeScale;

        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }

       
        Screen.orientation = ScreenOrientation.Portrait;
      }

      if (adState.Equals("click")) {
        
      }

      if (adState.Equals("failed")) {
        Screen.orientation = ScreenOrientation.Portrait;
      }

      // A completed video grants coins and clears the counter, so the button is not offered again
      // until 4 more calls to WillShowInterstialAd. It also swaps the button for the reward
      // display.
      if (adState.Equals("incentivized_result_complete")) {
        ScoreManager.Instance.AddVideoCoins();
        adsCounter = 0;

        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }

        MenuLogic.Instance.HideButtonWatchVideoAd();
        MenuLogic.Instance.ShowVideoReward();

        Screen.orientation = ScreenOrientation.Portrait;
      }
      // An unfinished video grants nothing, but it still restores the time scale, refetches a
      // video and hides the button.
      if (adState.Equals("incentivized_result_incomplete")) {
        
        Time.timeScale = GameLogic.Instance.currentTimeScale;
        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }

        MenuLogic.Instance.HideButtonWatchVideoAd();

        Screen.orientation = ScreenOrientation.Portrait;
      }
    };
    HZIncentivizedAd.SetDisplayListener(listener);

    HZIncentivizedAd.Show();

  }

  public void ShowVideoAdForCoinsFromShop()
  {

    // Follows the game-over flow, but it changes neither the time scale nor the menu.
    HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
      
      if (adState.Equals("show")) 
      {
        
      }
      if (adState.Equals("hide")) 
      {

        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }

        Screen.orientation = ScreenOrientation.Portrait;
      }

      if (adState.Equals("incentivized_result_complete")) {
        ScoreManager.Instance.AddVideoCoins();
        
        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }
        adsCounter = 0;

        Screen.orientation = ScreenOrientation.Portrait;
      }
      if (adState.Equals("incentivized_result_incomplete")) {
        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }
        Screen.orientation = ScreenOrientation.Portrait;
      }
    };
    HZIncentivizedAd.SetDisplayListener(listener);

    HZIncentivizedAd.Show();

  }

  public void ShowVideoAdForCoinsFromLevelSelection()
  {

    // Handles results the same way as ShowVideoAdForCoinsFromShop: coins and a counter reset on
    // completion, and a refetch and portrait orientation on each closing state.
    HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
      
      if (adState.Equals("show")) 
      {
        
      }
      if (adState.Equals("hide")) 
      {

        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }

        Screen.orientation = ScreenOrientation.Portrait;
      }

      if (adState.Equals("incentivized_result_complete")) {
        ScoreManager.Instance.AddVideoCoins();
        
        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }
        adsCounter = 0;

        Screen.orientation = ScreenOrientation.Portrait;
      }
      if (adState.Equals("incentivized_result_incomplete")) {
        if (!HZIncentivizedAd.IsAvailable())
        {
          HZIncentivizedAd.Fetch();
        }
        Screen.orientation = ScreenOrientation.Portrait;
      }
    };
    HZIncentivizedAd.SetDisplayListener(listener);

    HZIncentivizedAd.Show();

  }

#endregion

}
