/*
 * Plays career level 1 through Play.StartLevel and checks the rules held by
 * CarParkGameRule.single: the countdown clock, mission points, star and time bonuses, the fail
 * paths, pause, the scene buttons, the camera cycle, controls and level props. In a career level
 * Rule.time counts down. On MissionComplete the tests expect 110 for each new star and a time
 * bonus of (int)(Rule.time * 2), both added to the starting 1000 money. Several tests set
 * Rule.time or post events directly, so each result is reached in a few seconds of waiting.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    static CarParkGameRule Rule { get { return CarParkGameRule.single; } }

    [Fact]
    public void CareerLevelCountsDownServesThePointsAndWinsWithStarsAndBonus()
    {
        Play.StartLevel(1);
        Assert.NotNull(Play.Find("Level1(Clone)"));
        Assert.NotNull(Play.Find("Bus(Clone)"));
        Assert.Null(Play.Find("GiftAdButton"));
        // The best time shown for level 1 is 00:48, and a career level has no gift ad button.
        Assert.Equal("00:48", Play.Text("BestTime"));
        Play.Do("wait 2");
        // After two seconds the clock lies between 91 and 94. GameTime shows it as minutes and
        // seconds; for example, 92.4 shows as 01:32.
        Assert.True(Rule.time < 94 && Rule.time > 91);
        Assert.Equal("01:" + ((int)Rule.time - 60).ToString("00"), Play.Text("GameTime"));

        // Level 1 has two mission points. The first BusPeopleGoInOver does not reveal the final
        // point; the second reveals it after 1.5 s, together with Tip2.
        int points = Rule.missionCount;
        Assert.Equal(2, points);
        Play.Do("post BusPeopleGoInOver");
        Assert.Null(Play.Find("FinalPoint"));
        Play.Do("post BusPeopleGoInOver", "wait 1.5");
        Assert.NotNull(Play.Find("FinalPoint"));
        Assert.NotNull(Play.Find("Tip2(Clone)"));

        Play.Do("post MissionComplete", "wait 3");
        Assert.True(Play.Shown("StarBonus"));
        // Three new stars pay 3 × 110 = 330. The time bonus is twice the remaining time,
        // truncated, and both amounts are added to the starting 1000.
        int timeBonus = int.Parse(Play.Text("TimeBonus"));
        Assert.Equal("330", Play.Text("StarBonus"));
        Assert.Equal(timeBonus, (int)(Rule.time * 2));
        Assert.Equal(1000 + 330 + timeBonus, Play.User.money);
        Assert.Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
        // Winning stores 3 stars for level 1 and unlocks level 2. OnNextLevel then goes to Garage
        // with nowlevel set to 2.
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);

        Play.Do("CarParkGameRule OnNextLevel", "wait 1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(2, Play.User.nowlevel);
    }

    [Theory]
    [InlineData(50, 3, 0)]
    [InlineData(30, 2, 0)]
    [InlineData(30, 2, 1)]
    [InlineData(11, 1, 0)]
    [InlineData(9, 0, 0)]
    public void StarsFollowTheThresholdsAndOnlyNewStarsArePaid(float timeLeft, int stars, int starsBefore)
    {
        Play.StartLevel(1);
        Main.Sington().GetNowLevelData(1).nowStars = starsBefore;
        Play.Do("post MissionComplete", "wait 1");
        // Time is set one second after MissionComplete, so the test expects the stars to be judged
        // from Rule.time as it stands after this point.
        Rule.time = timeLeft;
        Play.Do("wait 1.1");
        int newStars = System.Math.Max(0, stars - starsBefore);
        Assert.Equal((newStars * 110).ToString(), Play.Text("StarBonus"));
        Assert.Equal("x" + newStars + "    x110", Play.Text("StarInfo"));
        // The stored stars never drop below those already held, for example max(2, 1) = 2.
        Assert.Equal(System.Math.Max(stars, starsBefore), Main.Sington().GetNowLevelData(1).nowStars);
        int timeBonus = (int)(Rule.time * 2);
        // Allows the clock to have run for up to one more second after Rule.time was set.
        Assert.True(timeBonus >= timeLeft * 2 - 2);
        Assert.Equal(1000 + newStars * 110 + timeBonus, Play.User.money);
    }

    [Fact]
    public void TimeOutShowsTheFailPanel()
    {
        Play.StartLevel(1);
        // With half a second left, the Time Out message shows after 1 s, and the fail panel
        // follows 1.5 s later with time scale set to 0.
        Rule.time = 0.5f;
        Play.Do("wait 1");
        Assert.Equal("Time Out!", Play.Text("Info"));
        Play.Do("wait 1.5");
        Assert.True(Play.Shown("FailTitle"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CrashShowsTheFailPanel()
    {
        Play.StartLevel(1);
        // OutSide is treated as a crash: after 3.5 s the message shows and the car can no longer
        // be driven, and the fail panel follows 2.5 s later.
        Play.Do("post OutSide", "wait 3.5");
        Assert.Equal("Your vehicle crashed!", Play.Text("Info"));
        Assert.False(Rule.userCar.canControl);
        Play.Do("wait 2.5");
        Assert.True(Play.Shown("FailTitle"));
    }

    [Fact]
    public void LosingAllTheGoodsShowsTheFailPanel()
    {
        Play.StartLevel(1);
        Assert.Equal("3/3", Play.Text("Goods"));
        // An exit by each of Good1 to Good3 costs one of the three goods, while the exit by
        // Nothing costs none, so the count ends at 0/3.
        Play.Do("GoodTriger OnTriggerExit Good1", "GoodTriger OnTriggerExit Nothing", "wait soon", "GoodTriger OnTriggerExit Good2", "GoodTriger OnTriggerExit Good3");
        Assert.Equal("0/3", Play.Text("Goods"));
        Play.Do("wait 2");
        Assert.Equal("All the goods lost!", Play.Text("Info"));
        Play.Do("wait 2.5");
        Assert.True(Play.Shown("FailTitle"));
    }

    [Fact]
    public void PauseStopsTheClockAndResumeRestartsIt()
    {
        Play.StartLevel(1);
        // Pause holds Rule.time exactly still over two seconds. After HidePause the clock falls by
        // more than 1.5 s in two seconds.
        Play.Do("CarParkGameRule ShowPause");
        float paused = Rule.time;
        Play.Do("wait 2");
        Assert.Equal(paused, Rule.time);
        Assert.True(Play.Shown("PauseTitle"));
        Play.Do("CarParkGameRule HidePause", "wait 2");
        Assert.True(Rule.time < paused - 1.5f);
        Assert.Null(Play.Find("PauseTitle"));
    }

    [Theory]
    [InlineData("OnMenu", "Cover")]
    [InlineData("OnReset", "ingame")]
    [InlineData("OnGarage", "Garage")]
    [InlineData("OnLevelSelect", "Garage")]
    public void LevelButtonsLoadTheirScenes(string button, string scene)
    {
        Play.StartLevel(1);
        // Each button is pressed with the pause panel open, and the test expects its scene to load
        // with time scale back at 1.
        Play.Do("CarParkGameRule ShowPause", "CarParkGameRule " + button, "wait 1");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraCyclesThroughTheInsideViewAndTheDashboard()
    {
        Play.StartLevel(1);
        SmoothFollow follow = Play.Get<SmoothFollow>("MainCamera");
        Assert.Equal("Camera1", follow.nowCameraName);
        // The camera cycles Camera1, FristCamera, CarBack, then back to Camera1. FristCamera is
        // the in-car view: it shows BusInside and DashTime, removes MiniMap and makes DashMap the
        // active MiniMap.single.
        Play.Do("CarParkGameRule CameraNextChange", "wait 0.5");
        Assert.Equal("FristCamera", follow.nowCameraName);
        Assert.True(Rule.isInCar);
        Assert.NotNull(Play.Find("BusInside"));
        Assert.NotNull(Play.Find("DashTime"));
        Assert.Null(Play.Find("MiniMap"));
        Assert.Equal(Play.Get<MiniMap>("DashMap"), MiniMap.single);
        Play.Do("CarParkGameRule CameraNextChange", "wait 0.5");
        Assert.Equal("CarBack", follow.nowCameraName);
        Assert.Null(Play.Find("BusInside"));
        Assert.Equal(Play.Get<MiniMap>("MiniMap"), MiniMap.single);
        // CarBack sits 6 units behind the bus and 2 above it, checked to within 0.5.
        Vector3 behind = Rule.userCar.transform.position - Rule.userCar.transform.forward * 6 + Vector3.up * 2;
        Assert.True(Vector3.Distance(behind, follow.transform.position) < 0.5f);
        // Taking a screenshot leaves the camera at Camera1.
        Play.Do("CarParkGameRule CameraNextChange", "CarParkGameRule GetScreenshotWithCameraList");
        Assert.Equal("Camera1", follow.nowCameraName);
    }

    [Fact]
    public void LevelControlsFollowTheChosenScheme()
    {
        // Clearing PlayerPrefs removes any CtrlType left over from another test. CtrlType 1 is set
        // after the level has started, and the test expects the Buttons controls within two
        // seconds; ChooseClicked then cycles 1 to 2, which shows the tilt controls.
        PlayerPrefs.DeleteAll();
        Play.StartLevel(1);
        PlayerPrefs.SetInt("CtrlType", 1);
        Play.Do("wait 2");
        Assert.NotNull(Play.Find("Controls/Buttons"));
        Assert.Null(Play.Find("Controls/Steering"));
        Play.Do("CarParkGameRule ShowPause", "CtrlChoose ChooseClicked");
        Assert.NotNull(Play.Find("Controls/Tilt"));
        Assert.Null(Play.Find("Controls/Buttons"));
    }

    [Fact]
    public void LevelPropsDanceLoopTheirColourAndGo()
    {
        Play.StartLevel(1);
        Assert.Equal("dance", Play.Get<Animator>("Dancer").state);
        Material door = Play.Get<Renderer>("ColorDoor").material;
        // The door colour is expected to cycle red, green, yellow and back to red at half
        // intensity within 36 frames of 1/30 s, 1.2 s in all. A frame matches a colour when the
        // red and green differences add up to less than 0.03, and seen records only a change of
        // match.
        Color[] loop = { Color.red * 0.5f, Color.green * 0.5f, Color.yellow * 0.5f };
        System.Collections.Generic.List<int> seen = new System.Collections.Generic.List<int>();
        for (int frame = 0; frame < 36; frame++)
        {
            Engine.Step(1f / 30);
            int at = System.Array.FindIndex(loop, c => Mathf.Abs(c.r - door.color.r) + Mathf.Abs(c.g - door.color.g) < 0.03f);
            if (at >= 0 && (seen.Count == 0 || seen[seen.Count - 1] != at)) seen.Add(at);
        }
        Assert.Equal(new[] { 0, 1, 2, 0 }, seen);
        Assert.NotNull(Play.Find("Smoke"));
        // The smoke is gone within four seconds.
        Play.Do("wait 4");
        Assert.Null(Play.Find("Smoke"));

        DancePeople dancer = Play.Get<DancePeople>("Dancer");
        // A three-point walk path, 1 + 1 + 2 = 4 units long. WalkToTarget starts IdleWalk, and
        // within five seconds the dancer is deactivated with UphillWalk as its last state.
        Transform[] walk = { new GameObject("W1").transform, new GameObject("W2").transform, new GameObject("Door").transform };
        walk[0].position = new Vector3(0, 0, 1);
        walk[1].position = new Vector3(0, 0, 2);
        walk[2].position = new Vector3(2, 0, 2);
        dancer.WalkToTarget(walk);
        Assert.Equal("IdleWalk", Play.Get<Animator>("Dancer").state);
        Play.Do("wait 5");
        Assert.False(dancer.gameObject.activeSelf);
        Assert.Equal("UphillWalk", dancer.GetComponent<Animator>().state);
    }
}
