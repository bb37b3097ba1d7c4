/*
 * Checks the first-purchase offers in the Garage: which offers each page shows, the paging
 * buttons, and what a paid or unpaid buy gives. Each test opens the Garage through
 * Play.OpenGarage, where the user starts with 1000 money, as the asserts show. ShownOffers lists
 * the active children of FirstPurchaseItems in hierarchy order, so paging is checked by which
 * children are active rather than by a page index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FirstPurchaseTests
{
    static string[] ShownOffers()
    {
        Transform items = Play.Find("FirstPurchaseItems").transform;
        return Enumerable.Range(0, items.childCount).Select(items.GetChild)
            .Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }

    [Fact]
    public void OffersComeInListOrderAPageAtATimeAndAnUnpaidPurchaseGivesNothing()
    {
        Play.OpenGarage();
        // Six offers in list order are split into a page of four and a page of two; the left
        // button is disabled on the first page.
        Assert.Equal(new[] { "CashPackSmall", "UnlockCar1", "CashPackBig", "RemoveAds" }, ShownOffers());
        Assert.False(Play.Get<Button>("LeftButton").interactable);
        Assert.True(Play.Get<Button>("RightButton").interactable);

        Play.Do("FirstPurchase OnRight");
        Assert.Equal(new[] { "CashPackHuge", "UnlockCar3" }, ShownOffers());
        Assert.True(Play.Get<Button>("LeftButton").interactable);
        Assert.False(Play.Get<Button>("RightButton").interactable);
        // OnRight on the last page leaves the same two offers shown.
        Play.Do("FirstPurchase OnRight");
        Assert.Equal(new[] { "CashPackHuge", "UnlockCar3" }, ShownOffers());
        Play.Do("FirstPurchase OnLeft");
        Assert.Equal("CashPackSmall", ShownOffers()[0]);
        Assert.False(Play.Get<Button>("LeftButton").interactable);

        // With billing unpaid, neither buy changes money or car 1, and the first-purchase button
        // stays in place.
        Play.Do("CashPackSmall OnBuy", "UnlockCar1 OnBuy", "wait 1");
        Assert.Equal(1000, Play.User.money);
        Assert.False(Play.Get<Garage>("Garage").cars[1].isunlcok);
        Assert.NotNull(Play.Find("FirstPurchaseButton"));
    }

    [Fact]
    public void PaidCashPackAddsTheCashAndEndsTheOffer()
    {
        Play.OpenGarage();
        ZallalinSDK.Instance().billingPaysForTest = true;
        Play.Do("CashPackBig OnBuy", "wait 1");
        // CashPackBig adds 20000 (1000 + 20000 = 21000). The offer is then marked Bought and the
        // first-purchase button goes away.
        Assert.Equal(21000, Play.User.money);
        Assert.Equal("Bought", Play.Get<Animator>("CashPackBig").state);
        Assert.Null(Play.Find("FirstPurchaseButton"));
    }

    [Fact]
    public void PaidVehicleUnlocksTheCarInTheCarousel()
    {
        Play.OpenGarage();
        // Car 1 starts locked in the carousel. A paid UnlockCar1 clears the lock without spending
        // any money.
        Assert.True(Play.Child("BuyCarScroller", "Cell_1_1/Lock").activeSelf);
        ZallalinSDK.Instance().billingPaysForTest = true;
        Play.Do("UnlockCar1 OnBuy");
        Assert.True(Play.Get<Garage>("Garage").cars[1].isunlcok);
        Assert.False(Play.Child("BuyCarScroller", "Cell_1_1/Lock").activeSelf);
        Assert.Equal(1000, Play.User.money);
    }

    [Fact]
    public void PaidRemoveAdsClosesTheAds()
    {
        Play.OpenGarage();
        ZallalinSDK.Instance().billingPaysForTest = true;
        Play.Do("RemoveAds OnBuy");
        // RemoveAds sets all three closed flags on ZallalinSDK, the same flags that its three
        // Close...AllTheTime methods set.
        Assert.True(ZallalinSDK.Instance().interstitialClosed);
        Assert.True(ZallalinSDK.Instance().houseAdClosed);
        Assert.True(ZallalinSDK.Instance().bannerClosed);
        Assert.Equal(1000, Play.User.money);
    }
}
