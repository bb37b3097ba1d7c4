// The host's scenes and prefabs: Unity scenes are not written, so this builds the objects each scene or
// prefab would hold, with the fields the scripts read filled in. Names are what the commands type.
using System.Collections.Generic;
using System.Linq;
using EnhancedUI.EnhancedScroller;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and prefab of the host in code: each builder creates GameObjects, adds the
/// game's scripts and fills the fields those scripts read, and Register maps each scene name or
/// prefab path to its builder before Program loads "Cover". The small helpers (Obj, New, Label,
/// Panel, Objs, Gauge) do all the object creation, so every object gets its name, parent and active
/// state the same way. Panels start scaled to zero, which Program.Look counts as hidden, and
/// UITween reveals them by tween name. The Garage builder and Scroller fetch cell prefabs with
/// Resources.Load, using the same paths Register adds as prefabs.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Cover", Cover);
        Engine.AddScene("Loading", () => New<Loading>("Loading"));
        Engine.AddScene("Help", () => Label("Help", null, "Help"));
        Engine.AddScene("Shop", () => Label("Shop", null, "Shop"));
        Engine.AddScene("Garage", Garage);
        Engine.AddScene("ingame", Ingame);
        Engine.AddScene("scene1", Roads);
        Engine.AddPrefab("InfoWindows", InfoWindows);
        Engine.AddPrefab("WatchAdToUnlockItem", UnlockDialog);
        Engine.AddPrefab("Garage/CarCell", CarCell);
        Engine.AddPrefab("Garage/PaintCell", () => ItemCell(CarItemsView.ItemType.paint));
        Engine.AddPrefab("Garage/WheelCell", () => ItemCell(CarItemsView.ItemType.wheel));
        Engine.AddPrefab("Garage/ImageCell", () => ItemCell(CarItemsView.ItemType.image));
        Engine.AddPrefab("Garage/FirstPurchaseItem", FirstPurchaseItem);
        // Forty level prefabs, "Level/Level1" to "Level/Level40", each built on demand by Level
        // with its own number.
        for (int level = 1; level <= 40; level++)
        {
            // The copy is needed because a C# for loop shares one variable across iterations; a
            // lambda capturing level directly would see its final value 41 for every prefab.
            int n = level;
            Engine.AddPrefab("Level/Level" + n, () => Level(n));
        }
        Engine.AddPrefab("Level/FreeMode", FreeMode);
        Engine.AddPrefab("Level/XMode2", () => Obj("XMode2"));
        // All four bus paths, "Bus/0" to "Bus/3", use the same Bus builder, so every car choice
        // gets an identical bus.
        for (int car = 0; car < 4; car++)
        {
            Engine.AddPrefab("Bus/" + car, Bus);
        }
        Engine.AddPrefab("Tip1", () => Label("Tip1", null, "Drive to the bus stop and let the people in.").gameObject);
        Engine.AddPrefab("Tip2", () => Label("Tip2", null, "Now drive to the final point and park.").gameObject);
        Engine.AddPrefab("OilAddCanvas", OilCanvas);
    }

    // ---- helpers ----

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale as they are,
        // rather than adjusting them to hold its world pose; a null parent leaves the object at
        // the scene root.
        go.transform.SetParent(parent, false);
        // With active false the object exists but its scripts' Start does not run until something
        // activates it.
        go.SetActive(active);
        return go;
    }

    static T New<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        // Returns the component rather than the object, so callers can fill its fields in the same
        // statement.
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        // Name and text are separate: the name is what commands and Look print before the colon,
        // the text is what follows it.
        Text label = New<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A panel that UITween shows and hides by its tween name.</summary>
    static GameObject Panel(string tweenName, Transform parent, bool shown = false, bool active = true)
    {
        // The object is named after the tween so that a typed command and UITween both find it by
        // that one name.
        GameObject go = Obj(tweenName, parent, active);
        go.AddComponent<UITween>().tweenName = tweenName;
        // A zero scale hides the panel and every descendant from Look, since Shown walks up the
        // parents and rejects any zero scale; for example the "Star" under "BestStar1" stays
        // hidden until that panel is scaled up.
        go.transform.localScale = shown ? Vector3.one : Vector3.zero;
        return go;
    }

    static GameObject[] Objs(Transform parent, params string[] names)
    {
        List<GameObject> list = new List<GameObject>();
        // Children keep the order of the names, and that order matters: CarControlUI.ChangeCtrl
        // activates only the entry whose index equals the type, so type 0 is "Steering", 1
        // "Buttons" and 2 "Tilt".
        foreach (string name in names) list.Add(Obj(name, parent));
        return list.ToArray();
    }

    static T Gauge<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Obj(name, parent);
        // The Image goes on first because FillImage.ChangeValue sets the fill on the Image of its
        // own object.
        go.AddComponent<Image>();
        return go.AddComponent<T>();
    }

    // ---- Cover ----

    static void Cover()
    {
        Transform canvas = Obj("Canvas").transform;
        GameObject coverPanel = Panel("Cover", canvas);
        // The tween name stays "Cover" while the object is renamed, so a typed "Cover" reaches
        // only the child holding the Cover script and not this panel.
        coverPanel.name = "CoverPanel";
        Cover cover = New<Cover>("Cover", coverPanel.transform);
        cover.key = "FreeModeKey_6";
        cover.music = New<Toggle>("Music", coverPanel.transform);
        cover.sound = New<Toggle>("Sound", coverPanel.transform);
        cover.lockedFreeMode = Obj("FreeModeLock", coverPanel.transform);
        cover.xMode = Obj("XModeLock", coverPanel.transform);
        Label("CoverTitle", coverPanel.transform, "Bus Parking");
        New<Coins>("Coins", canvas).text = Label("CoinsText", canvas);
        Label("SettingTitle", Panel("Setting", canvas).transform, "Settings");
        Label("SocialTitle", Panel("Social", canvas).transform, "Follow us");

        FreeModeLockInfo lockInfo = New<FreeModeLockInfo>("FreeModeLockInfo", coverPanel.transform);
        Transform starInfo = Obj("FreeModeStarInfo", lockInfo.transform).transform;
        // Each star label array holds one label, all placed under the star info object that
        // freeModeObj toggles as a whole.
        lockInfo.destStarNumber = new[] { Label("StarsNeeded", starInfo) };
        lockInfo.nowStarNumber = new[] { Label("StarsNow", starInfo) };
        lockInfo.nowAndDestStarNumber = new[] { Label("Stars", starInfo) };
        lockInfo.freeModeObj = new[] { starInfo.gameObject };
        lockInfo.tip = Label("FreeModeTip", lockInfo.transform, "Free mode is open!").gameObject;

        FreeModePopPanel freePop = New<FreeModePopPanel>("FreeModePopPanel", Panel("FreeMode", canvas).transform);
        // The price label starts out with the panel's own freeModePrice text.
        freePop.priceText = Label("FreeModePrice", freePop.transform, freePop.freeModePrice);
        // Both pop panels share one class; they differ only in the key set on the X mode one and
        // in which Cover method their UnlockMode event calls.
        freePop.UnlockMode.AddListener(cover.UnlockFreeMode);
        FreeModePopPanel xPop = New<FreeModePopPanel>("XModePopPanel", Panel("XMode", canvas).transform);
        xPop.freeModeKey = "XModeKey_6";
        xPop.priceText = Label("XModePrice", xPop.transform, xPop.freeModePrice);
        xPop.UnlockMode.AddListener(cover.UnlockXMode);

        CtrlChoose ctrl = New<CtrlChoose>("CtrlChoose", canvas);
        // Same three-name order as the in-game controls, so a control type index picks the
        // matching entry in both lists.
        ctrl.yess = Objs(ctrl.transform, "CtrlSteering", "CtrlButtons", "CtrlTilt");
        Label("ExitQuestion", New<ExitGame>("ExitGame", canvas).transform, "Quit the game?");
    }

    // ---- Garage ----

    /// <summary>A carousel's scroller under its control, and the cell prefab it shows.</summary>
    static EnhancedScroller Scroller(MonoBehaviour control, string cellPath, out EnhancedScrollerCellView cellPrefab)
    {
        // The scroller's name comes from its control's name: "PaintItemControl" becomes
        // "PaintControl" and then "PaintScroller", while "BuyCarControl" has no "ItemControl" and
        // becomes "BuyCarScroller".
        EnhancedScroller scroller = New<EnhancedScroller>(control.name.Replace("ItemControl", "Control").Replace("Control", "Scroller"), control.transform);
        scroller.dataNumberMuti = 3;
        scroller.centerNumber = 2;
        // The path must be one Register added as a prefab, since this runs only after Register has
        // done so.
        cellPrefab = Resources.Load<EnhancedScrollerCellView>(cellPath);
        return scroller;
    }

    static void Garage()
    {
        Transform canvas = Obj("Canvas").transform;
        Garage garage = New<Garage>("Garage", canvas);
        Transform showCar = Obj("ShowCar", garage.transform).transform;
        garage.carBody = New<Renderer>("CarBody", showCar);
        garage.carWheel = New<Image>("CarWheel", showCar);
        garage.carImage = New<Image>("CarImage", showCar);
        BuyCarControl cars = garage.buyCarControl = New<BuyCarControl>("BuyCarControl", canvas);
        cars.scroller = Scroller(cars, "Garage/CarCell", out cars.cellViewPrefab);
        PaintItemControl paints = garage.paintItemControl = New<PaintItemControl>("PaintItemControl", canvas);
        paints.scroller = Scroller(paints, "Garage/PaintCell", out paints.cellViewPrefab);
        WheelItemControl wheels = garage.wheelItemControl = New<WheelItemControl>("WheelItemControl", canvas);
        wheels.scroller = Scroller(wheels, "Garage/WheelCell", out wheels.cellViewPrefab);
        ImageItemControl images = garage.imageItemControl = New<ImageItemControl>("ImageItemControl", canvas);
        images.scroller = Scroller(images, "Garage/ImageCell", out images.cellViewPrefab);
        // All four carousels point to the one Garage, which also holds the car body, wheel and
        // image they show.
        cars.garage = paints.garage = wheels.garage = images.garage = garage;
        New<Coins>("Coins", canvas).text = Label("CoinsText", canvas);

        FirstPurchaseControl control = New<FirstPurchaseControl>("FirstPurchase", canvas);
        control.selectType1 = New<SelectType1>("FirstPurchaseItems", control.transform);
        control.leftButton = New<Button>("LeftButton", control.transform);
        control.rightButton = New<Button>("RightButton", control.transform);
        // The fill script lives on the control's own object; its items are created under the page
        // selector that the control already holds.
        control.purchaseFill = control.gameObject.AddComponent<FirstPurchaseFill>();
        control.purchaseFill.itemPrefab = Resources.Load<FirstPurchaseItem>("Garage/FirstPurchaseItem");
        control.purchaseFill.itemParent = control.selectType1.transform;
        control.purchaseFill.pageSelect = control.selectType1;
        New<FirstPurchaseCheckButton>("FirstPurchaseButton", canvas);
        // The same oil gauge builder serves the in-game bus info panel as well.
        OilPanel(canvas);
    }

    static GameObject CarCell()
    {
        BuyCarItemView cell = New<BuyCarItemView>("CarCell");
        cell.view = New<Image>("View", cell.transform);
        cell.lockObj = Obj("Lock", cell.transform);
        cell.giftImage = Obj("Gift", cell.transform);
        cell.car9Sprite = Obj("Gold", cell.transform);
        cell.car9Sprite2 = Obj("GoldPrice", cell.transform);
        return cell.gameObject;
    }

    static GameObject ItemCell(CarItemsView.ItemType type)
    {
        CarItemsView cell = New<CarItemsView>("ItemCell");
        cell.type = type;
        cell.view = New<Image>("View", cell.transform);
        cell.lockObj = Obj("Lock", cell.transform);
        return cell.gameObject;
    }

    static GameObject InfoWindows()
    {
        InfoWindowsCtrl info = New<InfoWindowsCtrl>("InfoWindows");
        info.messageText = Label("InfoMessage", info.transform);
        info.yesButton = Obj("Yes", info.transform);
        info.noButton = Obj("No", info.transform);
        info.okButton = Obj("Ok", info.transform);
        return info.gameObject;
    }

    static GameObject UnlockDialog()
    {
        WatchAdToUnlockItem dialog = New<WatchAdToUnlockItem>("WatchAdToUnlockItem");
        dialog.messageText = Label("UnlockMessage", dialog.transform);
        dialog.priceText = Label("UnlockPrice", dialog.transform);
        return dialog.gameObject;
    }

    static GameObject FirstPurchaseItem()
    {
        FirstPurchaseItem item = New<FirstPurchaseItem>("FirstPurchaseItem");
        item.nameText = Label("OfferName", item.transform);
        item.priceText = Label("OfferPrice", item.transform);
        item.animator = item.gameObject.AddComponent<Animator>();
        return item.gameObject;
    }

    // ---- ingame ----

    static void Ingame()
    {
        Transform canvas = Obj("Canvas").transform;
        CarParkGameRule rule = New<CarParkGameRule>("CarParkGameRule");
        // Each name in this camera list has a matching preset added below; the presets "Camera2"
        // and "Dead" exist on the camera without being in the list.
        rule.cameraList = new[] { "Camera1", "FristCamera", "CarBack" };
        rule.careerModeMusicname = "Career";
        rule.freeModeMusicname = "FreeMode";
        rule.xModeMusicname = "XMode";
        rule.changeAction = new UnityEngine.Events.UnityEvent();
        rule.noWatchAction = new UnityEngine.Events.UnityEvent();
        rule.unloadTraillerAction = new UnityEngine.Events.UnityEvent();
        // The final point starts inactive and stays hidden until the game rule turns it on.
        rule.finalPoint = Obj("FinalPoint", null, false);

        GameObject cameraObject = Obj("MainCamera");
        // The tag is what Camera.main looks up, so this object is the scene's main camera.
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        rule.followCamera = cameraObject.AddComponent<SmoothFollow>();
        rule.followCamera.presets.Add(new SmoothFollow.CameraPreset("Camera1", 10, 5));
        rule.followCamera.presets.Add(new SmoothFollow.CameraPreset("Camera2", 16, 10));
        rule.followCamera.presets.Add(new SmoothFollow.CameraPreset("FristCamera", -1, 2));
        rule.followCamera.presets.Add(new SmoothFollow.CameraPreset("CarBack", 6, 2));
        rule.followCamera.presets.Add(new SmoothFollow.CameraPreset("Dead", 20, 15));

        CarParkUICtrl ui = New<CarParkUICtrl>("CarParkUICtrl", canvas);
        rule.uiCtrl = ui;
        // The rule and the UI each hold a reference to the other.
        ui.gameRule = rule;
        Transform hud = Obj("Hud", canvas).transform;
        ui.gameTimeText = Label("GameTime", hud);
        ui.goodText = Label("Goods", hud);
        ui.timeImageGame = Gauge<FillImage>("TimeGauge", hud);
        ui.bestTime = Label("BestTime", hud);
        Objs(Panel("BestStar1", hud).transform, "Star");
        Objs(Panel("BestStar2", hud).transform, "Star");
        Objs(Panel("BestStar3", hud).transform, "Star");
        Transform info = Panel("ShowInfo", canvas).transform;
        ui.infoText = Label("Info", info);
        ui.infoText_GameOver = Label("InfoGameOver", info);
        // The pause panel starts both scaled to zero and inactive, so neither a command nor Look
        // can reach it until it is opened.
        ui.pause = Panel("Pause", canvas, false, false);
        Label("PauseTitle", ui.pause.transform, "Paused");
        CtrlChoose ctrl = New<CtrlChoose>("CtrlChoose", ui.pause.transform);
        ctrl.yess = Objs(ctrl.transform, "CtrlSteering", "CtrlButtons", "CtrlTilt");

        ui.win = Panel("win", canvas, false, false);
        // Only the object name changes to "Win"; UITween still knows the panel as "win".
        ui.win.name = "Win";
        ui.starBonue = Label("StarBonus", ui.win.transform);
        ui.timeBonus = Label("TimeBonus", ui.win.transform);
        ui.totalBonus = Label("TotalBonus", ui.win.transform);
        ui.starInfo = Label("StarInfo", ui.win.transform);
        ui.timeInfo = Label("TimeInfo", ui.win.transform);
        foreach (string star in new[] { "Star1", "Star2", "Star3", "winOver", "RateOver" }) Panel(star, ui.win.transform);
        ui.fail = Panel("Fail", canvas, false, false);
        Label("FailTitle", ui.fail.transform, "Mission failed");
        ui.result = Panel("Result", canvas, false, false);
        ui.freeBonue = Label("FreeBonus", ui.result.transform);
        ui.freeTotalInfo = Label("FreeTotal", ui.result.transform);
        ui.traillerBonue = Label("TrailerBonus", ui.result.transform);
        ui.traillerTotalInfo = Label("TrailerTotal", ui.result.transform);

        // The reward animation is created inactive and assigned to the UI in the same expression,
        // then its transform becomes the label's parent; GetRewardAnim.PlayAnim later activates it
        // and deactivates it again after animTime.
        ui.cashAnimText = Label("CashReward", (ui.cashAnim = New<GetRewardAnim>("CashAnim", canvas, false)).transform);
        ui.goldAnimText = Label("GoldReward", (ui.goldAnim = New<GetRewardAnim>("GoldAnim", canvas, false)).transform);
        ui.blackmask = Obj("BlackMask", canvas);
        ui.blackmask.AddComponent<CanvasGroup>();
        ui.dsdf = canvas.gameObject.AddComponent<Canvas>();
        ui.unloadButton = New<Button>("UnloadButton", canvas, false);
        ui.restartButton = New<Button>("RestartButton", canvas);
        ui.restartButtonOutSide = New<Button>("RestartButtonOutSide", canvas);
        Panel("FreeModeTip", canvas);
        // The unload label sits inside its panel and is also deactivated on its own, so the rule
        // has to turn on hideUI before it can show.
        ui.hideUI = new[] { Label("UnloadInfo", Panel("UnloadTrailer", canvas).transform, "Unload the trailer here").gameObject };
        ui.hideUI[0].SetActive(false);
        Panel("ChangeTrailer", canvas);
        Transform xResult = Panel("XModeResult", canvas).transform;
        ui.factoryUIName = Label("Factory", xResult);
        ui.distanceUI = Label("Distance", xResult);
        ui.rewardUI = Label("Reward", xResult);

        // The bus info panel and its oil map start at full scale, so the map and the oil gauge are
        // visible from the start.
        Transform busInfo = Panel("BusInfoShow", canvas, true).transform;
        // MiniMap.OnEnable makes this map MiniMap.single. Every MiniMapPoint that starts while it
        // is enabled adds its mark here.
        rule.minimap = New<MiniMap>("MiniMap", Panel("OilMap", busInfo, true).transform);
        rule.missionarrow = New<MissionArrow>("MissionArrow");
        rule.screenShootButton = New<Button>("ScreenshotButton", canvas);
        rule.cameraListShoot = new Camera[0];

        CarControlUI controls = New<CarControlUI>("Controls", canvas);
        controls.ctrls = Objs(controls.transform, "Steering", "Buttons", "Tilt");
        FreeModeUI modeUI = New<FreeModeUI>("FreeModeUI", canvas);
        modeUI.freeModeUI = new[] { ui.bestTime.gameObject, ui.timeImageGame.gameObject, ui.goodText.gameObject };
        // Free mode and X mode share one array, so any change made through one field shows in the
        // other.
        modeUI.xModeUI = modeUI.freeModeUI;
        modeUI.nomalModeUI = new[] { Obj("ExitButton", canvas), Obj("NavigationButtons", canvas) };

        // The X mode manager sits at the root and starts inactive; its entry point (40, 0, 0) and
        // sawmill (49, 0, 12) are world positions.
        XModeManager xmode = New<XModeManager>("XMode", null, false);
        xmode.enterPosition = Obj("XModeEntry", xmode.transform).transform;
        xmode.enterPosition.position = new Vector3(40, 0, 0);
        xmode.factory = Obj("Sawmill", xmode.transform).transform;
        xmode.factory.position = new Vector3(49, 0, 12);
        rule.xmode = xmode;
        // When the rule raises its unload action, the X mode manager shows the unload result.
        rule.unloadTraillerAction.AddListener(xmode.ShowUnloadResult);

        OilPanel(busInfo);

        FlyRewards gift = New<FlyRewards>("Gift", canvas);
        gift.firstRewardAction = new FlyRewards.ActionConfigure(null, 1);
        FlyRewardsDemo demo = gift.gameObject.AddComponent<FlyRewardsDemo>();
        // The first reward action adds 5000 money through the demo.
        gift.firstRewardAction.action.AddListener(() => demo.AddMoney(5000));
        demo.FlyRewardsAciton = gift;
        demo.moneySoundEffect = demo.oilSoundEffect = "Buy";
        demo.moneyRewardText = Label("MoneyReward", (demo.moneyRewarAnim = New<GetRewardAnim>("MoneyRewardAnim", canvas, false)).transform);
        demo.oilText = Label("OilReward", (demo.oilRewardAnim = New<GetRewardAnim>("OilRewardAnim", canvas, false)).transform);
        WatchAdWitchTwoStates_FlyReward adButton = New<WatchAdWitchTwoStates_FlyReward>("GiftAdButton", canvas);
        adButton.availableObject = Label("AdAvailable", adButton.transform, "Watch a video for a gift").gameObject;
        adButton.noAvailableObject = Label("AdUnavailable", adButton.transform, "No video now").gameObject;
        adButton.OnReward.AddListener(gift.InvokeRandomAction);
        // Concat builds a new array that holds both old entries plus the gift and ad button, and
        // that new array replaces the normal mode list.
        modeUI.nomalModeUI = modeUI.nomalModeUI.Concat(new[] { gift.gameObject, adButton.gameObject }).ToArray();
    }

    /// <summary>The oil gauge; it hides itself outside free and X mode.</summary>
    static void OilPanel(Transform parent)
    {
        OiShowlPanel oil = New<OiShowlPanel>("OilPanel", parent);
        oil.pesentText = Label("OilPercent", oil.transform);
        oil.pesentImage = New<Image>("OilGauge", oil.transform);
        oil.remainText = Label("OilTime", oil.transform);
        oil.realMoneyBuy_OilFlag = New<Image>("OilBoughtFlag", oil.transform);
        oil.imageForever = New<Image>("OilForever", oil.transform);
        // The endless oil image starts disabled.
        oil.imageForever.enabled = false;
        oil.button = Obj("BuyOilButton", oil.transform);
        // The warning flag starts inactive.
        oil.warningFlag = Obj("OilWarning", oil.transform, false);
        oil.warningSoundName = "OilWarning";
    }

    static void Roads()
    {
        // Each road is a flat list of x, z pairs: road 1 has control points (0,0), (0,100) and
        // (60,100), and road 2 runs from (-50,20) to (120,20).
        float[][] roads = { new float[] { 0, 0, 0, 100, 60, 100 }, new float[] { -50, 20, 120, 20 } };
        for (int r = 0; r < roads.Length; r++)
        {
            CurvySpline spline = New<CurvySpline>("Road" + (r + 1));
            for (int i = 0; i < roads[r].Length; i += 2)
            {
                // Control points are named by pair index: i = 4 gives "CP2". All of them have y =
                // 0.
                New<CurvySplineSegment>("CP" + i / 2, spline.transform).transform.position = new Vector3(roads[r][i], 0, roads[r][i + 1]);
            }
        }
    }

    static GameObject Level(int n)
    {
        GameObject level = Obj("Level" + n);
        // The point count cycles with the level: Level1 has 2 points, Level2 has 3 and Level3 has
        // 1, placed at (10,0,20), (20,0,40) and (30,0,60) in that order.
        for (int i = 0; i < 1 + n % 3; i++)
        {
            GameObject point = New<MiniMapPoint>("MissionPoint" + (i + 1), level.transform).gameObject;
            // The tag is set on each point so that code searching by tag can find it.
            point.tag = "MissionPoint";
            point.transform.position = new Vector3(10 * (i + 1), 0, 20 * (i + 1));
        }
        New<Renderer>("ColorDoor", level.transform).gameObject.AddComponent<ColorDoor>();
        New<Animator>("Dancer", level.transform).gameObject.AddComponent<DancePeople>();
        New<DelayDistroy>("Smoke", level.transform).dalaySecond = 5;
        GoodTriger goods = New<GoodTriger>("GoodTriger", level.transform);
        goods.goods = Objs(goods.transform, "Good1", "Good2", "Good3");
        // Each good gets a collider because GoodTriger.OnTriggerExit counts a loss only when the
        // leaving collider's object is one of its goods.
        foreach (GameObject good in goods.goods) good.AddComponent<Collider>();
        return level;
    }

    static GameObject FreeMode()
    {
        FreeModeRandomPoint random = New<FreeModeRandomPoint>("FreeMode");
        random.points = new List<GameObject>();
        random.usingPoins = new List<GameObject>();
        // Five of the twelve reward points are to be used at a time.
        random.totalPoints = 5;
        for (int i = 0; i < 12; i++)
        {
            // The points start inactive, so MiniMapPoint.Start does not run and they add no map
            // mark until they are activated.
            GameObject point = New<MiniMapPoint>("RewardPoint" + (i + 1), random.transform, false).gameObject;
            // Points run along x in steps of 15 and cycle z through 0, 25, 50 and 75: i = 0 is at
            // (-60,0,0), i = 5 at (15,0,25) and i = 11 at (105,0,75).
            point.transform.position = new Vector3(15 * i - 60, 0, 25 * (i % 4));
            random.points.Add(point);
        }
        random.startPoint = Obj("StartPoint", random.transform).transform;
        return random.gameObject;
    }

    static GameObject Bus()
    {
        GameObject bus = Obj("Bus");
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<OverrideYiliCamera>();
        bus.AddComponent<PartyBus>();
        BusObjects parts = bus.AddComponent<BusObjects>();
        parts.outsideBusObject = Obj("BusOutside", bus.transform);
        // The inside view starts inactive, and the dashboard gauge, clock and map are built inside
        // it, so they stay hidden while the outside body shows.
        parts.insideBusObject = Obj("BusInside", bus.transform, false);
        CarMachineCtrl dash = bus.AddComponent<CarMachineCtrl>();
        dash.imageStart = Gauge<FillImage>("DashTimeGauge", parts.insideBusObject.transform);
        dash.textStart = Label("DashTime", parts.insideBusObject.transform);
        // The dashboard map is created inactive, so it does not become MiniMap.single until the
        // inside view and the map itself are enabled.
        dash.mini3Dmap = New<MiniMap>("DashMap", parts.insideBusObject.transform, false);
        Obj("All Audio Sources", bus.transform);
        return bus;
    }

    static GameObject OilCanvas()
    {
        OilAddCanvas canvas = New<OilAddCanvas>("OilAddCanvas");
        Label("OilOffer", canvas.transform, "Get more oil: watch a video for 30% or fill the tank");
        return canvas.gameObject;
    }
}
