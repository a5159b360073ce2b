// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api). There is no ad network here: a
// requested ad is loaded at once, showing it is reported as a line, and an interstitial closes at once.
// Only the members that the project calls; not the plug-in's code.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner");
        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        private readonly string mName;

        private AdSize(string name)
        {
            mName = name;
        }

        public override string ToString()
        {
            return mName;
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        private readonly AdSize mSize;
        private readonly AdPosition mPosition;
        private bool mLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            mSize = adSize;
            mPosition = position;
        }

        public void LoadAd(AdRequest request)
        {
            mLoaded = true;
            Engine.Report("[ad] " + mSize + " loaded at the " + mPosition.ToString().ToLowerInvariant());
        }

        public void Show()
        {
            if (mLoaded)
            {
                Engine.Report("[ad] " + mSize + " shown");
            }
        }

        public void Hide()
        {
            Engine.Report("[ad] " + mSize + " hidden");
        }

        public void Destroy()
        {
            mLoaded = false;
            Engine.Report("[ad] " + mSize + " destroyed");
        }
    }

    public class InterstitialAd
    {
        private bool mLoaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            mLoaded = true;
        }

        public bool IsLoaded()
        {
            return mLoaded;
        }

        public void Show()
        {
            Engine.Report("[ad] interstitial shown");
            mLoaded = false;
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            mLoaded = false;
        }
    }
}
