/*
 * Wraps TapsellPlus rewarded video in a scene object reached through a static instance. Start
 * initializes the SDK and requests an ad, whose success sets a flag callers poll while an error
 * clears it and retries after 15 seconds. ShowAd reports Showed or Failed to an optional callback,
 * then requests the next ad.
 */
using UnityEngine;
using TapsellPlusSDK;
using System;
using UnityEngine.UI;
public class VideoAds : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the last VideoAds to awake wins, and it is null before any has awoken.
    /// </summary>
    private static VideoAds _instance;

    public static VideoAds Instance
    {
        get
        {
            return _instance;
        }
    }

    public Text t;
    private bool isAvailable = false;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        Log("try to initialize");
        TapsellPlus.initialize("YOUR_TAPSELL_APP_KEY");
        Request();
        Log("after request");
    }

    public void Request()
    {
        Log("requesting");
        TapsellPlus.requestRewardedVideo("YOUR_REWARDED_ZONE_ID",
        zoneId =>
        {
            isAvailable = true;
            Log("available " + zoneId);
        },
        error =>
        {
            isAvailable = false;
            // Invoke finds Request by name, so renaming it silently stops retries, which repeat
            // until a request succeeds.
            Invoke("Request", 15);
            Log("not available, err=" + error.message);
        });
    }

    void Log(string s)
    {
    }

    public bool IsAdAvailable()
    {
        return isAvailable;
    }

    public void ShowAd()
    {
        // With no callback, the result of the show is dropped.
        ShowAd(null);
    }

    public void ShowAd(Action<AdShowResult> onDone)
    {
        Log("show ad");
        TapsellPlus.showAd("YOUR_REWARDED_ZONE_ID",
        zoneId =>
        {
            Log("open ad");
            Debug.Log("onOpenAd " + zoneId);
        },
        zoneId =>
        {
            Log("close ad");
            Debug.Log("onCloseAd " + zoneId);
        },
        (zoneId) =>
        {
            Log("sucess ad");
            if (onDone != null)
            {
                onDone(AdShowResult.Showed);
            }
        },
        (error) =>
        {
            Log("failed ad");
            if (onDone != null)
            {
                onDone(AdShowResult.Failed);
            }
        });
        // Runs right after the showAd call, not from its callbacks, and isAvailable stays true
        // unless the new request reports an error.
        Request();
    }
}
