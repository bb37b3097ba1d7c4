/*
 * Runs the garage screen's show car. Awake loads every Car record, sorts them by their number
 * field and reads the user's current car. Start subscribes to the item-change and refresh
 * notifications, then jumps the car carousel to that car one frame later. Carousel drags and item
 * notifications then preview a paint, wheel or image on the show car.
 */
using System.Collections;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Garage : MonoBehaviour
{
    public List<GDECarData> cars = new List<GDECarData>();
    public int nowCar;

    public BuyCarControl buyCarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelItemControl;
    public ImageItemControl imageItemControl;

    [Header("the show car")]
    public Renderer carBody;
    public Image carWheel;
    public Image carImage;

    void Awake()
    {
        TimeManager.scale = 1;
        cars.Clear();
        List<string> keys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < keys.Count; i++)
        {
            GDECarData data;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
            cars.Add(data);
        }
        cars.Sort((a, b) => a.number - b.number);
        nowCar = Main.Sington().GetUserData().nowcar;
    }

    IEnumerator Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeImage");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
        // the car carousel loads its cells in its own Start: open it on the user's car after that
        yield return null;
        buyCarControl.JumpTo(nowCar);
    }

    public void BuyCarDragEnd(int number)
    {
        nowCar = number;
        // Only an unlocked car becomes the user's saved car; a locked one is still previewed and
        // its item lists refreshed.
        if (cars[number].isunlcok)
        {
            Main.Sington().GetUserData().nowcar = number;
        }
        paintItemControl.FreshView(true);
        wheelItemControl.FreshView(true);
        imageItemControl.FreshView(true);
    }

    public void PaintDragEnd(int number)
    {
        // number indexes the lists of the car on show, nowCar, which may differ from the saved
        // car.
        ShowPaint(cars[nowCar].paint_list[number]);
    }

    public void WheelDragEnd(int number)
    {
        ShowWheel(cars[nowCar].wheel_list[number]);
    }

    public void ImageDragEnd(int number)
    {
        ShowImage(cars[nowCar].image_list[number]);
    }

    void ChangeColor(NotificationCenter.Notification note)
    {
        // The sender must be a CarItemsView; any other sender makes the cast throw.
        ShowPaint(((CarItemsView)note.sender)._data);
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        ShowWheel(((CarItemsView)note.sender)._data);
    }

    void ChangeImage(NotificationCenter.Notification note)
    {
        ShowImage(((CarItemsView)note.sender)._data);
    }

    void FreashPage(NotificationCenter.Notification note)
    {
        buyCarControl.freshData();
        paintItemControl.FreshView();
        wheelItemControl.FreshView();
        imageItemControl.FreshView();
    }

    void ShowPaint(GDEItemData item)
    {
        // Renderer.material gives this renderer its own copy of the material, so only the show car
        // is tinted.
        carBody.material.color = item.paintcolor;
    }

    void ShowWheel(GDEItemData item)
    {
        // Loads from Resources/Icon by icon name; when nothing is found, overrideSprite becomes
        // null and the Image shows its own sprite.
        carWheel.overrideSprite = Resources.Load<Sprite>("Icon/" + item.icon);
    }

    void ShowImage(GDEItemData item)
    {
        carImage.overrideSprite = Resources.Load<Sprite>("Icon/" + item.icon);
    }

    public void OnPlay()
    {
        // Goes through the Loading scene, whose Start then loads ingame.
        Loading.LoadScene("ingame", "Loading");
    }
}
