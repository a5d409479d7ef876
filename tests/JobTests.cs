using UnityEngine;
using Xunit;

/// <summary>
/// One short test for each job of the game, as the player runs it.
/// </summary>
public class JobTests : HostTest
{
    [Fact]
    public void HouseItemsRaiseTheCribLevelAndComeBack()
    {
        Continue(("Money", 2000));
        string screen = Run("click OpenHouseDoor", "click DriveHouseShop", "wait 3.5", "click BuySofa", "click BuyPool");
        Assert.Contains("money 1500 |", screen);
        Assert.Contains("crib 15 |", screen);
        Run("click BuyTV", "click BuyBed", "click BuyJacuzzi");
        Assert.Equal(DoucheManager.pinpedCribMaxLevel, Find<DoucheManager>().pinpedCribLevel);
        Run("click BackToStreet", "wait 3.5");
        NightOut();
        Launch();
        screen = Run("click Play", "click Continue", "click GoalInfoOk", "wait 0.1");
        Assert.Contains("crib 35 |", screen);
        Assert.Contains("Sofa: a Sofa in the crib", screen);
    }
}
