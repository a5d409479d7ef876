/*
 * Drives the game through the host one job at a time and checks what it prints, what it saves in
 * PlayerPrefs and the live components. Every test starts from the constructor's wiped first
 * launch. Tests that need a saved game call Continue, which wipes PlayerPrefs again, launches with
 * only the given values and FirstTime cleared, and stops at the day's start. Screens are matched
 * by substring, so the trailing separator in a fragment like "money 55 |" keeps it from matching
 * 550. Run returns only what its own commands print, so a fragment asserted absent cannot come
 * from an earlier screen.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test for each job of the game, as the player runs it.
/// </summary>
public class JobTests : HostTest
{
    [Fact]
    public void PlayStartsANewGameOnAFirstLaunchAndOffersToContinueLater()
    {
        // The saved 900 money is ignored on a first launch: Play starts a new game at 80, which is
        // the usual 50 plus the 30 saved tokens.
        Assert.Contains("Main Camera plays MenuMusic", Launch(("Money", 900), ("MoneyTokkenRemain", 30)));
        string screen = Run("click Play");
        Assert.Contains("Main Camera plays GoalInfoMusic", screen);
        Assert.Contains("Tuto: ", screen);
        Assert.Contains("money 80 |", screen);
        Assert.Null(Shown("TopMenu"));
        // FirstTime stored as 0 is what makes the next launch offer Continue and NewGame instead
        // of the tutorial.
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTime", 1));
        Launch();
        screen = Run("click Play");
        Assert.Contains("Canvas plays once ContinueVoice", screen);
        Assert.Contains("Buttons: Continue, NewGame", screen);
        Assert.Contains("GoalInfo: ", Run("click Continue"));
    }

    [Fact]
    public void GoalInfoOkSaysTheDayOnBothLabels()
    {
        // Continue has already clicked GoalInfoOk; the extra 1.5 seconds lets the day-start voice
        // lines print, ending with the saved day's number.
        string screen = Continue(("DayCount", 3)) + Run("wait 1.5");
        Assert.Contains("Game animates DayStart", screen);
        Assert.Contains("Canvas plays once DayVoice", screen);
        Assert.Contains("Canvas plays once DayNumber3", screen);
        Assert.Contains("Day: 3 | NewDay: 3", screen);
        Assert.Null(Shown("GoalInfo"));
    }

    [Fact]
    public void TheClockShowsTwelveHourTime()
    {
        NewGame();
        // Game time runs ten minutes per real second: NewGame's 0.1 s plus one more second reads
        // 11:10.
        Assert.Contains("Clock: 11:10 | AmPm: am", Run("wait 1"));
        Assert.Contains("Clock: 12:00 | AmPm: pm", Run("wait 5"));
        Assert.Contains("Clock: 1:05 | AmPm: pm", Run("wait 6.5"));
        // 66.2 s add 662 minutes, taking 1:05 pm past midnight to 12:07 am, so the hour after
        // midnight is shown as 12, not 0.
        Assert.Contains("Clock: 12:07 | AmPm: am", Run("wait 66.2"));
    }

    [Fact]
    public void TheDayBringsNoticesAndEndsInTheLateNightPanel()
    {
        NewGame();
        Assert.Contains("Notification: Time to go to work.", Run("wait 12"));
        Run("click CloseNotification");
        Assert.Contains("Notification: Time to go to the club.", Run("wait 54"));
        // Counting from the day's start, the late-night panel has not appeared by 95.6 s but is up
        // by 96.6 s.
        Assert.DoesNotContain("LateNight", Run("wait 29.5"));
        Assert.Contains("LateNight: ", Run("wait 1"));
        // The panel stops the game by setting the time scale to 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeUndoesIt()
    {
        NewGame();
        string screen = Run("click Pause");
        Assert.Contains("PauseUI: Paused.", screen);
        Assert.Contains("Canvas pauses", screen);
        Assert.Contains("Main Camera pauses", screen);
        float time = Find<GameManager>().time;
        Run("wait 1");
        // While paused, a real second leaves the manager's time unchanged.
        Assert.Equal(time, Find<GameManager>().time);
        screen = Run("click Resume", "wait 1");
        Assert.Contains("Main Camera resumes", screen);
        Assert.DoesNotContain("PauseUI", screen);
        // After Resume one second adds 600, the same ten game minutes the clock shows, within 0.1.
        Assert.Equal(time + 600, Find<GameManager>().time, 0.1);
    }

    [Fact]
    public void TheHouseDoorLeadsOutOnlyWithEnergyLeft()
    {
        NewGame();
        // Going out and coming back costs nothing.
        Assert.Contains("Place: Street", Run("click OpenHouseDoor"));
        Assert.Contains("Place: Home", Run("click GoHome"));
        // The shift leaves 1 energy and Workout1 takes that last point.
        Run("click OpenHouseDoor", "click DriveWork", "wait 8", "click DriveGym", "wait 3.5", "click Workout1", "wait 0.5", "click BackToStreet", "wait 3.5");
        string screen = Run("click GoHome", "click OpenHouseDoor");
        Assert.Contains("energy 0 |", screen);
        Assert.Contains("OutOfEnergy: Out of energy.", screen);
    }

    [Fact]
    public void DrivingSeatsTheHeroAndBringsHimOutAtTheTarget()
    {
        NewGame("click OpenHouseDoor");
        // The drive does not change the place at once: the hero is first moved onto the car's Seat
        // with his legs hidden.
        Assert.DoesNotContain("Place:", Run("click DriveGym"));
        Assert.Contains("Canvas plays once CarOut", Run("wait 0.1"));
        Assert.Equal("Seat", Find<DoucheManager>().transform.parent.gameObject.name);
        Assert.Null(Shown("LeftLeg"));
        // The place becomes Gym 1.6 s into the drive, and by 3.1 s the hero is back at DouchePos.
        // This is why other tests wait 3.5 s after each drive.
        string screen = Run("wait 1.5");
        Assert.Contains("Place: Gym", screen);
        Assert.Contains("Canvas plays once CarIn", screen);
        Run("wait 1.5");
        Assert.Equal("DouchePos", Find<DoucheManager>().transform.parent.gameObject.name);
        Assert.NotNull(Shown("LeftLeg"));
    }

    [Fact]
    public void AShiftPaysAtFiveAndDrivesBackToTheStreet()
    {
        NewGame("click OpenHouseDoor", "click DriveWork", "wait 1.6");
        // The shift runs at 30 times the normal pace.
        Assert.Equal(30, Find<GameManager>().gameTimeMultiplicator);
        string screen = Run("wait 1.5");
        Assert.Contains("MoneyAdd: 500$", screen);
        // The pay takes the new game's 50 to 550, and energy drops from 7 to 1.
        Assert.Contains("money 550 | energy 1 |", screen);
        Assert.Contains("Place: Street", Run("wait 3"));
        Assert.Equal(1, Find<GameManager>().gameTimeMultiplicator);
        // With only 1 energy left, a second drive to work ends on the work out-of-energy panel.
        Assert.Contains("WorkOutOfEnergy: ", Run("click DriveWork", "wait 3.5"));
    }

    [Fact]
    public void AWorkoutCostsMoneyAndEnergyAndBuildsMassForItsHours()
    {
        NewGame("click OpenHouseDoor", "click DriveGym", "wait 3.5");
        string screen = Run("click Workout2");
        // Workout2 takes 40 of the 50 money and 2 of the 7 energy and adds 2 mass. While it runs,
        // the workout buttons are hidden.
        Assert.Contains("money 10 | energy 5 | mass 2 |", screen);
        Assert.DoesNotContain("Workout1", screen);
        Assert.Equal(30, Find<GameManager>().gameTimeMultiplicator);
        Assert.DoesNotContain("Workout1", Run("wait 0.35"));
        // The buttons come back between 0.35 and 0.45 s later, and the pace returns to normal.
        Assert.Contains("Workout1", Run("wait 0.1"));
        Assert.Equal(1, Find<GameManager>().gameTimeMultiplicator);
        Assert.True(Find<GameManager>().WaitForTime(12, 59));
    }

    [Fact]
    public void MealsRestoreEnergyOnceADayAndComeBackWithARandomPicture()
    {
        Continue(("Money", 500));
        Run("click OpenHouseDoor", "click DriveGym", "wait 3.5", "click Workout3", "wait 1", "click BackToStreet", "wait 3.5");
        string screen = Run("click DriveFood", "wait 3.5", "click Meal1");
        // After Workout3, Meal1 leaves 420 money and brings energy to 7.
        Assert.Contains("money 420 | energy 7 |", screen);
        screen = Run("click Meal0");
        // A second meal on the same day gets the out-of-food panel, and the meal buttons stay
        // hidden.
        Assert.Contains("OutOfFood: ", screen);
        Assert.DoesNotContain("Meal0", screen);
        string pictures = "";
        for (int day = 0; day < 3; day++)
        {
            Run("click BackToStreet", "wait 3.5");
            NightOut();
            screen = Run("click OpenHouseDoor", "click DriveFood", "wait 3.5");
            Assert.Contains("Buttons: Pause, BackToStreet, Meal0, Meal1", screen);
            // The 18 characters are the 13 of the label plus a five-letter picture name.
            // Collecting three days of these shows the picture is picked again each day, from the
            // random state seeded to 3.
            pictures += screen.Substring(screen.IndexOf("MealPicture: "), 18);
        }
        Assert.Contains("Meal1", pictures);
        Assert.Contains("Meal2", pictures);
    }

    [Fact]
    public void SteroidsMultiplyTheMassForTheDay()
    {
        Continue(("Money", 500));
        Run("click OpenHouseDoor", "click DriveBlackMarket", "wait 3.5");
        // Steroids1 costs 120 of the 500.
        Assert.Contains("money 380 |", Run("click Steroids1"));
        Run("click BackToStreet", "wait 3.5", "click DriveGym", "wait 3.5");
        // Workout1 alone gives 1 mass, so mass 3 here means the gain was tripled. After the night
        // out the multiplier is back to 1.
        Assert.Contains("mass 3 |", Run("click Workout1", "wait 0.5", "click BackToStreet", "wait 3.5"));
        NightOut();
        Assert.Equal(1, Find<DoucheManager>().steroidMultiplication);
    }

    [Fact]
    public void BoughtClothesAreWornAndSteppedThrough()
    {
        Continue(("Money", 500));
        Assert.Contains("money 380 |", Run("click OpenHouseDoor", "click DriveClothing", "wait 3.5", "click BuyShirt2"));
        // Buying a shirt puts it on at once, together with its matching sleeve, and takes the old
        // one off.
        Assert.NotNull(Shown("Shirt2"));
        Assert.NotNull(Shown("Sleeve2"));
        Assert.Null(Shown("Shirt0"));
        // With shirts 0 and 2 owned, Next from 2 wraps round to 0.
        Run("click NextShirt");
        Assert.NotNull(Shown("Shirt0"));
        Assert.NotNull(Shown("Sleeve0"));
        Run("click PreviousShirt");
        Assert.NotNull(Shown("Shirt2"));
        Run("click BuyPant1", "click PreviousPant");
        Assert.NotNull(Shown("Pant0"));
        // With pants 0 and 1 owned, Previous steps from 1 to 0 and then wraps back to 1.
        Run("click PreviousPant");
        Assert.NotNull(Shown("Pant1"));
    }

    [Fact]
    public void HairAndBeardWrapThroughEveryPieceAndNone()
    {
        // Previous from hair 0 goes to hair 3.
        NewGame("click OpenHouseDoor", "click DriveBarber", "wait 3.5", "click PreviousHair");
        Assert.NotNull(Shown("Hair3"));
        // Next from hair 3 shows no hair at all, and only the following Next brings back hair 0.
        // The beard cycles the same way, with 2 as its last piece.
        Run("click NextHair");
        Assert.Null(Shown("Hair3"));
        Assert.Null(Shown("Hair0"));
        Run("click NextHair");
        Assert.NotNull(Shown("Hair0"));
        Run("click PreviousBeard");
        Assert.NotNull(Shown("Beard2"));
        Run("click NextBeard", "click NextBeard");
        Assert.NotNull(Shown("Beard0"));
    }

    [Fact]
    public void TanningTurnsTheSkinTowardsTheTanColour()
    {
        Continue(("Money", 500), ("TanLevel", 120));
        Color tan = new Color(1f, 0.7411765f, 0.5686275f);
        // A saved tan of 120 is 120 of the 150 that one more Tan click reaches, and the face is
        // blended 0.8 of the way from white to the tan colour.
        Assert.Equal(Color.Lerp(Color.white, tan, 0.8f), Find<DoucheManager>().transform.Find("Face").GetComponent<Image>().color);
        Assert.Contains("tan 150 |", Run("click OpenHouseDoor", "click DriveTanning", "wait 3.5", "click Tan"));
        Assert.Equal(tan, Shown("Hands").GetComponent<Image>().color);
    }

    [Fact]
    public void TheCarUpgradesToItsTopLevel()
    {
        Continue(("Money", 1000), ("CarLevel", 3));
        // Upgrading from car level 3 costs 300 of the 1000 and shows CarBody4.
        string screen = Run("click OpenHouseDoor", "click DriveCarDealer", "wait 3.5", "click UpgradeCar");
        Assert.Contains("Upgradable: CarBody4", screen);
        Assert.Contains("money 700 | energy 7 | mass 0 | tan 0 | look 0 | crib 0 | car 4 |", screen);
        Assert.Equal(4, Find<CarManager>().GetMaxLevel());
        // Level 4 is the top, so a second click leaves money at 700.
        Assert.Contains("money 700 |", Run("click UpgradeCar"));
    }

    [Fact]
    public void HouseItemsRaiseTheCribLevelAndComeBack()
    {
        Continue(("Money", 2000));
        // The sofa and the pool together cost 500 and give 15 crib.
        string screen = Run("click OpenHouseDoor", "click DriveHouseShop", "wait 3.5", "click BuySofa", "click BuyPool");
        Assert.Contains("money 1500 |", screen);
        Assert.Contains("crib 15 |", screen);
        Run("click BuyTV", "click BuyBed", "click BuyJacuzzi", "click BackToStreet", "wait 3.5");
        NightOut();
        // After a full day and a new launch, all five items are read back from the save: 35 crib,
        // with the sofa shown in the crib.
        Launch();
        screen = Run("click Play", "click Continue", "click GoalInfoOk", "wait 0.1");
        Assert.Contains("crib 35 |", screen);
        Assert.Contains("Sofa: a Sofa in the crib", screen);
    }

    [Fact]
    public void AClubNightRaisesTheLevelAndShowsTheScore()
    {
        NewGame("click OpenHouseDoor", "click DriveClubDoor", "wait 3.5");
        // At level 0, the 20 entry takes money from 50 to 30 and hides the Club40 button. The
        // night runs at 30 times the pace.
        string screen = Run("click Club20");
        Assert.Contains("money 30 |", screen);
        Assert.DoesNotContain("Club40", screen);
        Assert.Equal(30, Find<GameManager>().gameTimeMultiplicator);
        // Within 8 seconds the night ends on the level-1 score picture, before any late-night
        // panel, and the pace is back to normal.
        screen = Run("wait 8");
        Assert.Contains("Place: Club | TextSub: Level 1!", screen);
        Assert.Contains("Pic1 animates Pic", screen);
        Assert.Contains("level 1", screen);
        Assert.DoesNotContain("LateNight", screen);
        Assert.Equal(1, Find<GameManager>().gameTimeMultiplicator);
    }

    [Fact]
    public void TheEndOfADayStartsTheNextAtHome()
    {
        NewGame("click OpenHouseDoor", "click DriveGym", "wait 3.5", "click Workout1", "wait 0.5", "click BackToStreet", "wait 3.5");
        string screen = NightOut();
        Assert.Contains("Game animates DayEnd", screen);
        Assert.Contains("Interstitial ad interstitial-unit shown", screen);
        // The next morning starts at home near 11:00 on day 2, with energy back to 7 and the day
        // number saved.
        Assert.Contains("Clock: 11:0", screen);
        Assert.Contains("Day: 2 | NewDay: 2 | Place: Home", screen);
        // The money is 50 minus 20 for Workout1 and 20 for the club.
        Assert.Contains("money 10 | energy 7 |", screen);
        Assert.Equal(1, Find<GameManager>().gameTimeMultiplicator);
        Assert.Equal(2, PlayerPrefs.GetInt("DayCount"));
    }

    [Fact]
    public void TheLevelPanelShowsTheHeroLevel()
    {
        Continue(("DoucheLevel", 2));
        string screen = Run("click OpenLevelPanel");
        // Level 2 is shown as 2 of 6, the six levels the club rule tests climb.
        Assert.Contains("HeroLevel: 2/6", screen);
        Assert.Contains("LevelPanel: Level2", screen);
    }

    [Fact]
    public void ShopButtonsAreGreyedWithoutEnoughMoneyOrEnergy()
    {
        // With 50 money, only Workout3 is greyed; Workout2 is still affordable.
        Assert.Contains("Workout2, Workout3 (greyed)", NewGame("click OpenHouseDoor", "click DriveGym", "wait 3.5"));
        // A greyed button has a fully transparent image and grey text.
        Assert.Equal(new Color(1, 1, 1, 0), Shown("Workout3").GetComponent<Image>().color);
        Assert.Equal(Color.gray, Shown("Workout3").GetComponentInChildren<Text>().color);
        Assert.Equal(Color.white, Shown("Workout2").GetComponentInChildren<Text>().color);
        string screen = Run("click BackToStreet", "wait 3.5", "click DriveWork", "wait 8", "click DriveGym", "wait 3.5");
        Assert.Contains("Workout2, Workout3 (greyed)", screen);
        // After the shift the money is there, but 2 energy still greys Workout3.
        Assert.Contains("money 550 | energy 2 |", screen);
        // Clicking a greyed button only prints that it is greyed, because the host invokes onClick
        // only for interactable buttons.
        Assert.Contains("Workout3 is greyed out", Run("click Workout3"));
    }

    [Fact]
    public void ASavedGameGoesOnInANewRun()
    {
        Continue(("Money", 1000));
        Run("click OpenHouseDoor", "click DriveClothing", "wait 3.5", "click BuyShirt1", "click BackToStreet", "wait 3.5");
        Run("click DriveBarber", "wait 3.5", "click NextHair", "click NextHair", "click NextBeard", "click BackToStreet", "wait 3.5");
        Run("click DriveTanning", "wait 3.5", "click Tan", "click BackToStreet", "wait 3.5", "click DriveCarDealer", "wait 3.5", "click UpgradeCar");
        Run("click BackToStreet", "wait 3.5", "click DriveGym", "wait 3.5", "click Workout1", "wait 0.5", "click BackToStreet", "wait 3.5");
        NightOut();
        Launch();
        string screen = Run("click Play", "click Continue", "click GoalInfoOk", "wait 0.1");
        Assert.Contains("Day: 2", screen);
        // Everything changed on day 1 is saved by the day's end and read back in a new run, down
        // to the 560 left of 1000.
        Assert.Contains("money 560 | energy 7 | mass 1 | tan 30 | look 3 | crib 0 | car 1 | level 1", screen);
    }

    [Fact]
    public void TokensAddToTheMoneyAndWhatRemainsStartsTheNextGame()
    {
        NewGame();
        Find<GameManager>().AddMoneyTokken(100);
        // The 100 tokens count as money: 50 plus 100, less 20 for Workout1.
        Assert.Contains("money 130 |", Run("click OpenHouseDoor", "click DriveGym", "wait 3.5", "click Workout1", "wait 1", "click BackToStreet", "wait 3.5"));
        NightOut();
        Launch();
        // The next new game starts at 110, and a later one at 70, instead of the usual 50, so
        // tokens still left carry into a new game.
        Assert.Contains("money 110 |", Run("click Play", "click NewGame"));
        Run("click GoalInfoOk", "click CloseTuto", "wait 0.1", "click OpenHouseDoor");
        NightOut();
        Launch();
        Run("click Play", "click Continue", "click GoalInfoOk", "wait 0.1", "click OpenHouseDoor");
        NightOut();
        Launch();
        Assert.Contains("money 70 |", Run("click Play", "click NewGame"));
    }

    [Fact]
    public void RestartWipesTheGameButTheTokens()
    {
        Continue(("DayCount", 14));
        Find<GameManager>().AddMoneyTokken(30);
        string screen = Run("click OpenHouseDoor") + NightOut();
        // On day 14 the night out ends on the fail screen.
        Assert.Contains("FailScreen: 14 days are over.", screen);
        Assert.Contains("Buttons: Play,", Run("click Restart"));
        screen = Run("click Play");
        Assert.Contains("Tuto: ", screen);
        // Restart goes back to the menu, and the new game starts with the tutorial and 80 money.
        // That is more than 50 because tokens survive the wipe.
        Assert.Contains("money 80 |", screen);
    }

    [Fact]
    public void TheVolumeStepsWithinItsRangeAndIsKept()
    {
        // The volume starts at 100%, and VolumeUp cannot take it higher.
        Assert.Contains("Volume: Volume : 100%", Run("click VolumeUp"));
        // Each VolumeDown click lowers the volume by 10 points.
        Assert.Contains("Volume: Volume : 80%", Run("click VolumeDown", "click VolumeDown"));
        Launch();
        // The stored 80% is set on the camera's audio source at the next launch.
        Assert.Equal(0.8f, Shown("Main Camera").GetComponent<AudioSource>().volume, 0.001);
    }

    [Fact]
    public void TheLinkIsOpened()
    {
        Assert.Contains("Open URL https://example.com/", Run("click OpenLink"));
    }

    [Fact]
    public void TheHeroSaysEveryLineAndPlaysEveryIdle()
    {
        // Within 60 seconds of a new day, the hero says all three lines, plays all three idles and
        // moves his mouth while speaking.
        string screen = NewGame("wait 60");
        for (int i = 1; i <= 3; i++)
        {
            Assert.Contains("Canvas plays once Say" + i, screen);
            Assert.Contains("Douche animates DoucheIdle" + i, screen);
        }
        Assert.Contains("Douche animates DoucheMouthSpeak", screen);
    }

    [Fact]
    public void TheLastDayIsSaidWithoutTheDayWord()
    {
        string screen = Continue(("DayCount", 14)) + Run("wait 1.5");
        Assert.Contains("Canvas plays once DayNumber14", screen);
        // On day 14 the day number is spoken, but the DayVoice line before it is left out.
        Assert.DoesNotContain("DayVoice", screen);
    }

    [Fact]
    public void OneAdHolderOutlivesSceneLoads()
    {
        NewGame();
        // Launch resets admobAd.instance to null, so this holder is the one created in the current
        // run.
        admobAd holder = admobAd.instance;
        SceneManager.LoadScene("Game");
        Run("wait 0.1");
        // Loading the scene again keeps this same holder and does not add a second one.
        Assert.Same(holder, Assert.Single(Object.FindObjectsOfType<admobAd>()));
        MobileAds.Initialize("app-id");
        Assert.Contains("Mobile ads initialized with app id app-id", Printed);
    }
}
