/*
 * Stand-in for the Google Mobile Ads SDK: no ad server is reached. A banner's LoadAd marks it loaded
 * at once; an interstitial's loads over LoadSeconds of game time, as an ad from the network would.
 * Show writes to the engine's log what it shows, or that the ad is not loaded yet, and Destroy
 * leaves an ad unloaded for good.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        private readonly string _adUnitId;
        private readonly AdPosition _position;
        private bool _loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _adUnitId = adUnitId;
            _position = position;
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
            Debug.Log("Banner " + _adUnitId + " loaded");
        }

        public void Show() =>
            Debug.Log(_loaded ? "Banner " + _adUnitId + " shown at " + _position : "Banner " + _adUnitId + " not loaded yet");

        public void Destroy() => _loaded = false;
    }

    public class InterstitialAd
    {
        private const float LoadSeconds = 0.5f;
        private readonly string _adUnitId;
        private float _loadedAt = float.PositiveInfinity;

        public InterstitialAd(string adUnitId) => _adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            _loadedAt = Time.time + LoadSeconds;
            Debug.Log("Interstitial " + _adUnitId + " loading");
        }

        public bool IsLoaded() => Time.time >= _loadedAt;

        public void Show() =>
            Debug.Log(IsLoaded() ? "Interstitial " + _adUnitId + " shown" : "Interstitial " + _adUnitId + " not loaded yet");

        public void Destroy() => _loadedAt = float.PositiveInfinity;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
