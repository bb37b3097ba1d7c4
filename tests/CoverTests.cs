/*
 * Drives the Cover menu scene through Play and checks what each button leaves behind: shown
 * panels, the loaded scene, PlayerPrefs values, ModeInfo unlock and mode flags, and
 * Engine.quitRequested. Every test begins with Play.Start. Several tests reload Cover through
 * SceneReload to prove that a setting survives a fresh load, not just the live UI. Purchases
 * depend on ZallalinSDK.billingPaysForTest: while it is false, BillItem logs the item as unpaid
 * and never calls BuySucceeded, so only a test that sets it sees a paid unlock.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoverTests
{
    [Fact]
    public void CoverMenuShowsCoinsKeepsVolumesAndOpensPanelsAndScenes()
    {
        Play.Start();
        // Coins are set after Play.Start and checked one second later, so the test expects
        // CoinsText to pick up the new value without a scene reload.
        Play.User.money = 1234;
        Play.Do("wait 1");
        Assert.Equal("1234", Play.Text("CoinsText"));

        // Turning both toggles off stores 0 in the persisted mixer and music volumes. The reload
        // below then checks that the toggles are rebuilt from those stored values.
        Play.Do("Cover OnSound false", "Cover OnMusic false");
        Assert.Equal(0, PersistentAudioSettings.MixerVolume);
        Assert.Equal(0, PersistentAudioSettings.MusicVolume);
        SceneReload();
        Assert.False(Play.Get<Toggle>("Sound").isOn);
        Assert.False(Play.Get<Toggle>("Music").isOn);

        // OnSetting toggles the settings panel: the first call shows SettingTitle and the second
        // hides it. The social panel stays hidden until ToggleSocial is called.
        Play.Do("Cover OnSetting", "wait 1");
        Assert.True(Play.Shown("SettingTitle"));
        Play.Do("Cover OnSetting", "wait 1");
        Assert.False(Play.Shown("SettingTitle"));
        Assert.False(Play.Shown("SocialTitle"));
        Play.Do("Cover ToggleSocial", "wait 1");
        Assert.True(Play.Shown("SocialTitle"));

        // The test expects the Help and Shop scenes to be loaded within a tenth of a second. The
        // reload returns to Cover before Coins OnShop is pressed.
        Play.Do("Cover OnHelp", "wait 0.1");
        Assert.Equal("Help", Application.loadedLevelName);
        SceneReload();
        Play.Do("Coins OnShop", "wait 0.1");
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    /// <summary>
    /// Reloads Cover and waits one second, so the next lookup sees the rebuilt scene rather than
    /// objects from the old one.
    /// </summary>
    static void SceneReload()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Cover");
        Play.Do("wait 1");
    }

    [Fact]
    public void FirstPlayGoesToLevelOneAndLaterPlaysToTheGarageWithModesOff()
    {
        Play.Start();
        // nowlevel 7 and IsFreeMode 1 are set to prove that the first OnPlayer overrides both: it
        // loads ingame with level 1 and turns free mode off.
        Play.User.nowlevel = 7;
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Play.Do("Cover OnPlayer", "wait 1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, Play.User.nowlevel);
        Assert.NotNull(Play.Find("Level1(Clone)"));
        Assert.False(ModeInfo.GetSington().IsInFreeMode());

        // After the reload the same button leads to Garage instead, and it again clears a stored X
        // mode flag.
        SceneReload();
        PlayerPrefs.SetInt("IsXMode", 1);
        Play.Do("Cover OnPlayer", "wait 1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.False(ModeInfo.GetSington().IsInXMode());
    }

    [Fact]
    public void LockedFreeModeShowsItsPanelAndStarsAndStaysLockedWhenUnpaid()
    {
        Play.Start();
        Play.Do("wait 1");
        // In a fresh start free mode is locked and no stars have been earned, which shows as 0/30.
        Assert.True(Play.Child("CoverPanel", "FreeModeLock").activeSelf);
        Assert.Equal("0/30", Play.Text("Stars"));

        // Pressing a locked mode keeps the Cover scene and opens that mode's price panel.
        Play.Do("Cover OnFreeMode", "wait 1");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.True(Play.Shown("FreeModePrice"));

        // Every purchase and unlock entry is pressed while billing is unpaid, and the asserts
        // below expect neither mode to unlock.
        Play.Do("FreeModePopPanel OnRealMoneyBuy", "Cover OnrealMoneyBy", "XModePopPanel OnRealMoneyBuy", "Cover BuySucceeded", "Cover UnlockXMode");
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Assert.False(ModeInfo.GetSington().UnlockXMode());
        Assert.True(Play.Child("CoverPanel", "FreeModeLock").activeSelf);
    }

    [Fact]
    public void RewardAdUnlocksFreeModeWhichEntersTheGarageInFreeMode()
    {
        Play.Start();
        // No wait comes before the assert, so the test expects the free mode lock to clear within
        // this same call.
        Play.Do("Cover OnWatchAdUnlockMode");
        Assert.False(Play.Child("CoverPanel", "FreeModeLock").activeSelf);
        Play.Do("Cover OnFreeMode", "wait 1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(ModeInfo.GetSington().IsInFreeMode());
        Assert.False(ModeInfo.GetSington().IsInXMode());
    }

    [Fact]
    public void PaidPurchaseUnlocksXModeWhichEntersTheGarageInXMode()
    {
        Play.Start();
        Play.Do("Cover OnXMode", "wait 1");
        Assert.Equal("Cover", Application.loadedLevelName);
        // Billing is made to pay only after the X mode panel is open. From here on, BillItem calls
        // BuySucceeded on the component it is given, and the test expects this to unlock X mode
        // only.
        ZallalinSDK.Instance().billingPaysForTest = true;
        Play.Do("XModePopPanel OnRealMoneyBuy");
        Assert.False(Play.Child("CoverPanel", "XModeLock").activeSelf);
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Play.Do("Cover OnXMode", "wait 1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(ModeInfo.GetSington().IsInXMode());
    }

    [Fact]
    public void StarsUnlockFreeModeOnlyWhenStarUnlockIsUsed()
    {
        Play.Start();
        // Three stars on each of levels 1 to 10 make 30 stars in all. They do not unlock free mode
        // while useStarUnlock is false.
        for (int level = 1; level <= 10; level++) Main.Sington().GetNowLevelData(level).nowStars = 3;
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        ModeInfo.GetSington().useStarUnlock = true;
        // With star unlock on, dropping one level to 2 stars (29 in all) is not enough; restoring
        // it to 3 stars unlocks free mode.
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Main.Sington().GetNowLevelData(1).nowStars = 3;
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
    }

    [Fact]
    public void ControlSchemeIsChosenOrCycledAndKept()
    {
        Play.Start();
        // Choose3 stores CtrlType 2 and shows the tilt view. ChooseClicked then cycles 2 to 0,
        // which the reload shows as the steering view.
        Play.Do("CtrlChoose Choose3");
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        Assert.True(Play.Child("CtrlChoose", "CtrlTilt").activeSelf);
        Assert.False(Play.Child("CtrlChoose", "CtrlSteering").activeSelf);
        Play.Do("CtrlChoose ChooseClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType"));
        SceneReload();
        Assert.True(Play.Child("CtrlChoose", "CtrlSteering").activeSelf);
    }

    [Fact]
    public void ExitDialogQuitsClosesAndShowsMoreGames()
    {
        Play.Start();
        // ShowMoreGame leaves the dialog open, and No then removes it without requesting quit. The
        // reload brings the dialog back so that Yes can be tested.
        Play.Do("ExitGame ShowMoreGame", "ExitGame No");
        Assert.Null(Play.Find("ExitGame"));
        Assert.False(Engine.quitRequested);
        SceneReload();
        Play.Do("ExitGame Yes");
        Assert.True(Engine.quitRequested);
    }
}
