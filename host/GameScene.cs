// The Game scene, built in code as Unity's loader builds it from the scene file: the objects that
// the scripts find, their serialized fields, the animator states, blank art and the buttons that
// call what the scene's buttons call.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Every field the scripts read is set here by name through Set, and every object name made here is
/// what the host's click command and PrintScreen use.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// A room's index here is its number for carManager.Drive and gameManager.ChangeRoom; the code
    /// below counts on Home at 0, ClubDoor at 1, Street at 2, HouseShop at 11 and Club at 12.
    /// </summary>
    private static readonly string[] roomNames = { "Home", "ClubDoor", "Street", "Work", "Gym", "Food", "BlackMarket", "Clothing", "Barber", "Tanning", "CarDealer", "HouseShop", "Club" };
    /// <summary>
    /// Item names and prices match by index, so BuySofa costs 100 and BuyPool 400.
    /// </summary>
    private static readonly string[] itemNames = { "Sofa", "TV", "Bed", "Jacuzzi", "Pool" };
    private static readonly int[] itemPrices = { 100, 150, 250, 300, 400 };
    /// <summary>
    /// Index 0 of each clothing array is the outfit owned at the start (shirtBuyed and pantBuyed
    /// begin true there), so it costs 0 and the buy loop below starts at 1.
    /// </summary>
    private static readonly int[] shirtPrices = { 0, 60, 120, 200 };
    private static readonly int[] pantPrices = { 0, 50, 100, 180 };
    /// <summary>
    /// One button per price goes in the club door's price window, named Club20 to Club500, each
    /// passing its price to club.Widthdraw.
    /// </summary>
    private static readonly int[] clubPrices = { 20, 40, 60, 100, 200, 500 };
    private const int tanPrice = 40, carPrice = 300;

    public static void Build()
    {
        // Four root objects are made: the Canvas holding all UI and the game, the camera carrying
        // the music source, the video player and the ads object.
        GameObject canvas = Obj("Canvas", null);
        UIBehaviour ui = canvas.AddComponent<UIBehaviour>();
        AudioSource sounds = canvas.AddComponent<AudioSource>();
        AudioSource music = Obj("Main Camera", null).AddComponent<AudioSource>();
        Obj("Video Player", null);
        // Set takes name and value pairs: the ad component's androidKey becomes the unit id string
        // and its test field false.
        Set(Obj("Ads", null).AddComponent<admobAd>(), "androidKey", "interstitial-unit", "test", false);

        GameObject topMenu = Obj("TopMenu", canvas);
        GameObject menu = Obj("Menu", topMenu);
        Btn(menu, "Play", ui.Play);
        // Volume steps by 0.1 each way; the Volume label made next starts empty.
        Btn(menu, "VolumeUp", () => ui.AddVolumeToAudioSource(0.1f));
        Btn(menu, "VolumeDown", () => ui.AddVolumeToAudioSource(-0.1f));
        Text volume = Label(menu, "Volume", "");
        Btn(menu, "OpenLink", () => ui.OpenLink("https://example.com/"));
        // Starts inactive, so Continue and NewGame cannot be clicked until a script shows this
        // menu.
        GameObject continueMenu = Obj("ContinueMenu", topMenu, false);
        Btn(continueMenu, "Continue", ui.Continue);
        Btn(continueMenu, "NewGame", ui.NewGame);
        // Panel makes panels inactive by default, so the win and fail screens stay hidden until a
        // script turns them on.
        GameObject winScreen = Panel(canvas, "WinScreen", "You made it to level 6!");
        Btn(winScreen, "Restart", ui.RestartGame);
        GameObject failScreen = Panel(canvas, "FailScreen", "14 days are over.");
        Btn(failScreen, "Restart", ui.RestartGame);

        // Game starts inactive, and the engine only wakes MonoBehaviours whose object is active in
        // the hierarchy, so GameManager, the room managers and the hero get no Awake until Game is
        // shown.
        GameObject game = Obj("Game", canvas, false);
        GameManager gameManager = game.AddComponent<GameManager>();
        HouseManager house = game.AddComponent<HouseManager>();
        // The day animator sits on Game itself, so its events call SayDay, SayDayNumber and
        // DayStart on the MonoBehaviours of Game.
        Animator newDay = game.AddComponent<Animator>();
        // DayStart lasts 2 seconds, calls SayDay at 0.5 and SayDayNumber at 1, then stops since it
        // has no next state.
        newDay.AddState("DayStart", 2, null, (0.5f, "SayDay"), (1, "SayDayNumber"));
        // DayEnd makes the same two calls and, when its 3 seconds are over, calls the method
        // DayStart; it does not move on to the DayStart state.
        newDay.AddState("DayEnd", 3, null, (0.5f, "SayDay"), (1, "SayDayNumber"), (3, "DayStart"));

        GameObject hud = Obj("HUD", game);
        Text timeText = Label(hud, "Clock", "");
        Text amPmText = Label(hud, "AmPm", "");
        Text dayCountText = Label(hud, "Day", "");
        Text newDayCountText = Label(game, "NewDay", "");
        Btn(hud, "Pause", () => gameManager.SetGamePause(true));

        // Car and hero lie outside the rooms, so that changing room never switches them off.
        GameObject world = Obj("World", game);
        // The car sits under Parking in World; its animator shares the object with CarManager,
        // which receives the animation events.
        GameObject car = Obj("Car", Obj("Parking", world));
        CarManager carManager = car.AddComponent<CarManager>();
        Animator carAnimator = car.AddComponent<Animator>();
        // A drive runs two chained states: CarOut calls CarAnimStart and PlayCarOutSound on its
        // first frame and CarOutAnimFinish at 1.5 s, then moves to CarIn, which calls
        // PlayCarInSound and, at its own 1.5 s, CarInAnimFinish and stops, about 3 s or 60 frames
        // in all.
        carAnimator.AddState("CarOut", 1.5f, "CarIn", (0, "CarAnimStart"), (0, "PlayCarOutSound"), (1.5f, "CarOutAnimFinish"));
        carAnimator.AddState("CarIn", 1.5f, null, (0, "PlayCarInSound"), (1.5f, "CarInAnimFinish"));
        // The Upgradable image has no sprite here, so PrintScreen lists it only after a script
        // gives it one.
        Obj("Upgradable", car).AddComponent<Image>();
        GameObject douche = Obj("Douche", Obj("DouchePos", world));
        // carBodySprite holds five sprites, CarBody0 to CarBody4; seatPos is the Seat child made
        // on the car.
        Set(carManager, "douche", douche, "seatPos", Obj("Seat", car).transform, "carBodySprite", Arts("CarBody", 5), "carIn", Clip("CarIn"), "carOut", Clip("CarOut"));

        DoucheManager hero = douche.AddComponent<DoucheManager>();
        Animator heroAnimator = douche.AddComponent<Animator>();
        // DoucheIdle repeats itself every second and calls RandomAnim each time; DoucheIdle1 to
        // DoucheIdle3 last 2 seconds and return to DoucheIdle.
        heroAnimator.AddState("DoucheIdle", 1, "DoucheIdle", (1, "RandomAnim"));
        for (int i = 1; i <= 3; i++)
            heroAnimator.AddState("DoucheIdle" + i, 2, "DoucheIdle");
        heroAnimator.AddState("DoucheMouthSpeak", 0.5f, null);
        // The idle loop is started here, but it only advances once Game is active, because Frame
        // steps only animators found in the active hierarchy.
        heroAnimator.Play("DoucheIdle");
        // Each Pieces container holds numbered children (Hair0 to Hair3, but only three beards);
        // shirtContainer pairs the shirt and sleeve containers, and each arm gets four anchor
        // transforms.
        Set(hero, "carManager", carManager, "numberAnim", 3, "randomSay", Clips("Say", 3),
            "partToTan", new[] { Obj("Face", douche).AddComponent<Image>(), Obj("Hands", douche).AddComponent<Image>() },
            "shirtBuyed", new[] { true, false, false, false }, "shirtContainer", new[] { Pieces(douche, "Shirt", 4), Pieces(douche, "Sleeve", 4) },
            "pantBuyed", new[] { true, false, false, false }, "pantContainer", Pieces(douche, "Pant", 4),
            "hairContainer", Pieces(douche, "Hair", 4), "beardContainer", Pieces(douche, "Beard", 3),
            "chestContainer", Pieces(douche, "Chest", 4), "rightLowerArmContainer", Pieces(douche, "RightLowerArm", 4),
            "rightUpperArmContainer", Pieces(douche, "RightUpperArm", 4), "rightArmPos", Anchors(douche, "RightArmPos"),
            "leftLowerArmContainer", Pieces(douche, "LeftLowerArm", 4),
            "leftUpperArmContainer", Pieces(douche, "LeftUpperArm", 4), "leftArmPos", Anchors(douche, "LeftArmPos"),
            "legToHideInCar", new[] { Obj("LeftLeg", douche), Obj("RightLeg", douche) });

        GameObject roomsParent = Obj("Rooms", game);
        GameObject[] rooms = new GameObject[roomNames.Length];
        for (int i = 0; i < rooms.Length; i++)
        {
            // Only Home starts active; the other rooms are shown by room changes.
            rooms[i] = Obj(roomNames[i], roomsParent, i == 0);
            // At first each room's only room object is its Place label showing the room name;
            // ClubDoor gets a second one below.
            Set(rooms[i].AddComponent<RoomManager>(), "roomObjects", new[] { Label(rooms[i], "Place", roomNames[i]).gameObject });
        }
        for (int i = 0; i < rooms.Length; i++)
        {
            // Home, Street and Club get no BackToStreet button and no Drive button on the Street;
            // every other room gets both.
            if (i != 0 && i != 2 && i != 12)
            {
                Btn(rooms[i], "BackToStreet", () => carManager.Drive(2));
                // The loop variable is copied because a C# for loop shares one variable across
                // iterations; without the copy every Drive button would call Drive(13), the value
                // i holds after the loop.
                int room = i;
                Btn(rooms[2], "Drive" + roomNames[i], () => carManager.Drive(room));
            }
        }
        // Leaving Home and going home from the Street call gameManager, not carManager.Drive.
        Btn(rooms[0], "OpenHouseDoor", gameManager.OpenHouseDoor);
        Btn(rooms[2], "GoHome", () => gameManager.ChangeRoom(0));

        GameObject priceWindow = Obj("PriceWindow", rooms[1]);
        // Replacing ClubDoor's room objects with Place plus the price window makes the window hide
        // and show with the room.
        Set(rooms[1].GetComponent<RoomManager>(), "roomObjects", new[] { rooms[1].transform.Find("Place").gameObject, priceWindow });
        ClubManager club = rooms[12].AddComponent<ClubManager>();
        Set(club, "gameManager", gameManager, "carManager", carManager, "doucheManager", hero, "widthdrawWindow", priceWindow);
        foreach (int price in clubPrices)
            Btn(priceWindow, "Club" + price, () => club.Widthdraw(price), price);

        WorkManager work = rooms[3].AddComponent<WorkManager>();
        // Work gets two hidden panels: MoneyAdd with empty text and WorkOutOfEnergy.
        Set(work, "carManager", carManager, "doucheManager", hero, "moneyAdd", Panel(rooms[3], "MoneyAdd", ""), "outOfEnergy", Panel(rooms[3], "WorkOutOfEnergy", "Too tired to work."));

        WoorkoutManager gym = rooms[4].AddComponent<WoorkoutManager>();
        GameObject workout = Obj("Workout", rooms[4]);
        GameObject workoutChoice = Obj("WorkoutChoice", workout);
        for (int hours = 1; hours <= 3; hours++)
        {
            int time = hours;
            // Workout1 to Workout3 cost 20, 40 and 60 money and 1, 2 and 3 energy in their checks,
            // and pass the hours to gym.Workout.
            Btn(workoutChoice, "Workout" + hours, () => gym.Workout(time), 20 * hours, hours);
        }
        Set(gym, "doucheManager", hero, "workout", workout, "workoutChoice", workoutChoice, "max", Panel(rooms[4], "Max", "Maximum mass reached."),
            "gymClosed", Panel(rooms[4], "GymClosed", "The gym is closed."), "outOfEnergy", Panel(rooms[4], "GymOutOfEnergy", "Out of energy."));

        EatMenuManager eat = rooms[5].AddComponent<EatMenuManager>();
        // The same array feeds typePrice and both buttons' checks, so Meal0 costs 10 and Meal1 20
        // in both places; typeRestore gets 2 and 4.
        int[] mealPrices = { 10, 20 };
        Set(eat, "gameManager", gameManager, "doucheManager", hero, "typePrice", mealPrices, "typeRestore", new[] { 2, 4 },
            "randomMeal", Arts("Meal", 3), "mealImage", Obj("MealPicture", rooms[5]).AddComponent<Image>(), "outOfFood", Panel(rooms[5], "OutOfFood", "No more food today."),
            "food", new[] { Btn(rooms[5], "Meal0", () => eat.Buy(0), mealPrices[0]).gameObject, Btn(rooms[5], "Meal1", () => eat.Buy(1), mealPrices[1]).gameObject });

        BlackMarketManager blackMarket = rooms[6].AddComponent<BlackMarketManager>();
        int[] steroidPrices = { 50, 120 };
        // Steroid level 0 costs 50 with multiplicator 2, level 1 costs 120 with multiplicator 3.
        Set(blackMarket, "doucheManager", hero, "multiplicator", new[] { 2, 3 }, "price", steroidPrices);
        for (int i = 0; i < steroidPrices.Length; i++)
        {
            int level = i;
            Btn(rooms[6], "Steroids" + i, () => blackMarket.Buy(level), steroidPrices[i]);
        }

        // The clothing and barber managers get no fields; these rooms' buttons call the hero
        // directly.
        rooms[7].AddComponent<ClothingShopManager>();
        for (int i = 1; i < shirtPrices.Length; i++)
        {
            int index = i;
            // Each buy button calls the hero, then takes the price from the same arrays its check
            // uses; BuyShirt2, for example, costs 120 and BuyPant3 180.
            Btn(rooms[7], "BuyShirt" + i, () => { hero.BuyShirt(index); gameManager.RemoveMoney(shirtPrices[index]); }, shirtPrices[i]);
            Btn(rooms[7], "BuyPant" + i, () => { hero.BuyPant(index); gameManager.RemoveMoney(pantPrices[index]); }, pantPrices[i]);
        }
        Btn(rooms[7], "PreviousShirt", () => hero.ChangeShirt(-1));
        Btn(rooms[7], "NextShirt", () => hero.ChangeShirt(1));
        Btn(rooms[7], "PreviousPant", () => hero.ChangePant(-1));
        Btn(rooms[7], "NextPant", () => hero.ChangePant(1));

        rooms[8].AddComponent<BarberShopManager>();
        // The wanted index is computed from the current one, so keeping it in range is left to
        // ChangeHair and ChangeBeard.
        Btn(rooms[8], "PreviousHair", () => hero.ChangeHair(hero.currentHairIndex - 1));
        Btn(rooms[8], "NextHair", () => hero.ChangeHair(hero.currentHairIndex + 1));
        Btn(rooms[8], "PreviousBeard", () => hero.ChangeBeard(hero.currentBeardIndex - 1));
        Btn(rooms[8], "NextBeard", () => hero.ChangeBeard(hero.currentBeardIndex + 1));

        // One tan costs 40 money and passes 30 to UpgradeTan.
        Btn(rooms[9], "Tan", () => { hero.UpgradeTan(30); gameManager.RemoveMoney(tanPrice); }, tanPrice);

        Btn(rooms[10], "UpgradeCar", () =>
        {
            // Money is taken only when an upgrade happens, so a click at the top car level costs
            // nothing.
            if (carManager.carLevel < carManager.GetMaxLevel())
            {
                carManager.UpgradeCar();
                gameManager.RemoveMoney(carPrice);
            }
        }, carPrice);

        GameObject[] items = new GameObject[itemNames.Length];
        for (int i = 0; i < items.Length; i++)
        {
            int index = i;
            // Each item's label lives in Home and its Buy button in HouseShop; the index is copied
            // for the lambda as in the room loop.
            items[i] = Label(rooms[0], itemNames[i], "a " + itemNames[i] + " in the crib").gameObject;
            Btn(rooms[11], "Buy" + itemNames[i], () => { house.BuyItem(index); gameManager.RemoveMoney(itemPrices[index]); }, itemPrices[i]);
        }
        // itemBuyed starts all false and HouseManager.Awake reloads it from PlayerPrefs; the
        // levels 3, 5, 7, 8 and 12 add up to 35 with every item bought.
        Set(house, "itemBuyed", new bool[items.Length], "itemLevel", new[] { 3, 5, 7, 8, 12 }, "itemObject", items);

        // GoalInfo is the only panel made active, but it sits under the inactive Game, so it
        // appears together with Game.
        GameObject goalInfo = Panel(game, "GoalInfo", "Reach level 6 within 14 days.", true);
        Btn(goalInfo, "GoalInfoOk", ui.GoalInfoOk);
        GameObject tuto = Panel(game, "Tuto", "Work, train, dress up, buy a car and a crib, and go clubbing.");
        // Tuto, Notification and OutOfEnergy each get a button that only hides the panel.
        Btn(tuto, "CloseTuto", () => tuto.SetActive(false));
        GameObject notification = Panel(game, "Notification", "");
        Btn(notification, "CloseNotification", () => notification.SetActive(false));
        GameObject outOfEnergy = Panel(game, "OutOfEnergy", "Out of energy.");
        Btn(outOfEnergy, "CloseOutOfEnergy", () => outOfEnergy.SetActive(false));
        GameObject pauseUI = Panel(game, "PauseUI", "Paused.");
        Btn(pauseUI, "Resume", () => gameManager.SetGamePause(false));
        GameObject lateNight = Panel(game, "LateNight", "The night is over and you are not in the club.");
        // Hides the panel and unpauses before ending the day.
        Btn(lateNight, "LateNightOk", () =>
        {
            lateNight.SetActive(false);
            gameManager.SetGamePause(false);
            gameManager.EndTheDay();
        });

        GameObject scorePic = Obj("ScorePic", game, false);
        // Six level pictures, Pic1 to Pic6, each with a one-second Pic state and a TextSub label,
        // sit in the hidden ScorePic object.
        GameObject[] scorePics = new GameObject[6];
        for (int i = 0; i < scorePics.Length; i++)
        {
            scorePics[i] = Obj("Pic" + (i + 1), scorePic);
            scorePics[i].AddComponent<Animator>().AddState("Pic", 1, null);
            Label(scorePics[i], "TextSub", "Level " + (i + 1) + "!");
        }
        Btn(scorePic, "ScoreOk", gameManager.EndTheDay);

        GameObject levelPanel = Obj("LevelPanel", game, false);
        // levelBar is the panel's own Image and levelSprite seven sprites, Level0 to Level6.
        Set(levelPanel.AddComponent<DoucheLevelMAnager>(), "doucheManager", hero, "levelBar", levelPanel.AddComponent<Image>(),
            "levelSprite", Arts("Level", 7), "levelText", Label(levelPanel, "HeroLevel", ""));
        Btn(levelPanel, "CloseLevelPanel", () => levelPanel.SetActive(false));
        Btn(hud, "OpenLevelPanel", () => levelPanel.SetActive(true));

        // dayNumberSound holds fourteen clips, DayNumber1 to DayNumber14; notificationText is the
        // Text inside the notification panel, found by GetComponentInChildren.
        Set(gameManager, "rooms", rooms, "pauseUI", pauseUI, "daySound", Clip("DayVoice"), "dayNumberSound", Clips("DayNumber", 14),
            "eatMenuManager", eat, "outOfEnergy", outOfEnergy, "scorePic", scorePic, "scorePics", scorePics, "endOfDayLoser", lateNight,
            "notification", notification, "notificationText", notification.GetComponentInChildren<Text>(),
            "notificationString", new[] { "Time to go to work.", "Time to go to the club." });
        // newDay gets the Game object, which carries the day animator; audioSource is the camera's
        // music source and audioSourceOneShot the canvas's source.
        Set(ui, "topMenu", topMenu, "menu", menu, "continueMenu", continueMenu, "goalInfo", goalInfo, "game", game, "newDay", game,
            "newDayCountText", newDayCountText, "dayCountText", dayCountText, "timeText", timeText, "amPmText", amPmText,
            "gameManager", gameManager, "tuto", tuto, "audioSource", music, "audioSourceOneShot", sounds, "menuMusic", Clip("MenuMusic"),
            "doucheGibrich", Clip("ContinueVoice"), "goalInfoMusic", Clip("GoalInfoMusic"), "audioPercentText", volume,
            "winScreen", winScreen, "failScreen", failScreen);
    }

    /// <summary>
    /// SetParent here refreshes the engine, but objects are marked loaded only at the end of
    /// LoadScene, so nothing wakes while the scene is still being built.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
            obj.transform.SetParent(parent.transform, false);
        obj.SetActive(active);
        return obj;
    }

    private static Text Label(GameObject parent, string name, string text)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Panel(GameObject parent, string name, string text, bool active = false)
    {
        // The panel's label has the same name as the panel.
        GameObject panel = Obj(name, parent, active);
        Label(panel, name, text);
        return panel;
    }

    /// <summary>
    /// A shop button (given a price) carries a ButtonMoneycheck for its price and energy.
    /// </summary>
    private static Button Btn(GameObject parent, string name, UnityAction action, int price = -1, int energy = 0)
    {
        GameObject obj = Obj(name, parent);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        button.onClick.AddListener(action);
        // The child Label shows the button's name; PrintScreen skips Texts under a Button, so it
        // is not printed twice.
        Label(obj, "Label", name);
        // The default of -1 means no check; a price of 0 still adds one.
        if (price >= 0)
            Set(obj.AddComponent<ButtonMoneycheck>(), "amount", price, "energyAmount", energy);
        return button;
    }

    private static GameObject Pieces(GameObject parent, string name, int count)
    {
        GameObject container = Obj(name, parent);
        // Children are numbered from 0: Pieces(douche, "Pant", 4) makes Pant0 to Pant3.
        for (int i = 0; i < count; i++)
            Obj(name + i, container);
        return container;
    }

    private static Transform[] Anchors(GameObject parent, string name)
    {
        // Always four anchors, named name0 to name3, directly under the parent.
        return Enumerable.Range(0, 4).Select(i => Obj(name + i, parent).transform).ToArray();
    }

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Clips are numbered from 1 and Arts from 0, so Clips("Say", 3) gives Say1 to Say3.
    /// </summary>
    private static AudioClip[] Clips(string name, int count) => Enumerable.Range(1, count).Select(i => Clip(name + i)).ToArray();

    private static Sprite[] Arts(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    /// <summary>
    /// Sets serialized fields by name, as Unity's loader does.
    /// </summary>
    private static void Set(object target, params object[] fieldsAndValues)
    {
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            // Fields are looked up on the target's runtime type, public or not; a name not found
            // there gives a null FieldInfo and SetValue throws, stopping Build.
            FieldInfo field = target.GetType().GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field.SetValue(target, fieldsAndValues[i + 1]);
        }
    }
}
