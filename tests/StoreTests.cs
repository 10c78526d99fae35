/*
 * Drives the game from menu to shop, checks that purchases fail and save nothing until the test
 * approves them, then that approved purchases update saved data.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    [Fact]
    public void PurchasesFailUnpaidUntilTheTestApproves()
    {
        Play.Start("menu");
        // One frame after the tap lets the shop scene load before the next check.
        Play.Do("tap 700 450", "frames 1");
        Assert.Equal("shop", Application.loadedLevelName);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.brarofen.gamekittest.premium'", Play.Do("click BuyLife"));
        Assert.Null(Play.Saved);
        UnityPurchasing.ApproveForTest(true);
        Play.Do("click BuyLife", "click BuyCoin", "click BuyCoin");
        Assert.Equal(1, Play.Saved.life_pack);
        // This total is checked after the two coin purchases.
        Assert.Equal(6000, Play.Saved.total_coin);
        Assert.Contains("Not supported on this platform", Play.Do("click RestorePurchases"));
    }
}
