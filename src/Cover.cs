/*
 * Runs the cover menu. At start it shows lock overlays for locked modes, syncs the sound and music
 * toggles with the saved volumes, and shows the social panel only on first launch. Menu buttons
 * write PlayerPrefs mode flags, then load the Garage or ingame scene through the Loading scene. A
 * locked mode shows an unlock panel instead. Free mode can be unlocked through a rewarded ad or a
 * purchase, and the overridden success callbacks save the unlock flag and refresh the overlays.
 */
using Facebook.Unity;
using GaldeNor.Runtime;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;
using WelbeVel.TMS;

public class Cover : ZallalinComponent {
    public Toggle music;
    public Toggle sound;
    bool isSettingOpen = false;

    public string key;

    public GameObject lockedFreeMode;
    public GameObject xMode;

    /// <summary>
    /// Tracks whether the social panel is hidden; ToggleSocial flips it, and the first launch
    /// clears it.
    /// </summary>
    public bool isHide = true;

    // Use this for initialization
    void Start() {

        CheckFreeMode();

        UITween.ShowTween("Cover");

        // Toggles are only ever switched off here, when the saved volume is exactly zero; any
        // nonzero volume leaves them as they are.
        if (PersistentAudioSettings.MixerVolume == 0) {
            sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0) {
            music.isOn = false;
        }

        UITween.SetTweenHide("Social");
        // FirstOpen stays 0 until the first launch stores 1, so the social panel pops up once
        // only.
        if (PlayerPrefs.GetInt("FirstOpen", 0) == 0)
        {
            isHide = false;
            PlayerPrefs.SetInt("FirstOpen", 1);
            UITween.ShowTween("Social");
        }

        Main.Sington();
    }

    public void OnSound(bool ison) {

        if (ison) {

            // Volume is binary here: 1 when on, 0 when off.
            PersistentAudioSettings.MixerVolume = 1;

        } else {
            PersistentAudioSettings.MixerVolume = 0;
        }

    }

    public void OnMusic(bool ison) {

        if (ison) {

            PersistentAudioSettings.MusicVolume = 1;

        } else {

            PersistentAudioSettings.MusicVolume = 0;

        }
    }

    public void OnSetting() {

        // Each call flips between showing and hiding the setting panel, tracked by isSettingOpen.
        if (!isSettingOpen) {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        } else {
            isSettingOpen = false;
            UITween.HideTween("Setting");

        }
    }

    public void OnCloseSetting() {
        UITween.HideTween("Setting");
    }

    public void OnHelp() {
        ChangeScene.StartChange("Help", 2);
    }

    public void OnPlayer() {

        // The first press (FristTime still 0) sets level 1 and goes straight into the game; later
        // presses go to the Garage. Both paths clear the free and X mode flags first.
        if (PlayerPrefs.GetInt("FristTime", 0) == 0) {

            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 0);
            Main.Sington().GetUserData().nowlevel = 1;
            Loading.LoadScene("ingame", "Loading");
            // The flag is saved right after the load call, so the next press takes the Garage
            // path.
            PlayerPrefs.SetInt("FristTime", 1);
            Main.Sington().isfirstgame = false;
        } else {
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 0);
            Loading.LoadScene("Garage", "Loading");
            Main.Sington().isfirstgame = false;
        }
    }



    public void UnlockFreeMode() {
        // Saves the unlock flag before CheckFreeMode runs, so the overlay refresh sees it.
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        CheckFreeMode();
        UITween.SetTweenHide("FreeMode");
    }

    public void UnlockXMode() {
        PlayerPrefs.SetInt(ModeInfo.GetSington().XModeIsUnLock, 1);
        CheckFreeMode();
        UITween.SetTweenHide("XMode");
    }

    public void OnFreeMode() {
        // If unlocked, it enters the Garage in free mode with X mode cleared; if locked, it shows
        // the unlock panel and logs that it was shown.
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            Loading.LoadScene("Garage", "Loading");
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 0);
        }
        else
        {
            UITween.ShowTween("FreeMode");
            AnalyticsEvent.LogUnlockGameModeShowMenu("Free Mode");
        }
    }

    public void OnXMode()
    {
        if (ModeInfo.GetSington().UnlockXMode())
        {
            Loading.LoadScene("Garage", "Loading");
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        }
        else
        {
            UITween.ShowTween("XMode");
            AnalyticsEvent.LogUnlockGameModeShowMenu("XMode");
        }
    }

    public void OnXModeEnter()
    {
        // Enters X mode directly, without the unlock check that OnXMode makes.
        Loading.LoadScene("Garage", "Loading");
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 1);
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
    }

    public void OnWatchAdUnlockMode() {
        // Passes this component so the SDK can call back into the overridden OnRewardAdCompleted.
        ZallalinSDK.Instance().WatchRewardAd(this);
        AnalyticsEvent.LogUnlockGameModeClick("Free Mode", "ByWatch Ad");
    }

    public override void OnRewardAdCompleted()
    {
        // Called back after a rewarded ad; it unlocks free mode and logs the success.
        UnlockFreeMode();
        AnalyticsEvent.LogUnlockGameModeSuccess("Free Mode", "ByWatch Ad");
    }

    public void OnrealMoneyBy() {
        // Bills the item named by key, with this component as the receiver for BuySucceeded.
        ZallalinSDK.Instance().BillItem(this, key);
        AnalyticsEvent.LogUnlockGameModeClick("Free Mode", "ByDollar");
    }

    public override void BuySucceeded() {
        UnlockFreeMode();
        AnalyticsEvent.LogUnlockGameModeSuccess("Free Mode", "ByDollar");
    }

    public void CheckFreeMode()
    {
        // Each overlay is active while its mode is locked and hidden once the mode is unlocked.
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            lockedFreeMode.SetActive(false);
        }
        else
        {
            lockedFreeMode.SetActive(true);
        }

        if (ModeInfo.GetSington().UnlockXMode())
        {
            xMode.SetActive(false);
        }
        else
        {
            xMode.SetActive(true);
        }
    }

    public void ToggleSocial()
    {
        // Shows the panel when hidden and hides it when shown, keeping isHide in step.
        if (isHide)
        {
            UITween.ShowTween("Social");
            isHide = false;
        }
        else
        {
            UITween.HideTween("Social");
            isHide = true;
        }
    }
}
