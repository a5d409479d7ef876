/*
 * Checks the rules behind the jobs by continuing saved games with chosen values and reading the
 * screen or the hero's stats. The static arrays build on each other, from mass alone up to
 * everything. Continue saves only the array it is given.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, each case through the host.
/// </summary>
public class RuleTests : HostTest
{
    private static readonly (string, int)[] mass = { ("MassLevel", 120) };
    private static readonly (string, int)[] massAndCar = mass.Append(("CarLevel", 4)).ToArray();
    /// <summary>
    /// ItemBuyed0 to ItemBuyed4 mark all five house items as bought.
    /// </summary>
    private static readonly (string, int)[] massCarAndCrib = massAndCar.Concat(Enumerable.Range(0, 5).Select(i => ("ItemBuyed" + i, 1))).ToArray();
    private static readonly (string, int)[] look = { ("MassLevel", 120), ("TanLevel", 150), ("CurrentHairIndex", 2), ("CurrentBeardIndex", 1), ("CurrentPantIndex", 1), ("CurrentShirtIndex", 1) };
    private static readonly (string, int)[] everything = massCarAndCrib.Concat(look).ToArray();

    [Fact]
    public void TheClubRaisesOneLevelANightWithEnoughStatsAndPrice()
    {
        // A level rises only when both the stats and the entry price are high enough, and by at
        // most one a night. The prices for levels 1 to 6 are 20, 40, 60, 100, 200 and 500.
        var cases = new (int level, (string, int)[] stats, int price, int expected)[]
        {
            (0, new (string, int)[0], 20, 1), (1, new (string, int)[0], 40, 1), (1, mass, 20, 1), (1, mass, 40, 2),
            (2, mass, 60, 2), (2, massAndCar, 40, 2), (2, massAndCar, 60, 3), (3, massAndCar, 100, 3), (3, massCarAndCrib, 60, 3),
            (3, massCarAndCrib, 100, 4), (4, massCarAndCrib, 200, 4), (4, everything, 100, 4), (4, everything, 200, 5),
            (5, massCarAndCrib, 500, 5), (5, everything, 200, 5), (5, everything, 500, 6),
        };
        foreach ((int level, (string, int)[] stats, int price, int expected) in cases)
        {
            Continue(stats.Append(("DoucheLevel", level)).Append(("Money", 1000)).ToArray());
            string screen = Run("click OpenHouseDoor") + NightOut(price);
            Assert.Contains("TextSub: Level " + expected + "!", screen);
            Assert.Contains("Pic" + expected + " animates Pic", screen);
            // An absent next level shows that a night never raises the level by two.
            Assert.DoesNotContain("Level " + (expected + 1) + "!", screen);
        }
        // The last case reaches level 6 and leaves the win screen shown.
        Assert.NotNull(Shown("WinScreen"));
    }

    [Fact]
    public void LookCountsSixPointsAndStatsAddABonusForAllFour()
    {
        // Values just under the marks count for nothing: hair index 1, tan 149, mass 119 and car
        // 3.
        Continue(("CurrentHairIndex", 1), ("TanLevel", 149), ("MassLevel", 119), ("CarLevel", 3));
        Assert.Equal(0, Find<DoucheManager>().lookLevel);
        Assert.Equal(0, Find<DoucheManager>().CalculateDoucheStatLevel());
        Continue(look);
        Assert.Equal(6, Find<DoucheManager>().lookLevel);
        Assert.Equal(2, Find<DoucheManager>().CalculateDoucheStatLevel());
        Continue(massCarAndCrib);
        Assert.Equal(3, Find<DoucheManager>().CalculateDoucheStatLevel());
        Continue(everything);
        // Mass, car and crib give 3, and adding look as the fourth stat turns 4 into 5.
        Assert.Equal(5, Find<DoucheManager>().CalculateDoucheStatLevel());
    }

    [Fact]
    public void WorkPaysLessAndTiresLessTheLaterItStarts()
    {
        // A later start pays 500, 375 or nothing. It also uses less energy: 4, then 3, then none
        // at all, leaving 7.
        foreach ((string wait, string result) in new[] { ("wait 13", "money 550 | energy 3 |"), ("wait 20", "money 425 | energy 4 |"), ("wait 36", "money 50 | energy 7 |") })
        {
            Continue();
            Assert.Contains(result, Run("click OpenHouseDoor", wait, "click DriveWork", "wait 8"));
        }
    }

    [Fact]
    public void TheBodyModelAndArmAnchorsFollowTheMass()
    {
        // Mass 40 and 120 are steps. Exactly one chest model is shown, and both upper arms hang
        // from that model's anchors.
        foreach ((int mass, int model) in new[] { (39, 0), (40, 1), (119, 2), (120, 3) })
        {
            Continue(("MassLevel", mass));
            Assert.Equal(new[] { "Chest" + model }, Enumerable.Range(0, 4).Where(i => Shown("Chest" + i) != null).Select(i => "Chest" + i));
            Assert.Equal("RightArmPos" + model, Shown("RightUpperArm").transform.parent.gameObject.name);
            Assert.Equal("LeftArmPos" + model, Shown("LeftUpperArm").transform.parent.gameObject.name);
        }
    }

    [Fact]
    public void AnAdShowsEveryDayToTheSeventhThenOnEvenDays()
    {
        // Days 6 and 7 end with an ad; day 8 ends without one.
        foreach ((int day, bool ad) in new[] { (6, true), (7, true), (8, false) })
        {
            Continue(("DayCount", day));
            Assert.Equal(ad, (Run("click OpenHouseDoor") + NightOut()).Contains("Interstitial ad"));
        }
    }
}
