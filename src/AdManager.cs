/*
 * Initializes the AdMob plugin with the banner and interstitial IDs, keeps itself alive across
 * scene loads, and publishes itself as the static Instance that other scripts use to show ads.
 */
using UnityEngine;

using admob;

public class AdManager : MonoBehaviour {

  public string bannerID = "ca-app-pub-0000000000000000/0000000000";
  public string interID  = "ca-app-pub-0000000000000000/0000000000";
  
  void Start()
  {
    Instance = this;
    DontDestroyOnLoad(gameObject);

    admob.Admob.Instance().initAdmob(bannerID,interID);
     admob.Admob.Instance().loadInterstitial();
  }

  public static AdManager Instance { get; set; }
  
  public void ShowBanner()
  {
    //For Banner
    admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner,admob.AdPosition.TOP_CENTER,0,"defaultBanner");
    
  }
  public void ShowVideo()
  {
    // A new interstitial is requested right after showing, so one is loading for the next call.
    if(admob.Admob.Instance().isInterstitialReady())
    {
      //For Show Interstitial
      admob.Admob.Instance().showInterstitial();
     admob.Admob.Instance().loadInterstitial();
    }
    else
    {
     admob.Admob.Instance().loadInterstitial();
     admob.Admob.Instance().showInterstitial();
    }
    
  }

}
