/*
 * Tests free mode and X mode in the ingame scene. Free mode is entered through Play.EnterFreeMode,
 * and X mode through EnterXMode, which sets the XModeIsUnLock pref so that OnXMode reaches the
 * Garage and Garage OnPlay starts the level. Free mode counts Rule.time up and pays 100 for each
 * reward node. X mode pays its unload reward only when the reward panel is closed. The navigation
 * test follows one route as the camera cycle moves it between MiniMap and DashMap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
    static CarParkGameRule Rule { get { return CarParkGameRule.single; } }

    static void EnterXMode()
    {
        Play.Start();
        PlayerPrefs.SetInt("XModeIsUnLock", 1);
        Play.Do("Cover OnXMode", "wait 1", "Garage OnPlay", "wait 1");
    }

    /// <summary>
    /// Returns the first point in usingPoins, which the navigation test uses as the route target.
    /// </summary>
    static GameObject ActivePoint()
    {
        return Play.Get<FreeModeRandomPoint>("FreeMode(Clone)").usingPoins[0];
    }

    [Fact]
    public void FreeModeCountsUpPaysRewardNodesAndShowsTheResult()
    {
        Play.EnterFreeMode();
        Assert.NotNull(Play.Find("FreeMode(Clone)"));
        // Five reward points are active; free mode shows no best time but does have an exit
        // button.
        Assert.Equal(5, Play.Get<FreeModeRandomPoint>("FreeMode(Clone)").usingPoins.Count(p => p.activeSelf));
        Assert.Null(Play.Find("BestTime"));
        Assert.NotNull(Play.Find("ExitButton"));
        float before = Rule.time;
        Play.Do("wait 2");
        Assert.True(Rule.time > before + 1.9f);

        // Two reward nodes are collected: freeModeNum is 0 one second later, +100 shows at 2.2 s,
        // and money reaches 1000 + 2 × 100 = 1200 at 3.2 s. The exit result shows the two nodes at
        // 100 each, 200 in all.
        Play.Do("CarParkGameRule FreeModeGetRewardNode", "CarParkGameRule FreeModeGetRewardNode", "wait 1");
        Assert.Equal(0, Rule.freeModeNum);
        Play.Do("wait 1.2");
        Assert.Equal("+100", Play.Text("CashReward"));
        Play.Do("wait 1");
        Assert.Equal(1200, Play.User.money);

        Play.Do("CarParkGameRule OnExit", "wait 1");
        Assert.Equal("x2    x100", Play.Text("FreeBonus"));
        Assert.Equal("200", Play.Text("FreeTotal"));
    }

    [Fact]
    public void NavigationDrawsTheRouteOnTheMapInUseAndClearsIt()
    {
        Play.EnterFreeMode();
        GameObject target = ActivePoint();
        Play.Do("CarParkGameRule Addnavigation " + target.name);
        TrafficNavigation.MapNavigation route = TrafficNavigation.GetInstance().targetNavigationList.Single().mapNavigation;
        // A route has at least four dots and one straight segment between each pair of
        // neighbouring dots, all parented to MiniMap.
        Assert.True(route.dotItems.Count >= 4);
        Assert.Equal(route.dotItems.Count - 1, route.straightItems.Count);
        Assert.All(route.dotItems, dot => Assert.Equal("MiniMap", dot.transform.parent.name));
        // Each segment's local rotation must turn the x axis onto the direction from one dot to
        // the next. Legs shorter than 0.01 are skipped because their direction is undefined.
        for (int i = 1; i < route.dotItems.Count; i++)
        {
            Vector3 leg = route.dotItems[i].transform.localPosition - route.dotItems[i - 1].transform.localPosition;
            if (leg.magnitude > 0.01f) Assert.True(Vector3.Distance(leg.normalized, route.straightItems[i - 1].transform.localRotation * new Vector3(1, 0, 0)) < 0.01f);
        }
        Assert.Equal(target, Play.Get<MissionArrow>("MissionArrow").missionTarget);

        // Switching to the in-car camera rebuilds the route on DashMap, and the target becomes one
        // of the DashMap points.
        Play.Do("CarParkGameRule CameraNextChange");
        route = TrafficNavigation.GetInstance().targetNavigationList.Single().mapNavigation;
        Assert.All(route.dotItems, dot => Assert.Equal("DashMap", dot.transform.parent.name));
        Assert.Contains(Play.Get<MiniMap>("DashMap").points, p => p.gameObject == target);

        // ClearExtraPoint empties the navigation list, deactivates every dot and segment of the
        // last route, and clears the arrow's target.
        Play.Do("CarParkGameRule ClearExtraPoint");
        Assert.Empty(TrafficNavigation.GetInstance().targetNavigationList);
        Assert.All(route.dotItems.Concat(route.straightItems), item => Assert.False(item.activeSelf));
        Assert.Null(Play.Get<MissionArrow>("MissionArrow").missionTarget);

        // Back on the outside view, MiniMap again has one MapPoint_ child for each active reward
        // point, 5 here.
        Play.Do("CarParkGameRule CameraNextChange", "wait 0.1");
        Transform map = Play.Find("MiniMap").transform;
        Assert.Equal(5, Enumerable.Range(0, map.childCount).Count(i => map.GetChild(i).name.StartsWith("MapPoint_")));
    }

    [Fact]
    public void BackToTheRoadPutsTheBusOnTheNearestRoadPoint()
    {
        Play.EnterFreeMode();
        // From (10, 3, 50) the bus is placed at (0, 0.5, 50) facing +z and stays kinematic for
        // under a second. From (90, 0, 25) it goes to (90, 0.5, 20) facing +x.
        Rule.userCar.transform.position = new Vector3(10, 3, 50);
        Play.Do("CarParkGameRule GetNearstPoint");
        Assert.Equal(new Vector3(0, 0.5f, 50), Rule.userCar.transform.position);
        Assert.Equal(new Vector3(0, 0, 1), Rule.userCar.transform.forward);
        Assert.True(Rule.userCar.GetComponent<Rigidbody>().isKinematic);
        Play.Do("wait 1");
        Assert.False(Rule.userCar.GetComponent<Rigidbody>().isKinematic);

        Rule.userCar.transform.position = new Vector3(90, 0, 25);
        Play.Do("CarParkGameRule GetNearstPoint");
        Assert.Equal(new Vector3(90, 0.5f, 20), Rule.userCar.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), Rule.userCar.transform.forward);
    }

    [Fact]
    public void XModeUnloadsTheTrailerPaysTheLoaderAndRestartsAtTheEntry()
    {
        EnterXMode();
        Assert.NotNull(Play.Find("XMode"));
        Assert.Null(Play.Find("Goods"));
        // Showing the unloader brings up the unload button and info. The reward panel reads
        // Sawmill, 500 and 15KM, but money stays 1000 until CloseRewardpanel adds the 500.
        Play.Do("CarParkUICtrl ToggleUnLoader true");
        Assert.NotNull(Play.Find("UnloadButton"));
        Assert.NotNull(Play.Find("UnloadInfo"));
        Play.Do("CarParkGameRule UnloadTraillerAction", "wait 1");
        Assert.Equal("Sawmill", Play.Text("Factory"));
        Assert.Equal("500", Play.Text("Reward"));
        Assert.Equal("15KM", Play.Text("Distance"));
        Assert.Equal(1000, Play.User.money);
        Play.Do("CarParkUICtrl CloseRewardpanel", "CarParkUICtrl SetUnloadHide");
        Assert.Equal(1500, Play.User.money);
        Assert.False(Play.Shown("Reward"));
        Assert.Null(Play.Find("UnloadInfo"));
        Assert.NotNull(Play.Find("GameTime"));

        Play.Do("CarParkGameRule OnExit", "wait 1");
        // The exit result counts one trailer, worth 500.
        Assert.Equal("1", Play.Text("TrailerBonus"));
        Assert.Equal("500", Play.Text("TrailerTotal"));

        // RestarButtonClicked puts the bus back at the X mode entry (40, 0, 0) from anywhere, and
        // ToggleXModeLevel removes the XMode object.
        Rule.userCar.transform.position = new Vector3(5, 5, 5);
        Play.Do("CarParkGameRule RestarButtonClicked");
        Assert.Equal(new Vector3(40, 0, 0), Rule.userCar.transform.position);
        Play.Do("CarParkGameRule ToggleXModeLevel");
        Assert.Null(Play.Find("XMode"));
    }

    [Fact]
    public void SecondXModeLevelComesFromItsPrefab()
    {
        Play.Start();
        // isaddxmode2 makes X mode spawn XMode2(Clone) in place of the XMode object.
        PlayerPrefs.SetInt("isaddxmode2", 1);
        PlayerPrefs.SetInt("XModeIsUnLock", 1);
        Play.Do("Cover OnXMode", "wait 1", "Garage OnPlay", "wait 1");
        Assert.NotNull(Play.Find("XMode2(Clone)"));
        Assert.Null(Play.Find("XMode"));
    }
}
