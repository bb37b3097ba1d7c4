/*
 * Drives the in-game HUD and result panels of a parking level. At start it fades a black mask out,
 * and every 0.3 seconds it polls the rule object to redraw the time text and fill bars. Pause,
 * win, fail, result, reward and trailer-unload panels are shown through UITween calls keyed by
 * panel name. Reward methods play an animation first and add the amount to the user data only
 * after the animation time has passed. Several methods reach through CarParkGameRule.single to
 * freeze or release the player's car, so that static instance and its userCar must exist when they
 * run.
 */
using GaldeNor.Runtime;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour {
    public CarParkGameRule gameRule;
    public Text gameTimeText;
    public Text goodText;

    public FillImage timeImageGame;
    public FillImage timeImageCar;

    public Text tiemStart;

    public Text infoText;
    public Text infoText_GameOver;

    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public GameObject result;
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text timeInfo;

    public Text freeBonue;
    public Text freeTotalInfo;

    public Text traillerBonue;
    public Text traillerTotalInfo;

    public Text bestTime;

    public Text cashAnimText;
    public GetRewardAnim cashAnim;

    public Text goldAnimText;
    public GetRewardAnim goldAnim;

    public GameObject blackmask;

    /// <summary>
    /// Seconds the black mask stays fully shown after Start before its fade begins.
    /// </summary>
    public float balcktime = 2f;
    /// <summary>
    /// Set once the fail panel opens; OpenFail checks it so repeat calls don't reshow or retween
    /// the panel.
    /// </summary>
    public bool isShowFail = false;

    public GameObject[] ctrls;

    public Canvas dsdf;

    /// <summary>
    /// Minutes and seconds split out of gameRule.time by FreashTime on each tick.
    /// </summary>
    private int fen;
    private int miao;

    public Button unloadButton;
    public Button restartButton;
    public Button restartButtonOutSide;
    public GameObject[] hideUI;

    [Header("=== X Mode UI ===")]

    public Text factoryUIName;
    public Text distanceUI;
    public Text rewardUI;
    public float delayShowResultTime; 
    /// <summary>
    /// Callback stored by ShowXModeResult and invoked when the X-mode reward panel closes.
    /// </summary>
    UnityEngine.Events.UnityAction getRewardFinishAction;

    private void Start() {

        blackmask.SetActive(true);

        // The false argument makes this delay follow Time.timeScale, unlike the other delayed
        // calls here, which pass true to ignore it.
        DOVirtual.DelayedCall(balcktime, () => {
            blackmask.GetComponent<CanvasGroup>().DOFade(0, 1);
            blackmask.SetActive(false);
        }, false);

        // Re-applies the saved control type two seconds in, called by name through Invoke, so car
        // control UI objects present by then pick it up.
        Invoke("FreashCtrl", 2);

        DOVirtual.DelayedCall(1, () => {
            // The tip appears only in free mode or X mode; it shows after one second and hides
            // three seconds later, both timed on unscaled time.
            if (ModeInfo.GetSington().IsInFreeMode() || ModeInfo.GetSington().IsInXMode()) {
                UITween.ShowTween("FreeModeTip");
                DOVirtual.DelayedCall(3, () => {
                    UITween.SetTweenHide("FreeModeTip");
                }, true);
            }
        }, true);

        // Starts the endless time-refresh loop, which runs for the life of this component.
        StartCoroutine(FreashTime());
    }

    public void OpenPause() {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }

    public void OnFreeTip() {
        UITween.SetTweenHide("FreeModeTip");
        TimeManager.scale = 1;
    }

    public void ClosePause() {
        // Re-applies the control type on resume, so a change made in the pause menu takes effect.
        FreashCtrl();
        UITween.HideTween("Pause");
        // Deactivation waits one unscaled second so the hide tween has time to play first.
        DOVirtual.DelayedCall(1, () => {
            pause.SetActive(false);
        }, true);
    }

    public void OpenFail() {
        if (!isShowFail) {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }

    public void FreashCtrl() {
        CarControlUI[] cards = FindObjectsOfType<CarControlUI>();
        for (int i = 0; i < cards.Length; i++) {
            // Reads the saved control index on every call, defaulting to 0 when no choice has been
            // stored.
            cards[i].ChangeCtrl(PlayerPrefs.GetInt("CtrlType", 0));
        }
    }

    public void OpenWin() {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public void OpenResult() {
        // Hides the pause panel first if it is open, so the result panel is not shown over it.
        if (pause.activeInHierarchy)
            UITween.SetTweenHide("Pause");
  
        result.SetActive(true);
        UITween.ShowTween("Result");
    }

    public string GetTimeString(float mtime) {
        // Truncates rather than rounds: for example 125.7 seconds gives 2 minutes and 5 seconds,
        // shown as 02:05.
        int minutes = (int)(mtime / 60);
        int seconds = (int)(mtime - (minutes * 60));
        return minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB) {
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        // Total is the plain sum of both bonuses, e.g. 300 and 150 show 450.
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
    }

    public void SetResultInfo(int guideNum, int guideInt, int guideTotl, int trailer = 0, int target = 0) {
        // Shows the two counts side by side, each with an x prefix, e.g. 3 and 50 give "x3
        // x50".
        freeBonue.text = "x" + guideNum + "    x" + guideInt;
        freeTotalInfo.text = string.Empty + guideTotl;
        // Trailer fields are optional; when traillerBonue is unassigned, the trailer and target
        // values are ignored.
        if (traillerBonue != null) {
            traillerBonue.text = string.Empty + trailer;
            traillerTotalInfo.text = string.Empty + target;
        }
    }

    private void Update() {
    }

    public void ShowInfo(string info) {
        infoText.text = info;
        // Writes the same message to both the in-game label and the game-over label, so either
        // panel shows it.
        infoText_GameOver.text = info;
        UITween.ShowTween("ShowInfo");
    }

    public void FreashGoodData(string info) {
        goodText.text = info;
    }

    IEnumerator FreashTime() {
        while (true) {
            // Refreshes about three times a second rather than every frame; the loop never exits,
            // so it stops only when its GameObject is deactivated or this component is destroyed.
            yield return new WaitForSeconds(0.3f);

            fen = (int)(gameRule.time / 60);
            // Same truncating split as GetTimeString: a time of 95.4 gives fen 1 and miao 35.
            miao = (int)(gameRule.time - fen * 60);

            // While the start countdown label is active it gets the time; otherwise the main game
            // timer label does.
            if (tiemStart.gameObject.activeInHierarchy) {
                tiemStart.text = fen.ToString("00") + ":" + miao.ToString("00");
            } else {
                gameTimeText.text = fen.ToString("00") + ":" + miao.ToString("00");
            }

            // The car bar takes the ratio when the game bar is scaled to zero or the car bar is
            // active; otherwise the game bar does. For example, time 30 of totalTime 120 gives
            // 0.25.
            if (timeImageGame.gameObject.transform.localScale == Vector3.zero || timeImageCar.gameObject.activeInHierarchy) {
                timeImageCar.ChangeValue(gameRule.time / gameRule.totalTime);
            } else {
                timeImageGame.ChangeValue(gameRule.time / gameRule.totalTime);
            }
        }
    }

    public void ShowReward(int reward) {
        Debug.Log("Show Reward : " + reward + " --> Time " + Time.time, cashAnim.gameObject);
        cashAnimText.text = "+" + reward.ToString();
        cashAnim.PlayAnim();
        // Money is credited only after the animation's duration, on unscaled time, so the balance
        // changes when the animation finishes.
        DOVirtual.DelayedCall(cashAnim.animTime, () => {
            Main.Sington().GetUserData().money += reward;
        }, true);
    }

    public void ShowChangetrailer() {
        UITween.ShowTween("ChangeTrailer");
    }

    public void ToggleUnLoader(bool flag) {
        Debug.Log("unload button----->" + flag);
        unloadButton.gameObject.SetActive(flag);

        // Showing the button also stops the car: its velocity is zeroed and control stays disabled
        // until SetUnloadHide restores it.
        if (flag) {
            UITween.ShowTween("UnloadTrailer");
            // Passing true activates every object in hideUI; SetUnloadHide deactivates them again.
            ToggleHideUi(true);
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
            CarParkGameRule.single.userCar.canControl = false;
        }
    }

    public void SetUnloadHide()
    {
        UITween.HideTween("UnloadTrailer");
        ToggleHideUi(false);
        CarParkGameRule.single.userCar.canControl = true;
    }

    public void ShowGoldReward(int reward) {
        Debug.Log("Show Reward : " + reward + " --> Time " + Time.time, cashAnim.gameObject);
        goldAnimText.text = "+" + reward.ToString();
        goldAnim.PlayAnim();
        // Gold is added after goldAnim's duration, the same way ShowReward adds money.
        DOVirtual.DelayedCall(goldAnim.animTime, () => {
            Main.Sington().GetUserData().gold += reward;
        }, true);
    }

    public void ToggleRestartButton(bool flag)
    {
        restartButton.gameObject.SetActive(flag);
    }

    public void ToggleRestartButton(bool flag, bool isControlRestart2, bool restart2Flag)
    {
        ToggleRestartButton(flag);
        // The outside restart button changes only when isControlRestart2 is true; otherwise its
        // state is left as it is.
        if (isControlRestart2)
        {
            restartButtonOutSide.gameObject.SetActive(restart2Flag);
        }
    }

    public void ToggleHideUi(bool flag)
    {
        for (int i = 0; i < hideUI.Length; i++) {
            hideUI[i].SetActive(flag);
        }
    }

    /// <param name="backAction">action invoke when close reward panel</param>
    public void ShowXModeResult(string factoryName, int distance, int reward, UnityEngine.Events.UnityAction backAction)
    {
        factoryUIName.text = factoryName;
        distanceUI.text = string.Empty + distance + "KM";
        rewardUI.text = string.Empty + reward;
        CarParkGameRule.single.userCar.canControl = false;
        UITween.ShowTween("XModeResult");
        // A null backAction keeps the previous callback, so CloseRewardpanel may run an older one.
        if (backAction != null)
            getRewardFinishAction = backAction;
    }

    public void CloseRewardpanel()
    {
        UITween.SetTweenHide("XModeResult");

        // Runs after the hide has started, and on every close, because the callback is not cleared
        // once it has run.
        if (getRewardFinishAction != null)
            getRewardFinishAction();
    }
}
