/*
 * Loads a top-positioned banner and an interstitial through Google Mobile Ads. RequestBanner
 * replaces the banner with a newly loading one, then loads a fresh interstitial through
 * RequestInterstitial; requestNewInterstitial leaves an interstitial that is still loading alone,
 * else shows the current one, if one exists yet, and at once replaces it with a freshly loading one,
 * so each instance is shown only once. A replaced ad is destroyed.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Marker attribute whose constructor ignores its type argument; it adds no behaviour of its own.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}

public class ADmobTst : MonoBehaviour
{

    public BannerView bannerView;
    public InterstitialAd mInterstitialAd;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RequestBanner()
    {
        print("RequestBanner");
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";

        bannerView?.Destroy();
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        RequestInterstitial();
    }

    public void requestNewInterstitial()
    {
        if (mInterstitialAd != null && !mInterstitialAd.IsLoaded())
        {
            return;
        }
        mInterstitialAd?.Show();
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        print("ShowInterstitia");
        string adUnitId = "ca-app-pub-0000000000000000/1111111111";

        mInterstitialAd?.Destroy();
        mInterstitialAd = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();

        mInterstitialAd.LoadAd(request);
    }

    public void ShowBanner()
    {
        print("ShowBanner");
        
        bannerView.Show();
    }
}
