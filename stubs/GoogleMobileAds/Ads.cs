/*
 * Stand-in for the Google Mobile Ads SDK: no ad server is reached. LoadAd marks an ad loaded and
 * Show writes to the engine's log what it shows, or that the ad is not loaded yet.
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
    }

    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _loaded;

        public InterstitialAd(string adUnitId) => _adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
            Debug.Log("Interstitial " + _adUnitId + " loaded");
        }

        public void Show() =>
            Debug.Log(_loaded ? "Interstitial " + _adUnitId + " shown" : "Interstitial " + _adUnitId + " not loaded yet");
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
