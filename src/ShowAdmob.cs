/*
 * Keeps one ad manager object alive across scenes and lets other code request a rewarded action
 * through ShowAd. Awake keeps the first instance, marks it DontDestroyOnLoad and destroys any
 * later duplicates. Instance falls back to a scene search when no instance has registered yet.
 */
using UnityEngine;
using System;

public class ShowAdmob : MonoBehaviour
{
    /// <summary> 
    /// Clears all saved player preferences on start.
    /// </summary> 
    public bool Init = false;
    private static ShowAdmob mInstance;

    public float timecallshowinter;

    public float timeupdatecheckloadinterstitials;

    private UnityEngine.Events.UnityEvent onSuccessEvent;
    public void settimeshowad(float time)
    {
        timecallshowinter = time;
    }
    public static ShowAdmob Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Get instance in current scene
                mInstance = GameObject.FindObjectOfType<ShowAdmob>();
            }
            return mInstance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        // This runs before the singleton check, so a duplicate with Init set still clears
        // PlayerPrefs before it is destroyed.
        if (Init)
        {
            PlayerPrefs.DeleteAll();
        }

        if (mInstance && mInstance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            mInstance = this;
            DontDestroyOnLoad(this.gameObject);
        }

    }

    void OnInitComplete()
    {
    }

    void OnHideUnity(bool isGameShown)
    {
    }


    public void SetAdmobGoogle()
    { 
        RequestBanner();
        RequestInterstitial();

        RequestRewardVideoAds();

    }

    // Use this for initialization
    void Start()
    {

    }


    private void OnApplicationPause(bool isPaused)
    {
    }

    #region Video rewarded
    // Rewarded Video Events
    // Update is called once per frame
    void Update()
    {

    }

    void BannerAdLoadedEvent()
    {
        // A banner is shown as soon as it finishes loading.
        showBanner();
    }

    void RewardedVideoAdOpenedEvent()
    {
    }

    void RewardedVideoAdClosedEvent()
    {
    }

    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
    }

    void RewardedVideoAdStartedEvent()
    {
    }

    void RewardedVideoAdEndedEvent()
    {

    }

    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        // Reuses the callback stored by the most recent ShowAd call.
        onSuccessEvent.Invoke();
    }

    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
    }

    private void RequestBanner()
    {
    }

    public void RequestInterstitial()
    {
    }

    public void RequestRewardVideoAds()
    {
    }



    #endregion

    public void hideBanner()
    {
    }

    public void showBanner()
    {
    }



    /// <summary>
    /// Show Ad.
    /// </summary> 
    public void ShowAd(UnityEngine.Events.UnityEvent onSuccessEvent)
    {
        // The callback is stored for the reward event and is also invoked at once; a null event is
        // stored as null, and the null-conditional call skips it.
        this.onSuccessEvent = onSuccessEvent;
        onSuccessEvent?.Invoke();
    }

 
    /// <summary>
    /// Show full screen ads
    /// </summary>

    public void ShowInterstitial()
    {
    }


    public void HandleAdLoaded(object sender, EventArgs args)
    {

    }
}
