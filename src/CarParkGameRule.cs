/*
 * Runs one driving level. Awake registers the singleton, reads the current level, loads an extra
 * scene and shows an interstitial ad. Start then picks career, free or X mode content, spawns the
 * player vehicle from Resources and connects it to the follow camera and the UI. During play,
 * Update moves the shared `time` field, counting down in career levels and up otherwise.
 * NotificationCenter messages for parking, boarding, mission completion, leaving the area and
 * goods changes switch cameras, lock control and start the fail or win flow; both flows open their
 * UI after a DOTween delay. The public methods are UI button handlers for pausing, scene loading,
 * camera cycling, minimap switching, navigation targets and screenshots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using VascoGames.Rateme;
using UnityEngine.Advertisements;
using VT.GoogleAnalytics;
using UnityEngine.UI;
using FluffyUnderware.Curvy.Examples;
using MobileScreenshot;

/// <summary>
/// Awake stores this component in the static `single`, which UnloadTraillerAction reads back.
/// </summary>
public class CarParkGameRule : MonoBehaviour 
{
    public SmoothFollow followCamera;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    /// <summary>
    /// Camera names passed to followCamera.ChangeCameraByName. Start uses entry 0, so the array
    /// must not be empty. The entry "FristCamera" is the one CameraNextChange treats as the
    /// in-vehicle view.
    /// </summary>
    public string[] cameraList;
    public CarParkUICtrl uiCtrl;
    /// <summary>
    /// Index into cameraList. CameraNextChange advances it and wraps it to 0, and also writes it to
    /// PlayerPrefs "NowCamera". BusPeopleGoInOver uses it to restore the player's chosen view.
    /// </summary>
    public int nowCameraIndex;

    /// <summary>
    /// Level clock in seconds. In career levels Start loads it from the level data and Update
    /// counts it down to a time-out. In free and X mode Start sets it to 1 and Update counts it up,
    /// so the time-out branch never fires there.
    /// </summary>
    public float time = 100;
    public float hp = 3;
    public int level = 1;
    /// <summary>
    /// Set only in career mode, to the level's starting time.
    /// </summary>
    public float totalTime;

    public bool loadExcelData;

    /// <summary>
    /// Set as soon as a fail path begins. The time-out, goods-loss and leaving-area paths check it
    /// so that only one fail sequence starts.
    /// </summary>
    public bool isFail;

    /// <summary>
    /// Start sets this to the number of objects tagged MissionPoint. BusPeopleGoInOver decrements
    /// it and enables finalPoint when it reaches exactly 0.
    /// </summary>
    public int missionCount;

    public GameObject finalPoint;

    /// <summary>
    /// Remaining goods from the last GoodChange message. ShowGoodLoseOver checks it again one
    /// second later.
    /// </summary>
    int nowGoods;

    /// <summary>
    /// BusObjects component of the spawned vehicle. Its outside and inside objects are swapped when
    /// the view enters or leaves "FristCamera".
    /// </summary>
    public BusObjects overrideYiliCamera;

    public string freeModeMusicname = string.Empty;
    public string xModeMusicname = string.Empty;
    public string careerModeMusicname = string.Empty;

    public static CarParkGameRule single;

    [Header("----EditorLevel----")]
    public bool EditorLevel;

    public bool isInCar;

    public XModeManager xmode;

    public GameObject nowtarget;

    /// <summary>
    /// Star thresholds g1st, g2st and g3st, loaded by DetactTime. That coroutine waits for the
    /// countdown to pass them in the order s3, s2, s1.
    /// </summary>
    float s1Time;
    float s2Time;
    float s3Time;

    //music 播放第几首歌
    int musicNumber;
    /// <summary>
    /// Near clip plane distances for the main camera: nearOutSide for exterior views, nearInSide
    /// for the in-vehicle view.
    /// </summary>
    public float nearOutSide = 3;
    public float nearInSide = 0.5f;

    /// <summary>
    /// Session tallies shown by OnExit. FreeModeGetRewardNode adds one to freeModeNum and adds
    /// freeModeRate (default 100) to gotmoney. GetXModeReward updates trailerNum and trailerTotal.
    /// </summary>
    public int gotmoney;
    public int freeModeNum;
    public int freeModeRate = 100;
    public int trailerNum;
    public int trailerTotal;

    /// <summary>
    /// Passed to MultiSceneManage.LoadScene in Awake.
    /// </summary>
    public string loadScenename = "scene1";
    /// <summary>
    /// WatchChangeVehicle and OnCloseChange invoke these events; what happens depends on the
    /// listeners attached to them.
    /// </summary>
    public UnityEngine.Events.UnityEvent changeAction;
    public UnityEngine.Events.UnityEvent noWatchAction;
    /// <summary>
    /// When false, CameraNextChange returns without changing the view.
    /// </summary>
    public bool canChange = true;
    public bool lightMusicButton = true;
    public UnityEngine.Events.UnityEvent unloadTraillerAction;
    public TrafficNavigation trafficNavitation;
    public MiniMap minimap;
    public Button screenShootButton;
    /// <summary>
    /// Cameras for GetScreenshotWithCameraList. If the array is empty it is filled from all cameras
    /// in the scene on first use and reused afterwards.
    /// </summary>
    public Camera[] cameraListShoot;
    public GameObject connectBosy;
    /// <summary>
    /// nowtarget is the last target given to Addnavigation. ToogleUIMiniMap replays it so that the
    /// route is drawn on whichever map becomes active.
    /// </summary>
    public GameObject oldTarget;
    public MissionArrow missionarrow;
    /// <summary>
    /// Runs before Start, so `single` and `level` are already set when Start loads level content.
    /// Free and X mode always get the first ad type. In career mode, level 1 gets the first type
    /// and every other level gets the house ad.
    /// </summary>
    void Awake()
    {
        single = this;
        // A one-time copy of the saved nowlevel. OnNextLevel increments the saved value, not this
        // field.
        level = Main.Sington().GetUserData().nowlevel;
        MultiSceneManage.GetSingle().LoadScene(loadScenename);
        //显示插屏广告。
       if (ModeInfo.GetSington().IsInFreeMode() || ModeInfo.GetSington().IsInXMode())

        {
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
        }
        else
        {
           
            if (level == 1)
            {
                ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
            }
            else
            {
                ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
            }
        }

    }
    /// <summary>
    /// Called at the start of both ShowFail and ShowWinUI, before the game is paused.
    /// </summary>
    public void ShowADs()
    {
        ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
     
    }

    /// <summary>
    /// Stops this named looping sound when the level object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("Slime_Flow_Loop");
    }
    /// <summary>
    /// Each message name registered here matches a method below that takes a
    /// NotificationCenter.Notification.
    /// </summary>
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");

        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");

        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");

        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");

        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");

        // Music starts 0.1 s later through PlayMusic, which only forwards to ChangeMusic.
        Invoke("PlayMusic", 0.1f);

       // EditorLevel is always recomputed from the mode here, so any value set in the Inspector is
       // overwritten. Only career levels end with EditorLevel false.
       if(ModeInfo.GetSington().IsInFreeMode() ||ModeInfo.GetSington().IsInXMode())
        {
            EditorLevel = true;
        }
       else
        {
            EditorLevel = false;
        }

        if (!EditorLevel)
        {
            // The career level prefab is built from the level number; for example, level 3 loads
            // "Level/Level3". The countdown then starts from that level's Time.
            Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel));
            time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).Time;
            totalTime = time;
        }
        else
        {
            if (ModeInfo.GetSington().IsInFreeMode())
            {
                Instantiate(Resources.Load("Level/FreeMode"));
            }
            if (ModeInfo.GetSington().IsInXMode())
            {
                // X mode branch. With neither PlayerPrefs flag set, the scene's xmode manager is
                // activated. With isaddxmode2 set to 1, the XMode2 prefab is spawned instead. With
                // only isaddxmode set to 1, neither happens.
                if (PlayerPrefs.GetInt("isaddxmode", 0) == 0 && PlayerPrefs.GetInt("isaddxmode2", 0) == 0)
                {
                    xmode.gameObject.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("isaddxmode2", 0) == 1)
                {
                    Instantiate(Resources.Load("Level/XMode2"));
                }
            }
            // Counting starts at 1 and goes up, so `time <= 0` never becomes true in these modes.
            time = 1;

        }

        // The vehicle prefab path is "Bus/" + nowcar. The next lines need it to carry
        // RCCCarControllerV2, CarMachineCtrl and BusObjects components.
        GameObject go = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar));
        userCar = go.GetComponent<RCCCarControllerV2>();

        uiCtrl.timeImageCar = go.GetComponent<CarMachineCtrl>().imageStart;
        uiCtrl.tiemStart = go.GetComponent<CarMachineCtrl>().textStart;


        overrideYiliCamera = go.GetComponent<BusObjects>();
        followCamera.target = go.transform;
        // Counted only after the level prefab above has been instantiated, so that prefab's
        // MissionPoint objects are included.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;
        // Every OverrideYiliCamera component on the vehicle adjusts followCamera before the camera
        // is given its target and its first view.
        OverrideYiliCamera[] Oyiliarr = go.GetComponents<OverrideYiliCamera>();
        for (int i = 0; i < Oyiliarr.Length; i++)
        {

            Oyiliarr[i].OverrideTargetData(followCamera);
        }

        followCamera.GiveSingleTarget(go.transform);

        // The game always opens on cameraList[0]. nowCameraIndex is not reset here, so the first
        // CameraNextChange goes to nowCameraIndex + 1.
        followCamera.ChangeCameraByName(cameraList[0], true);

        if (!EditorLevel)
        {
            // Only career levels have the star thresholds this coroutine reads.
            StartCoroutine(DetactTime());
        }

        trafficNavitation = TrafficNavigation.GetInstance();
        // Removes any navigation targets still held by the TrafficNavigation instance before this
        // level adds its own.
        trafficNavitation.targetNavigationList.Clear();

        if(ModeInfo.GetSington().IsInFreeMode())
        {
            AnalyticsEvent.LogEvent("enter free mode ");
        }
        if (ModeInfo.GetSington().IsInXMode())
        {
            AnalyticsEvent.LogEvent("enter x Mode");
        }

    }

    /// <summary>
    /// Shows the next star threshold in bestTime and plays a BestStar tween as the countdown passes
    /// each one. It checks once per frame. Example with s3 = 60: it waits while time &gt; 60, plays
    /// BestStar1 at 60 and then shows s2. After the last threshold the text stays on s1.
    /// </summary>
    IEnumerator DetactTime()
    {

        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);

        while (time > s3Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);

        while (time > s2Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);


    }
    void ShowTip1()
    {
        Instantiate(Resources.Load("Tip1"));
    }
    void ShowTip2()
    {
        Instantiate(Resources.Load("Tip2"));
    }
    void PlayMusic()
    {

        ChangeMusic();
    }


    
    /// <summary>
    /// Time is taken from Time.deltaTime. A career countdown stops at 0 instead of going negative.
    /// </summary>
    void Update()
    {
        if (!EditorLevel)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            time += Time.deltaTime;
        }
      
        // Because isFail is set here, the time-out runs once. Any other fail path that has already
        // set isFail blocks it. The fail UI opens 1 s later.
        if (time <= 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");

            DOVirtual.DelayedCall(1.0f, ShowFail);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("TimeOut");
        }
    }
    /// <summary>
    /// Shows an ad, then pauses the game by setting TimeManager.scale to 0 before opening the fail
    /// panel.
    /// </summary>
    void ShowFail()
    {
        ShowADs();
        TimeManager.scale = 0;
        uiCtrl.OpenFail();

    }
  
    /// <summary>
    /// Switches to "Camera2" and removes control while parked. BusPeopleGoInOver later gives
    /// control back.
    /// </summary>
    void ParkComplete(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Camera2", true);
        userCar.canControl = false;
    }
    /// <summary>
    /// Marks the run as failed straight away. It switches to the "Dead" view, halves
    /// TimeManager.scale and raises the centre of mass to (0, 5, 0), which makes the rigidbody
    /// top-heavy. The crash message is scheduled only if no fail sequence was already running.
    /// </summary>
    void OutSide(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Dead", true);
        userCar.canControl = false;

        if (!isFail)
        {
            Invoke("ShowOutSideOver", 1.5f);

        }

        TimeManager.scale = 0.5f;
        userCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
        isFail = true;
    }
    void GoodChange(NotificationCenter.Notification note)
    {
        // The sender must be a GoodTriger. The label reads remaining/total; for example, 2 of 5
        // goods left shows "2/5".
        nowGoods = (note.sender as GoodTriger).totleGoods;
        uiCtrl.FreashGoodData((note.sender as GoodTriger).totleGoods + "/" + (note.sender as GoodTriger).goods.Length);
        // A count of zero is checked again one second later by ShowGoodLoseOver rather than
        // failing at once.
        if(nowGoods ==0 && !isFail)
        {
            Invoke("ShowGoodLoseOver", 1);
        }

    }

    /// <summary>
    /// Fails only if the count is still zero when the delayed call runs. The fail panel opens 2 s
    /// later.
    /// </summary>
    void ShowGoodLoseOver()
    {
        if (nowGoods == 0)
        {
            isFail = true;
            uiCtrl.ShowInfo("All the goods lost!");

            DOVirtual.DelayedCall(2, ShowFail);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("TimeOut");
        }
    }

    /// <summary>
    /// Also called from DeadAndSetCameraFix. It does not set isFail itself; OutSide does that.
    /// </summary>
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Your vehicle crashed!");
        DOVirtual.DelayedCall(2, ShowFail);

        DarkTonic.MasterAudio.MasterAudio.PlaySound("TimeOut");
    }
    /// <summary>
    /// Runs after each boarding. It restores control and the player's selected camera and counts
    /// down the remaining mission points.
    /// </summary>
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        userCar.canControl = true;

        followCamera.ChangeCameraByName(cameraList[nowCameraIndex], true);

        missionCount--;

        // Only the step from 1 to 0 enables finalPoint, because the check is for equality.
        if (missionCount == 0)
        {
            finalPoint.SetActive(true);
        }

        // In level 1, Tip2 is spawned one second after every boarding.
        if(Main.Sington().GetUserData().nowlevel == 1)
        {

             Invoke("ShowTip2", 1);

        }


    }

    /// <summary>
    /// Slows time to half, silences the vehicle's "All Audio Sources" child (which must exist),
    /// stops the music and opens the win UI 2 s later.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        TimeManager.scale = 0.5f;
        userCar.gameObject.transform.FindChild("All Audio Sources").gameObject.SetActive(false);
        DarkTonic.MasterAudio.MasterAudio.StopAllPlaylists();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI);
    }

    /// <summary>
    /// Gives one star for each threshold that the remaining time exceeds. Each star adds 0.3 s
    /// before "winOver" appears. Example: g1st = 30, g2st = 50, g3st = 70 and time = 55 give Star1
    /// and Star2, so stars = 2 and waiteTime = 1.6.
    /// </summary>
    void ShowWinUI()
    {
        ShowADs();

        TimeManager.scale = 0;


        uiCtrl.OpenWin();




        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");
        int stars = 0;
        float waiteTime = 1;
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st)
        {
            waiteTime += 0.3f;
            UITween.ShowTween("Star1");
            stars++;
        }


        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st)
        {
            UITween.ShowTween("Star2");
            waiteTime += 0.3f;
            stars++;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st)
        {
            UITween.ShowTween("Star3");
            waiteTime += 0.3f;
            stars++;
        }

        int money = 0; int startGetStars = 0;
        // Star money is paid only for stars above the stored best. Example: stored nowStars = 1, 2
        // stars now and money = 100 per star give startGetStars = 1 and money = 100; the stored
        // best becomes 2.
        if (stars > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            startGetStars = stars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            money = (stars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) *
               Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = stars;
            
        }
        // The next level is unlocked on every win, whether or not new stars were earned.
        Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;

        //参数                     星星奖励      时间奖励           ---label        星星label          时间Label
        uiCtrl.SetWinInfo(money, (int)(time * (Main.Sington().GetNowLevelData(level).exmoney)), "x" + startGetStars + "    x" + Main.Sington().GetNowLevelData(level).money, "x" + (int)time+ "    x" + Main.Sington().GetNowLevelData(level).exmoney);

        // The time bonus is paid on every win. With time = 55 and exmoney = 2 it is 110, so the
        // example above adds 210 in total.
        Main.Sington().GetUserData().money += (money + (int)(time * (Main.Sington().GetNowLevelData(level).exmoney)));

        // "winOver" appears after the star tweens. "RateOver" is hidden now and shown only when
        // the rating handler calls back, which starts 0.5 s after that.
        DOVirtual.DelayedCall(waiteTime, () =>
        {
            UITween.ShowTween("winOver");
        });
        UITween.HideTween("RateOver");
        DOVirtual.DelayedCall(waiteTime+0.5f, () =>
        {
            RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), ()=>
            {
                UITween.ShowTween("RateOver");
            });

        });
    }

    /// <summary>
    /// Inspector context-menu action that reports the current level to the rating handler without a
    /// callback.
    /// </summary>
    [ContextMenu("AddLevelId")]
    public void AddLevelId()
    {
        RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), null);
    }

        void HitSomeThing(NotificationCenter.Notification note)
    {

    }


    /// <summary>
    /// Returns to the exterior view, but only if the vehicle has an outsideBusObject. `bo` and
    /// overrideYiliCamera are the same component, because Start takes both from the spawned
    /// vehicle. BusInfoShow is replayed only when the minimap's parent is scaled to zero.
    /// </summary>
    public void CarChangeToNormal()
    {
        BusObjects bo = userCar.gameObject.GetComponent<BusObjects>();
        if (bo.outsideBusObject != null)
        {
            overrideYiliCamera.outsideBusObject.SetActive(true);
            overrideYiliCamera.insideBusObject.SetActive(false);

            if (minimap.transform.parent.localScale == Vector3.zero)
            {
                UITween.ShowTween("BusInfoShow");
            }
            isInCar = false;
            ToogleUIMiniMap(true);
                Camera.main.nearClipPlane = nearOutSide;

        }

    }

    /// <summary>
    /// true moves markers to the UI minimap and false moves them to the vehicle's 3D minimap. The
    /// call returns early if the requested map is already active. Otherwise it hides the other map,
    /// destroys and clears the stale markers of the map being enabled, clears MiniMap.single,
    /// enables that map and posts AddToAnotherMap.
    /// </summary>
    public void ToogleUIMiniMap(bool uiMapShow)
    {
        if(uiMapShow)
        {
            if(minimap.gameObject.activeSelf)
            {
                return;
            }
            userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap.gameObject.SetActive(false);
            MiniMap smallmap = minimap;
            for(int count =0; count< smallmap.points.Count;count++)
            {
                if (smallmap.points[count].inMiniMapUI != null)
                    Destroy(smallmap.points[count].inMiniMapUI);
            }
            smallmap.points.Clear();
            if(MiniMap.single !=null)
            {
                MiniMap.single = null;
            }
            minimap.gameObject.SetActive(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "AddToAnotherMap");
        }else
        {

            if (userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap.gameObject.activeSelf)
            {
                return;
            }
            minimap.gameObject.SetActive(false);
            MiniMap smallmap = userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap;
            for (int count = 0; count < smallmap.points.Count; count++)
            {
                if (smallmap.points[count].inMiniMapUI != null)
                {
                    Destroy(smallmap.points[count].inMiniMapUI);
                }
                    
            }
            smallmap.points.Clear();
            if (MiniMap.single != null)
            {
                MiniMap.single = null;
            }
            userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap.gameObject.SetActive(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "AddToAnotherMap");
        }


        // Addnavigation chooses its map from minimap.activeSelf, so calling it after the switch
        // redraws the route on the newly active map.
        if(nowtarget !=null)
        {
            Addnavigation(nowtarget);
        }
    }
    /// <summary>
    /// Does nothing while control is locked or while canChange is false. The index wraps around;
    /// for example, with 3 cameras, index 2 goes to 0. Entering "FristCamera" shows the interior
    /// and the 3D minimap, and any other view shows the exterior.
    /// </summary>
    public void CameraNextChange()
    {
        if(!userCar.canControl)
        {
            return;
        }
        if(!canChange)
        {
            return;
        }

        nowCameraIndex++;

        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }

        if (cameraList[nowCameraIndex] == "FristCamera")
        {
            Debug.Log("FristCamera");
            BusObjects bo = userCar.gameObject.GetComponent<BusObjects>();
            if (bo.outsideBusObject != null)
            {
                overrideYiliCamera.outsideBusObject.SetActive(false);
                overrideYiliCamera.insideBusObject.SetActive(true);
                UITween.HideTween("BusInfoShow");
                isInCar = true;

                ToogleUIMiniMap(false);
                Camera.main.nearClipPlane = nearInSide;

            }

        }
        else
        {


            BusObjects bo = userCar.gameObject.GetComponent<BusObjects>();
            if (bo.outsideBusObject != null)
            {
                overrideYiliCamera.outsideBusObject.SetActive(true);
                overrideYiliCamera.insideBusObject.SetActive(false);
                UITween.ShowTween("BusInfoShow");
                Camera.main.nearClipPlane = nearOutSide;
                isInCar = false;
               
            }

        }
        // Finds the previous entry with wrap-around; for example, index 0 with length 3 gives (0 -
        // 1 + 3) % 3 = 2. If that entry was "FristCamera", the UI minimap is restored.
        if(cameraList[(nowCameraIndex - 1 + cameraList.Length) % cameraList.Length] == "FristCamera")
        {

            ToogleUIMiniMap(true);
        }

        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);

        followCamera.ChangeCameraByName(cameraList[nowCameraIndex], true);

    }


    public void ChangeBackCameraFar()
    {

    }

    public void ChangeBackCameraNear()
    {

    }

    public void ChangeBackCameraAngle45()
    {

    }

    public void ChangeBackCameraAngle0()
    {

    }

    //Button Event
    public void ShowPause()
    {
        // Ignored while userCar.canControl is false, which ParkComplete, OutSide and
        // UnloadTraillerAction set.
        if (!userCar.canControl)
        {
            return;
        }
        TimeManager.scale = 0;
        uiCtrl.OpenPause();

    }
    /// <summary>
    /// Resumes at normal speed by setting TimeManager.scale back to 1.
    /// </summary>
    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();

    }
    /// <summary>
    /// Sets TimeManager.scale back to 1 before leaving, because pause, fail and win leave it at 0.
    /// </summary>
    public void OnMenu()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    /// <summary>
    /// Ends a session while the player still has control. It mutes the vehicle and the mixer,
    /// pauses the game, shows an ad, then opens the result panel with the free-mode and trailer
    /// tallies.
    /// </summary>
    public void OnExit()
    {
        if (!userCar.canControl)
        {
            return;
        }

        userCar.gameObject.transform.FindChild("All Audio Sources").gameObject.SetActive(false);
        DarkTonic.MasterAudio.MasterAudio.StopMixer();
        DarkTonic.MasterAudio.MasterAudio.StopAllPlaylists();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("LevelComplete");
        TimeManager.scale = 0;
        //插屏広告を表示する。
        ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
        uiCtrl.OpenResult();
        uiCtrl.SetResultInfo(freeModeNum,freeModeRate,gotmoney,trailerNum,trailerTotal);

    }



    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    /// <summary>
    /// Reloads the current scene by name with normal time speed.
    /// </summary>
    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");

    }

    /// <summary>
    /// Advances the saved level number, then goes to the Garage scene.
    /// </summary>
    public void OnNextLevel()
    {
        Main.Sington().GetUserData().nowlevel++;
        Loading.LoadScene("Garage", "Loading");

    }

    public void OnGarage()
    {
        Loading.LoadScene("Garage", "Loading");
    }

    /// <summary>
    /// X mode takes priority over free mode; all other cases use the career playlist.
    /// </summary>
    public void ChangeMusic()
    {
        DarkTonic.MasterAudio.MasterAudio.StartPlaylist(ModeInfo.GetSington().IsInXMode()? xModeMusicname:ModeInfo.GetSington().IsInFreeMode() ?  freeModeMusicname: careerModeMusicname);
    }


    /// <summary>
    /// Only displays a fixed reward of 100. The tallies used by OnExit are not changed.
    /// </summary>
    public void OnFreeModeCheckPointEnter()
    {
        int getmoney = 100;
        uiCtrl.ShowReward(getmoney);
    }

    /// <summary>
    /// In either mode, two seconds later it counts one node, adds freeModeRate to gotmoney, shows
    /// the reward and plays "Buy". For example, three nodes at a rate of 100 show gotmoney = 300 in
    /// OnExit.
    /// </summary>
    public void FreeModeGetRewardNode()
    {
        if(ModeInfo.GetSington().IsInFreeMode())
        {
            DOVirtual.DelayedCall(2, () =>
            {
                freeModeNum++;
                gotmoney += freeModeRate;
                uiCtrl.ShowReward(freeModeRate);
                DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
            });
        }else
        {
            DOVirtual.DelayedCall(2, () =>
            {
                freeModeNum++;
              gotmoney += freeModeRate;
                uiCtrl.ShowReward(freeModeRate);
                DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
            });
        }
    }





    
    /// <summary>
    /// The camera freeze and crash message follow one second later through DeadAndSetCameraFix.
    /// </summary>
    public void CarDead()
    {
        Invoke("DeadAndSetCameraFix", 1.0f);
    }
    /// <summary>
    /// Points followCamera at a new empty object placed at the vehicle's position and rotation, so
    /// the view stays where the crash happened instead of following the vehicle.
    /// </summary>
    void DeadAndSetCameraFix()
    {
        GameObject target = new GameObject();

        target.transform.position = userCar.transform.position;
        target.transform.eulerAngles = userCar.transform.eulerAngles;
        followCamera.target = target.transform;

        followCamera.ChangeCameraByName("CarBack", true);
        ShowOutSideOver();
    }

    /// <summary>
    /// Runs whatever listeners are attached to changeAction.
    /// </summary>
    public void WatchChangeVehicle()
    {
        changeAction.Invoke();
    }

    /// <summary>
    /// Runs whatever listeners are attached to noWatchAction.
    /// </summary>
    public void OnCloseChange()
    {
        Debug.Log("set text hide in game script");
        noWatchAction.Invoke();
    }



    /// <summary>
    /// Invokes the unload event if one is set, then stops the vehicle, locks control and removes
    /// the current navigation route.
    /// </summary>
    public void UnloadTraillerAction()
    {
        if(unloadTraillerAction !=null)
        {
            unloadTraillerAction.Invoke();
        }
        single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        single.userCar.canControl = false;
        ClearExtraPoint();
	}

    /// <summary>
    /// Adds the X mode loaderReward to the saved money and to trailerTotal, and counts one more
    /// delivery in trailerNum for the OnExit summary.
    /// </summary>
    public void GetXModeReward()
    {

            Main.Sington().GetUserData().money += XModeManager.instance.loaderReward;
            trailerNum++;
            trailerTotal += XModeManager.instance.loaderReward;
        
    }

    /// <summary>
    /// Moves the vehicle back through XModeManager and clears its velocity.
    /// </summary>
    public void RestarButtonClicked()
    {
        XModeManager.instance.InitialEnterPosition();
        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;

    }

    /// <summary>
    /// Captures through the first camera whose own GameObject is active (activeSelf, not its
    /// hierarchy) and stops at that one.
    /// </summary>
    public void GetScreenshotWithCameraList()
    {
        //调用材料包 也可以用我们自己的Camera

        if (cameraListShoot.Length == 0)
        {
            cameraListShoot = FindObjectsOfType<Camera>();
        }
        for (int i = 0; i < cameraListShoot.Length; i++)
        {
            if (cameraListShoot[i].gameObject.activeSelf)
            {
                MobileScreenshotManager.Instance().GetScreenshot(cameraListShoot[i], screenShootButton);
                break;
            }
        }
    }



    /// <summary>
    /// Resets the vehicle onto the nearest traffic spline point, facing along the spline tangent at
    /// markpos. The vehicle and any connected body are made kinematic, and the body is parented to
    /// the vehicle so they move together. After 0.5 s physics is restored and the body is moved
    /// back under the vehicle's parent. The vehicle needs a PartyBus component.
    /// </summary>
    [ContextMenu("getnearstpoint")]
  public void GetNearstPoint()
    {
        Vector3 targetpos = Vector3.zero;
        float markpos = 0;
        var nearestPoint = TrafficNavigation.GetNearstPoint(userCar.transform.position, out targetpos,out markpos);
         var targetSpline = nearestPoint.Spline;

        Quaternion targetRotation = Quaternion.LookRotation(targetSpline.GetTangent(markpos));




        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
         userCar.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        if(userCar.GetComponent<PartyBus>().nowConnetBody != null)
        {
            userCar.GetComponent<PartyBus>().nowConnetBody.transform.SetParent(userCar.transform, true);
            userCar.GetComponent<PartyBus>().nowConnetBody.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            userCar.GetComponent<PartyBus>().nowConnetBody.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        DOVirtual.DelayedCall(0.5f, () =>
        {
            userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            if (userCar.GetComponent<PartyBus>().nowConnetBody != null)
            {

                userCar.GetComponent<PartyBus>().nowConnetBody.transform.SetParent(userCar.transform.parent, true);
                userCar.GetComponent<PartyBus>().nowConnetBody.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                userCar.GetComponent<PartyBus>().nowConnetBody.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        });

       
           

        // The teleport runs right away, while the bodies are still kinematic, and lifts the
        // vehicle 0.5 above the spline; for example, (10, 0, 5) becomes (10, 0.5, 5).
        userCar.transform.position = new Vector3(targetpos.x, targetpos.y + 0.5f, targetpos.z);
        userCar.transform.rotation = targetRotation;
        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        

        
    }
   

    /// <summary>
    /// Clears the previous route first, then draws a route to the target on whichever minimap is
    /// active and points the mission arrow at it. nowtarget keeps the target so that
    /// ToogleUIMiniMap can redraw the route.
    /// </summary>
    [ContextMenu("getnavigation")]
    public void Addnavigation(GameObject target)
    {
        

       
        ClearExtraPoint();
        nowtarget = target;

        if (minimap.gameObject.activeSelf)
        {
            trafficNavitation.mapNavigationPathConfigure.map = minimap;
            trafficNavitation.AddNavigation(userCar.gameObject.transform, target.transform, NavigationOption.Map);
        }

        else
        {
            trafficNavitation.mapNavigationPathConfigure.map = userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap;
            trafficNavitation.AddNavigation(userCar.gameObject.transform, target.transform, NavigationOption.Map);


        }
        missionarrow.missionTarget = target;
    }

    /// <summary>
    /// Inspector context-menu action that shows a house interstitial ad.
    /// </summary>
    [ContextMenu("testHousead")]
    public void TestHousead()
    {
        Debug.Log("test ad--->");
        ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
    }


    /// <summary>
    /// Always clears the mission arrow target. If any navigation entries exist, it deactivates (not
    /// destroys) the line and dot items of the first entry, skipping null ones, then empties the
    /// whole list.
    /// </summary>
    public void ClearExtraPoint()
    {

        missionarrow.missionTarget = null;

        if(trafficNavitation.targetNavigationList.Count ==0)
        {
            return;
        }
        for (int i = 0; i < trafficNavitation.targetNavigationList[0].mapNavigation.straightItems.Count; i++)
        {
            if (trafficNavitation.targetNavigationList[0].mapNavigation.straightItems[i].gameObject != null)
            {

                trafficNavitation.targetNavigationList[0].mapNavigation.straightItems[i].gameObject.SetActive(false);
            }


        }
        for (int i =0; i < trafficNavitation.targetNavigationList[0].mapNavigation.dotItems.Count; i++)
        {
            if (trafficNavitation.targetNavigationList[0].mapNavigation.dotItems[i].gameObject != null)
            {

                trafficNavitation.targetNavigationList[0].mapNavigation.dotItems[i].gameObject.SetActive(false);
            }

        }

        trafficNavitation.targetNavigationList.Clear();
    }

    /// <summary>
    /// Switches the X mode manager to the opposite of its activeInHierarchy state. Does nothing if
    /// xmode is not assigned.
    /// </summary>
    public void ToggleXModeLevel()
    {
        if(xmode != null)
        {
            xmode.gameObject.SetActive(!xmode.gameObject.activeInHierarchy);
            
        }

    }

}
