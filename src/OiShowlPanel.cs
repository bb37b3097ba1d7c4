/*
 * Drives the oil gauge shown in free and X mode. It polls OilAdder every 0.3 seconds to update the
 * percentage text, fill bar, timer text and real-money flag. When oil runs low, it raises a
 * throttled sound, vibration and warning object. In other modes the panel is shrunk to zero scale
 * and never polls. Once OilAddCanvas reports permanent oil, the gauge switches to a full bar with
 * an infinity sign and polling stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;


public class OiShowlPanel : MonoBehaviour
{
    public Text pesentText;
    public Image pesentImage;

    public FillImage fillImageBg;// 先不管有这个背景条存在的机制了。

    public Text remainText;

    public Image realMoneyBuy_OilFlag;

	public Image imageForever;


	public GameObject button;


	/// <summary>
	/// UpdateOil keeps looping while this is true; it is cleared outside free and X mode and once
	/// permanent oil is detected.
	/// </summary>
	private bool isFree;

    public GameObject warningFlag;
    public string warningSoundName;
    AudioSource warningEffect;

    bool hasStart;
    bool isGameing;
    bool useOil = false;

    public float oilWarningLimitMin = 5;
    public bool useDeviceVibrate = true;
    public float vibrateIntervalTimeLimit = 2;
    public float soundTimeLImit = 3.3f;
    /// <summary>
    /// Starting at -1 means the first vibration needs Time.time above 1 second and the first sound
    /// above 2.3 seconds.
    /// </summary>
    float lastVibrateTime = -1;
    float lastSoundTime = -1;
    bool updateInIem = true;

    public void OnBuyOil()
    {
        // Waits 0.1 seconds before spawning the canvas and setting TimeManager.scale to 0.
        DOVirtual.DelayedCall(0.1f, () =>
        {
            GameObject canvas = GameObject.Instantiate(Resources.Load("OilAddCanvas")) as GameObject;
            TimeManager.scale = 0;
        });
    }

    public bool CheckWarningFlag()
    {
        // No warning while CanUpdateOil() is true; otherwise gameOil at or below
        // oilWarningLimitMin, for example 4 against 5, raises it.
        if (OilAdder.GetSington().CanUpdateOil())
        {
            return false;
        }

       

        if (Main.Sington().GetUserData().gameOil <= oilWarningLimitMin)
        {
            return true;
        }


        return false;
    }

    public void ToggleWarning(bool flag)
    {
        // With 0.3-second polling and the 3.3-second limit, the sound repeats about every 3.6
        // seconds while the warning holds.
        if (flag&&Time.time - lastSoundTime > soundTimeLImit)
        {
            MasterAudio.PlaySound(warningSoundName);
            lastSoundTime = Time.time;
        }

        // A missing warningFlag is allowed, and SetActive runs only on a change.
        if (warningFlag != null &&warningFlag.activeSelf!=flag)
        {
            warningFlag.SetActive(flag);
        }

        if (flag)
        {
            if ((Time.time - lastVibrateTime) > vibrateIntervalTimeLimit)
            {
                // Vibrations are spaced more than vibrateIntervalTimeLimit apart, about every 2.1
                // seconds at 0.3-second polling.
                Handheld.Vibrate();
                lastVibrateTime = Time.time;
                
            }
        }
    }

    void Start()
    {
        isFree = ModeInfo.GetSington().IsInFreeMode() || ModeInfo.GetSington().IsInXMode();
        if (!isFree)
        {
            // Outside free and X mode the panel is hidden by scale rather than by deactivation.
            // hasStart stays false, so OnEnable never starts polling either.
            transform.localScale = Vector3.zero;
            ToggleWarning(false);
        }
        else
        {
            if (OilAddCanvas.isForEverOil())
            {
                // Clearing isFree here means the UpdateOil started below exits without a single
                // refresh.
                isFree = false;
                ToggleWarning(false);

                //label "buy Oil" 
                if (button)
                {
                    button.SetActive(false);
                }

                // 解决infinity 符号时 在字符串后的 一个 符号
                if (pesentText && imageForever == null)
                {
                    // The text becomes "∞" only when there is no infinity image; with an image,
                    // the text is hidden instead.
                    pesentText.text = "∞";
                }
                if (imageForever)
                {
                    imageForever.enabled = true;
                    pesentText.enabled = false;
                }
                // real money flag
                if (realMoneyBuy_OilFlag)
                {
                    realMoneyBuy_OilFlag.enabled = false;
                }

                if (fillImageBg == null)
                {
                    // Without a FillImage, the plain Image fill shows full oil.
                    pesentImage.fillAmount = 1;
                }
                else
                {
                    fillImageBg.ChangeValue(1);
                }

            }
            // Registers this panel with NotificationCenter under "OnBuyOil".
            NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");

            if (Application.loadedLevelName.Contains("ingame"))
            {
                useOil = true;
            }
            StartCoroutine(UpdateOil());
            // hasStart is set only on this path. OnEnable also runs before Start on the first
            // enable, and this flag keeps it from starting a second loop then.
            hasStart = true;

        }
    }
    void OnEnable()
    {
        if (!hasStart)
            return;
        StartCoroutine(UpdateOil());
    }
    void OnDisable()
    {
        this.StopCoroutine(UpdateOil());
    }

    IEnumerator UpdateOil()
    {
        while (isFree)
        {
            yield return new WaitForSeconds(0.3f);
            // Polls are skipped while the panel is shrunk to zero or inactive in the hierarchy.
            if (this.gameObject.transform.localScale != Vector3.zero && this.gameObject.activeInHierarchy)
            {
                ToggleWarning(CheckWarningFlag());

                FreshData();

                if (OilAddCanvas.isForEverOil())
                {
                    // Ends the loop after this pass, leaving the display fixed at full with the
                    // infinity sign.
                    isFree = false;

                    //label "buy Oil" 
                    if (button != null && button.activeSelf)
                    {
                        button.SetActive(false);
                    }
                    // 解决infinity 符号时 在字符串后的 一个 符号
                    if (pesentText && imageForever == null)
                    {
                        pesentText.text = "∞";
                    }
                    if (imageForever)
                    {
                        imageForever.enabled = true;
                        pesentText.enabled = false;
                    }
                    if (fillImageBg == null)
                    {
                        pesentImage.fillAmount = 1;
                    }
                    else
                    {
                        fillImageBg.ChangeValue(1);
                    }
                    // real money flag
                    if (realMoneyBuy_OilFlag)
                    {
                        realMoneyBuy_OilFlag.enabled = false;
                    }



                }
               
            }
        }
    }
    void FreashReduce()
    {
    }

    public void FreshData()
    {
        float m_remainAddoilTime = OilAdder.GetSington().remainAddoilTime;
        OilAdder.GetSington().SetTime(remainText, m_remainAddoilTime);
        if (pesentText.enabled)
        {
            // Rounded to a whole percent, so 44.6 shows "45%"; skipped once the text is hidden for
            // the infinity image.
            pesentText.text = Mathf.RoundToInt(OilAdder.GetSington().OilPesent()) + "%";
        }


        if (fillImageBg == null)
        {
            // OilPesent is a percent, so 45 becomes a fill of 0.45.
            pesentImage.fillAmount = OilAdder.GetSington().OilPesent() / 100f;
        }
        else
        {
            fillImageBg.ChangeValue(OilAdder.GetSington().OilPesent() / 100f);
        }

        if (realMoneyBuy_OilFlag)
        {
            // The real-money flag shows only when the PlayerPrefs key named by realMoneyBuy_Oil
            // holds 1.
            realMoneyBuy_OilFlag.enabled = PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1 ? true : false;
        }
    }
}
