// Stand-in for the Google Mobile Ads plugin: no ad network; each call logs what it does, and the ad's
// callbacks come on a later frame, handed to the engine's main thread as the plugin does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds
{
    /// <summary>Raises the ads' callbacks on the next frame.</summary>
    public class AdsEventExecutor : MonoBehaviour
    {
        static AdsEventExecutor _instance;
        readonly List<Action> _queue = new List<Action>();

        public static void Later(Action callback)
        {
            if (!_instance)
            {
                _instance = new GameObject("AdsEventExecutor").AddComponent<AdsEventExecutor>();
            }
            _instance._queue.Add(callback);
        }

        void Update()
        {
            Action[] due = _queue.ToArray();
            _queue.Clear();
            foreach (Action callback in due)
            {
                callback();
            }
        }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner 320x50");
        public static readonly AdSize Leaderboard = new AdSize("Leaderboard 728x90");
        readonly string _name;

        AdSize(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public readonly List<string> testDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest _request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                _request.testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return _request;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public abstract class Ad
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        /// <summary>When a test's own call sets it, requests fail with this message, as with no fill.</summary>
        public static string loadError;
        protected string description;
        protected bool loaded, destroyed;

        /// <summary>Loads on the next frame; a destroyed ad raises nothing.</summary>
        public void LoadAd(AdRequest request)
        {
            Debug.Log(description + ": load for test devices " + string.Join(", ", request.testDevices));
            string error = loadError;
            AdsEventExecutor.Later(() =>
            {
                if (destroyed)
                {
                    return;
                }
                if (error != null)
                {
                    Debug.Log(description + ": failed to load, " + error);
                    AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
                    return;
                }
                loaded = true;
                Debug.Log(description + ": loaded");
                AdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            loaded = false;
            destroyed = true;
            Debug.Log(description + ": destroyed");
        }

        /// <summary>The viewer opens the ad, and closes it on the next frame.</summary>
        protected void View()
        {
            AdsEventExecutor.Later(() =>
            {
                AdOpened?.Invoke(this, EventArgs.Empty);
                AdsEventExecutor.Later(() =>
                {
                    AdClosing?.Invoke(this, EventArgs.Empty);
                    AdClosed?.Invoke(this, EventArgs.Empty);
                });
            });
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            description = "Banner " + adUnitId + " " + adSize + " " + position;
        }

        public void Show()
        {
            Debug.Log(description + (destroyed ? ": destroyed, not shown" : ": shown"));
        }

        /// <summary>The viewer taps the banner and comes back on the next frame.</summary>
        public void Click()
        {
            Debug.Log(description + ": tapped");
            View();
        }

        public void Hide()
        {
            Debug.Log(description + ": hidden");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            description = "Interstitial " + adUnitId;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Shows the ad; the viewer closes it on the next frame.</summary>
        public void Show()
        {
            Debug.Log(description + ": shown");
            View();
        }
    }
}
