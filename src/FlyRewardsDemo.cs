/*
 * Configures a FlyRewards component with mode-dependent money and oil rewards and implements those
 * rewards. Each reward shows a "+value" animation before it changes user data and plays a
 * MasterAudio sound. InitGiftRewardActions builds the weighted list once and hands it to
 * SetActionList. The Add methods are what the list's lambdas call when FlyRewards picks one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class FlyRewardsDemo : MonoBehaviour
{
    public FlyRewards FlyRewardsAciton;
    public Text moneyRewardText;
    public GetRewardAnim moneyRewarAnim;
    public string moneySoundEffect;
    public Text goldRewardText;
    public GetRewardAnim goldRewarAnim;
    public string goldSoundEffect;

    public Text hpRewardText;
    public GetRewardAnim hpRewarAnim;
    public string hpSoundEffect;
    public Text oilText;
    public GetRewardAnim oilRewardAnim;
    public string oilSoundEffect;

    public Text foodText;
    public GetRewardAnim foodRewardAnim;
    public string foodSoundEffect;
    
    /// <summary>
    /// Guards InitGiftRewardActions so repeated calls neither rebuild the list nor hide the
    /// animation objects again.
    /// </summary>
    bool InitRewardFlag;
    public void Start()
    {
        InitGiftRewardActions();
    }

    public void InitGetRewardAnimItems()
    {
        ToggleOjectActive(moneyRewarAnim, false);
        ToggleOjectActive(goldRewarAnim, false);
        ToggleOjectActive(hpRewarAnim, false);
        ToggleOjectActive(foodRewardAnim, false);
        ToggleOjectActive(oilRewardAnim, false);
    }
    
    public void InitGiftRewardActions()
    {
        if(InitRewardFlag)
            return;
        InitRewardFlag = true;
        // Starts every reward animation object inactive; missing references are skipped.
        InitGetRewardAnimItems();
        var actionList = new List<FlyRewards.ActionConfigure>();
        
        // The five weights add up to 100, so they read as percentages: 2000 money 40%, 4000 money
        // 25%, 6000 money 15%, 60% oil 15%, 100% oil 5%.
        if(ModeInfo.GetSington().IsInFreeMode()||ModeInfo.GetSington().IsInXMode())
        {
            //在免费模式里礼包
            //金钱奖励
            actionList.Add(new FlyRewards.ActionConfigure(()=>{AddMoney(4000);}, 25));
            actionList.Add(new FlyRewards.ActionConfigure(()=>{AddMoney(2000);}, 40));
            actionList.Add(new FlyRewards.ActionConfigure(()=>{AddMoney(6000);}, 15));   
            //汽油回复
            actionList.Add(new FlyRewards.ActionConfigure(()=>{AddOilPercent(60);}, 15));
            actionList.Add(new FlyRewards.ActionConfigure(()=>{AddOilPercent(100);}, 5));
        }
        else
        {
            //非免费礼包
        }
        // Outside free and X mode the list is empty, so SetActionList clears FlyRewards and its
        // random pick returns -1.
        FlyRewardsAciton.SetActionList(actionList.ToArray());
    }

    public void temp()
    {

    }

    public void AddMoney(int count)
    {
        Debug.Log("AddMoneu "+count+" --> TIme "+Time.time);
        // The lambda captures count, and the money is added only after the animation delay, not
        // when this method is called.
        FlyRewards.PlayRewardAnim(count, moneyRewardText, moneyRewarAnim, (() =>
        {
            Main.Sington().GetUserData().money += count;
            PlaySound(moneySoundEffect);
        }));
    }

    public void AddGoldMoney(int count)
    {
        Debug.Log("AddGoldMoney "+count+" --> TIme "+Time.time);
        FlyRewards.PlayRewardAnim(count, goldRewardText, goldRewarAnim, (() =>
        {
            Main.Sington().GetUserData().gold += count;
            PlaySound(goldSoundEffect);
        }));
    }

    public void AddOilPercent(int percent)
    {
        Debug.Log("AddOil "+percent+" --> TIme "+Time.time);
        // Shown as, for example, "+ 60%"; the percent reaches OilAdder only once the animation
        // delay ends.
        FlyRewards.PlayRewardAnim("+ "+ percent+ "%", oilText, oilRewardAnim, (() =>
        {
            OilAdder.GetSington().WatchADsdPlayerLife(percent);
            PlaySound(oilSoundEffect);  
        }));
    }

    public static void PlaySound(string soundEffect)
    {
        // Empty or null names are skipped, so rewards without a configured sound stay silent.
        if (!string.IsNullOrEmpty(soundEffect))
        {
            MasterAudio.PlaySound(soundEffect);
        }
    }

    public void AddHpPercent(float hpPercent)
    {
    }

    public static void ToggleOjectActive<T>(T obj, bool flag) where T : Component
    {
        if (obj != null)
        {
            // SetActive is called only when the state actually differs.
            if(obj .gameObject .activeSelf !=flag )
                obj.gameObject.SetActive(flag);
        }
    }
}
