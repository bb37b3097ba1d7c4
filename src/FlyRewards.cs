/*
 * Picks and runs one of several weighted reward actions, with an optional one-time first reward.
 * SetActionList turns the weights of actionList into normalized intervals in actionRateList.
 * GetRandomActionIndex samples those intervals, and InvokeRandomAction fires the chosen
 * UnityEvent. The two lists stay index-aligned because both are rebuilt together. The static
 * PlayRewardAnim overloads show a text, play a GetRewardAnim and run the callback once the
 * animation time has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 礼包奖励
/// </summary>
public class FlyRewards : MonoBehaviour
{
    public bool onlyFirstGiftReward=true;
    /// <summary>
    /// PlayerPrefs key whose value of 1 records, across sessions, that the first reward was already
    /// given.
    /// </summary>
    string GiftFlyRewardFirstTimePrefsKey="GiftFlyRewardFirstReward"; 
    protected void Start()
    {
        // Actions filled in the inspector have no matching rate entries yet, so they are
        // normalized here; an empty list is left as it is.
        if (actionList.Count!=0)
        {
            SetActionList(actionList.ToArray());
        }
    }
    [Serializable]
    public class ActionConfigure
    {
        public UnityEvent action = new UnityEvent();
        /// <summary>
        /// Relative weight; only its share of the total matters. On firstRewardAction a value above
        /// zero acts as an armed flag instead.
        /// </summary>
        public float weight;
        
        public ActionConfigure()
        {
        }

        public ActionConfigure( UnityAction action, float weight)
        {
            this.weight = weight;
            this.action.RemoveAllListeners();
            // A null action leaves the event with no listeners, so invoking it does nothing.
            if (action != null)
            {
                this.action.AddListener(action);
            }
        }
    }
    public ActionConfigure firstRewardAction = new ActionConfigure();
    /// <summary>
    /// 奖励List
    /// </summary>
    public List<ActionConfigure> actionList = new List<ActionConfigure>();
    /// <summary>
    /// 每个奖励概率List
    /// </summary>
    public List<Vector3> actionRateList = new List<Vector3>(); 
    /// <summary>
    /// 增加一个每个奖励概率
    /// </summary>
    /// <param name="action"></param>
    /// <param name="weight"></param>
    public void AddActionList(UnityAction action, float weight)
    {
        actionList.Add(new ActionConfigure(action,weight));
        // Rebuilds every rate so the new weight is normalized together with the others.
        SetActionList(actionList.ToArray());
    }
    /// <summary>
    /// 设置概率列表
    /// </summary>
    /// <param name="actions"></param>
    public void SetActionList( params ActionConfigure[] actions)
    {
        // Both lists are cleared before refilling, which is why callers pass actionList.ToArray():
        // the copy survives the Clear.
        actionRateList.Clear();
        actionList.Clear();
        float sum = 0;
        for (int i = 0; i < actions.Length; i++)
        {
            // Each entry is (start, end, weight) on the running total. Weights 25, 40, 15, 15, 5
            // give (0,25,25), (25,65,40), (65,80,15) and so on. Dividing by the sum of 100 turns
            // these into (0,0.25,0.25), (0.25,0.65,0.4), (0.65,0.8,0.15).
            var vector3 = new Vector3(sum, sum + actions[i].weight, actions[i].weight);
            sum += actions[i].weight;
            actionRateList.Add(vector3);
            actionList.Add(actions[i]);
        }
        for (int i = 0; i < actionRateList.Count; i++)
        {
            actionRateList[i] /= sum;
        }
    }
    /// <summary>
    /// 随机获取一个Action
    /// </summary>
    /// <returns></returns>
    public int GetRandomActionIndex()
    {
        // Returns the index whose [start, end) interval holds the random value. For example, 0.7
        // falls in (0.65, 0.8) and gives index 2. With an empty list the result is -1.
        var randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        for (int i = 0; i < actionRateList.Count; i++)
        {
            if (actionRateList[i].x <= randomValue)
            {
                if (randomValue < actionRateList[i].y)
                {
                    return i;
                }
            }
        }
        
        return -1;
    }


    

    public void InvokeRandomAction()
    {
        // The weight is zeroed first, so this branch is tried at most once per component instance,
        // even when the saved flag blocks the reward.
        if(firstRewardAction.weight > 0)
        {
            firstRewardAction.weight = 0;

            // With onlyFirstGiftReward set, the saved flag limits the first reward to once while
            // the key persists; otherwise it fires once per instance. After giving it, the method
            // returns without a random reward.
            if (!onlyFirstGiftReward||PlayerPrefs.GetInt(GiftFlyRewardFirstTimePrefsKey,0)==0)
            {
                PlayerPrefs.SetInt(GiftFlyRewardFirstTimePrefsKey,1);
                firstRewardAction.action.Invoke();
                Debug.Log(GiftFlyRewardFirstTimePrefsKey, gameObject);
                return;
            }            
        }
        var actionIndex = GetRandomActionIndex();
        Debug.Log("Random Action Index "+actionIndex+" --> TIme  "+Time.time);
        if (actionIndex != -1)
        {
            actionList[actionIndex].action?.Invoke();
        }
        else
        {
            Debug.LogError("Null Action", gameObject);
        }
    }


    public static void PlayRewardAnim(int count,Text rewardValueText,GetRewardAnim anim,Action rewardValueAction)
    {
 
        // Formats a count like 4000 as "+4000".
        var rewardCountStr = "+"+count;
        PlayRewardAnim(rewardCountStr,rewardValueText,anim,rewardValueAction);
    }
    public static void PlayRewardAnim(string info,Text rewardValueText,GetRewardAnim anim,Action rewardValueAction)
    {
        // Without a text or an animation the callback runs at once. rewardValueAction is called
        // with no null check, so it must be supplied.
        if (rewardValueText!=null&&anim!=null)
        {
            rewardValueText.text = info;
            anim.PlayAnim();
            // DOTween delays applying the value until animTime seconds have passed.
            DOVirtual.DelayedCall(anim.animTime,()=>{rewardValueAction();});
        }
        else
        {rewardValueAction();}
    }

}
