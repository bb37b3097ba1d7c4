/*
 * Shows one of two objects depending on whether ZallalinSDK has a rewarded ad ready, checking
 * every frame. On click it either starts the ad or invokes onNoAvailable, and OnReward fires when
 * the ad completes.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class WatchAdWitchTwoStates_FlyReward : ZallalinComponent
{
    public bool adStateFlag;
    /// <summary>
    /// Last state applied to the objects; comparing against it means SetActive runs only when
    /// readiness changes.
    /// </summary>
    public bool preAdStateFalg = true;
    public GameObject availableObject;
    public GameObject noAvailableObject;
    
    [Serializable]
    public class WatchAdButton : UnityEvent{}
    public WatchAdButton onNoAvailable = new WatchAdButton();
    public WatchAdButton OnReward = new WatchAdButton();


    void Awake()
    {
        // Applies the default false state at once, so noAvailableObject shows until the first
        // Update check.
        SetAdState();
    }

    void Update()
    {
        CheckVidwoAdPreloadState();
    }
    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        adStateFlag = ZallalinSDK.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (availableObject != null)
        {
            availableObject.gameObject.SetActive(adStateFlag);
        }
        if (noAvailableObject != null)
        {
            noAvailableObject.gameObject.SetActive(!adStateFlag);
        }
        preAdStateFalg = adStateFlag;
    }




    /// <summary>
    /// 观看一个奖励广告
    /// </summary>
    public void  OnClickWatchVideo()
    {
        // Uses the readiness seen on the last check rather than asking the SDK again.
        if (adStateFlag)
        {
            ZallalinSDK.Instance().WatchRewardAd(this);
            
        }
        else
        {
            if(onNoAvailable!=null)
                onNoAvailable.Invoke();
        }        
    }

    public override void OnRewardAdCompleted()
    {
        // Readiness is refreshed before the reward listeners run.
        CheckVidwoAdPreloadState();
        if (OnReward != null)
            OnReward.Invoke();
    }
}
