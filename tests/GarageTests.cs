/*
 * Exercises the Garage scene: the car carousel, the paint, wheel and image scrollers, the unlock
 * dialog and the Play button. Data reads the GDEItemData behind a scroller cell, so unlocks and
 * reloaded item keys are checked on the data as well as on the cell's Lock child. The asserts show
 * money starting at 1000 and gold at 20. Paints are bought with money, images with gold, and Watch
 * unlocks an item without using either.
 */
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GarageTests
{
    static GDEItemData Data(string cell) { return Play.Get<CarItemsView>(cell)._data; }

    [Fact]
    public void CarCarouselShowsEveryCarWithItsMarksAndPickingOneReloadsItsItems()
    {
        Play.OpenGarage();
        // The cellIndex of Cell_0_0 is checked again after cars are picked, and it must still be
        // 2.
        Assert.Equal(2, Play.Get<BuyCarItemView>("BuyCarScroller/Cell_0_0").cellIndex);
        // The carousel cells for cars 0 to 3. The test expects only car 0 unlocked, a gift mark
        // only on car 2 and a gold mark only on car 3.
        string[] cells = { "Cell_0_0", "Cell_1_1", "Cell_2_2", "Cell_11_3" };
        for (int car = 0; car < 4; car++)
        {
            GameObject cell = Play.Find("BuyCarScroller/" + cells[car]);
            Assert.Equal(car != 0, cell.transform.Find("Lock").gameObject.activeSelf);
            Assert.Equal(car == 2, cell.transform.Find("Gift").gameObject.activeSelf);
            Assert.Equal(car == 3, cell.transform.Find("Gold").gameObject.activeSelf);
        }
        Assert.Equal("Car0Paint1", Data("PaintScroller/Cell_1_1").Key);

        // Picking the locked car 2 previews it: Garage.nowCar becomes 2 while the user's car stays
        // 0, and all three scrollers reload with Car2 keys.
        Play.Do("BuyCarScroller/Cell_2_2 OnClick", "wait 0.5");
        Assert.Equal(2, Play.Get<Garage>("Garage").nowCar);
        Assert.Equal(0, Play.User.nowcar);
        Assert.Equal("Car2Paint1", Data("PaintScroller/Cell_1_1").Key);
        Assert.Equal("Car2Wheel1", Data("WheelScroller/Cell_1_1").Key);
        Assert.Equal("Car2Image1", Data("ImageScroller/Cell_1_1").Key);

        Play.Do("BuyCarScroller/Cell_0_0 OnClick", "wait 0.5");
        Assert.Equal(2, Play.Get<BuyCarItemView>("BuyCarScroller/Cell_0_0").cellIndex);
        Assert.Equal(0, Play.Get<Garage>("Garage").nowCar);
    }

    [Fact]
    public void PickingAnUnlockedCarMakesItTheUsersCar()
    {
        Play.OpenGarage();
        // Car 1 is unlocked directly on the Garage data, so picking it makes it the user's car.
        Play.Get<Garage>("Garage").cars[1].isunlcok = true;
        Play.Do("BuyCarScroller/Cell_1_1 OnClick", "wait 0.5");
        Assert.Equal(1, Play.User.nowcar);
    }

    [Fact]
    public void BuyingAPaintWithEnoughMoneyUnlocksItTakesThePriceAndShowsItOnTheCar()
    {
        Play.OpenGarage();
        Play.Do("PaintScroller/Cell_1_1 OnClick");
        Assert.Equal("Do you wanna unlock this paint?", Play.Text("UnlockMessage"));
        // The paint costs 500, so buying it leaves 1000 - 500 = 500, which CoinsText then shows.
        Assert.Equal("500", Play.Text("UnlockPrice"));
        Play.Do("WatchAdToUnlockItem Buy", "wait 1");
        Assert.True(Data("PaintScroller/Cell_1_1").isunlcok);
        Assert.Equal(500, Play.User.money);
        Assert.Equal("500", Play.Text("CoinsText"));
        Assert.False(Play.Child("PaintScroller", "Cell_1_1/Lock").activeSelf);
        // Only the red channel is compared; the body material takes the bought paint's colour.
        Assert.Equal(Data("PaintScroller/Cell_1_1").paintcolor.r, Play.Get<Renderer>("CarBody").material.color.r);
        Assert.Null(Play.Find("WatchAdToUnlockItem"));

        // Jumping to Cell_3_0 previews a different paint on the body, whose red channel is 1.
        Play.Do("PaintScroller/Cell_3_0 OnClick_Jump", "wait 0.5");
        Assert.Equal(1, Play.Get<Renderer>("CarBody").material.color.r);
    }

    [Fact]
    public void TooLittleMoneyLeadsToTheShopAndTooLittleGoldSaysSo()
    {
        Play.OpenGarage();
        // Cell_2_2 costs more than the 1000 held, so the buy is refused with a cash message and
        // nothing is spent.
        Play.Do("PaintScroller/Cell_2_2 OnClick", "WatchAdToUnlockItem Buy");
        Assert.StartsWith("Not enough cash!", Play.Text("InfoMessage"));
        Assert.False(Data("PaintScroller/Cell_2_2").isunlcok);
        Assert.Equal(1000, Play.User.money);
        Play.Do("InfoWindows Yes");
        Assert.Null(Play.Find("InfoWindows"));

        // The image is priced in gold and 20 gold is too little. This message hides the Yes
        // button, and No closes it with money and gold unchanged.
        Play.Do("ImageScroller/Cell_1_1 OnClick");
        Assert.Equal("Do you wanna unlock this image?", Play.Text("UnlockMessage"));
        Play.Do("WatchAdToUnlockItem Buy");
        Assert.Equal("Not enough gold!", Play.Text("InfoMessage"));
        Assert.False(Play.Child("InfoWindows", "Yes").activeSelf);
        Play.Do("InfoWindows No");
        Assert.Equal(1000, Play.User.money);
        Assert.Equal(20, Play.User.gold);
    }

    [Fact]
    public void ImagesAreBoughtWithGoldAndARewardAdUnlocksForFree()
    {
        Play.OpenGarage();
        // With 60 gold the image unlocks and leaves 10, so it costs 50 gold; money is not touched.
        Play.User.gold = 60;
        Play.Do("ImageScroller/Cell_1_1 OnClick", "WatchAdToUnlockItem Buy");
        Assert.True(Data("ImageScroller/Cell_1_1").isunlcok);
        Assert.Equal(10, Play.User.gold);
        Assert.Equal(1000, Play.User.money);
        Assert.Equal("Icon/Image1", Play.Get<UnityEngine.UI.Image>("CarImage").overrideSprite.name);

        // Watch unlocks the wheel at no cost: money stays 1000 and the wheel sprite is applied to
        // the car.
        Play.Do("WheelScroller/Cell_1_1 OnClick", "WatchAdToUnlockItem Watch");
        Assert.True(Data("WheelScroller/Cell_1_1").isunlcok);
        Assert.Equal(1000, Play.User.money);
        Assert.Equal("Icon/Wheel1", Play.Get<UnityEngine.UI.Image>("CarWheel").overrideSprite.name);
    }

    [Fact]
    public void PlayStartsTheLevelWithTheUsersBus()
    {
        Play.OpenGarage();
        Play.Do("Garage OnPlay", "wait 1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.NotNull(Play.Find("Bus(Clone)"));
    }
}
