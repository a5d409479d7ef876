/*
 * Owns the shared game state: current room, money with a token balance, the in-game clock, day
 * count and pause. Update advances the clock and raises the work and club reminders. If 3 AM
 * arrives outside the club, it ends the day as a loss and pauses. DayStart resets the clock and
 * flags, has each manager save, restores energy and food and may show an ad. EndTheDay chooses
 * between the win screen, the loss screen and a new day.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    // Les différentes rooms.
    [SerializeField]
    private GameObject[] rooms;

    private UIBehaviour uiBehaviour; // referecement de la UI.
    public int currentRoom { get; private set; }
    public int lastRoom { get; private set; }

    public int money { get; private set; }
    /// <summary>
    /// moneyTokken totals tokens added; moneyTokkenRemain is the unspent part, lowered by
    /// RemoveMoney and floored at 0.
    /// </summary>
    private int moneyTokken;
    private int moneyTokkenRemain;

    public int dayCount { get; private set; }
    public float time { get; private set; }

    [SerializeField]
    private GameObject pauseUI;

    [SerializeField]
    private AudioClip daySound;
    [SerializeField]
    private AudioClip[] dayNumberSound;
    private AudioSource audioSource;
    private AudioSource musicSource;

    private CarManager carManager;
    private DoucheManager doucheManager;

    [SerializeField]
    private EatMenuManager eatMenuManager;


    [SerializeField]
    private GameObject outOfEnergy;

    [SerializeField]
    private GameObject scorePic;
    [SerializeField]
    private GameObject[] scorePics;


    private bool outOfDayTime;

    [HideInInspector]
    public bool inClub;

    [SerializeField]
    private GameObject endOfDayLoser;

    [SerializeField]
    private GameObject notification;
    [SerializeField]
    private Text notificationText;
    [SerializeField]
    private string[] notificationString;

    private bool clubNot;
    private bool workNot;

    // La plage des heures de jeu est de 11 à 3h.
    [SerializeField]
    private int startHour = 11;
    [SerializeField]
    private float realTimeMultiplicator = 60f;
    public float gameTimeMultiplicator = 1f;
    [SerializeField]
    private float debugTimeMultiplicator = 10f;

    private void Awake()
    {
        uiBehaviour = GameObject.Find("Canvas").GetComponent<UIBehaviour>();

        audioSource = GameObject.Find("Canvas").GetComponent<AudioSource>();
        musicSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();

        carManager = GameObject.Find("Car").GetComponent<CarManager>();
        doucheManager = GameObject.Find("Douche").GetComponent<DoucheManager>();


        currentRoom = 0;
        lastRoom = 0;
        dayCount = PlayerPrefs.GetInt("DayCount", 1);
        money = PlayerPrefs.GetInt("Money", 50);
        // Read before AddMoneyTokken overwrites it; a new game stores only MoneyTokken.
        int tokkenRemain = PlayerPrefs.GetInt("MoneyTokkenRemain", PlayerPrefs.GetInt("MoneyTokken", 0));
        // Adds tokens saved since the last Save onto the loaded money; Save then zeroes
        // MoneyTokken, so they enter money once.
        AddMoneyTokken(PlayerPrefs.GetInt("MoneyTokken", 0));
        moneyTokkenRemain = tokkenRemain;
        PlayerPrefs.SetInt("MoneyTokkenRemain", moneyTokkenRemain);
        PlayerPrefs.Save();
        // time counts seconds since midnight of the first day; startHour 11 gives 39600.
        time += startHour * 60 * 60;
    }

    public void AddMoney(int value)
    {
        money += value;
    }

    public void RemoveMoney(int value)
    {
        money -= value;
        moneyTokkenRemain -= value;
        if(moneyTokkenRemain < 0) 
        {
            moneyTokkenRemain = 0;
        }
    }

    private void Update()
    {
        // Base rate is 60 × 10 = 600 game seconds per real second, so 11:00 to 03:00 (16 hours)
        // takes 96 seconds; the club's multiplier of 30 makes it 18000.
        time += Time.deltaTime * realTimeMultiplicator * gameTimeMultiplicator * debugTimeMultiplicator;

        // TimeSpan.Hours drops whole days, so 3 AM after midnight reads as 3 and hours 3 to 8 mark
        // the night's end; room 12 and inClub let the club finish the day instead.
        if (GetFormatTime().Hours >= 3)
        {
            if (GetFormatTime().Hours < 9 && currentRoom != 12 && !outOfDayTime && !inClub)
            {
                outOfDayTime = true;
                endOfDayLoser.SetActive(true);
                SetGamePause(true);
            }
        }
        
        // Each reminder fires once per day, guarded by its flag, which DayStart clears.
        if(GetFormatTime().Hours >= 13 && currentRoom != 12 && !workNot && !inClub)
        {
            workNot = true;
            SetActiveNotification(true, false);
        }

        if(GetFormatTime().Hours >= 22 && currentRoom != 12 && !clubNot && !inClub)
        {
            clubNot = true;
            SetActiveNotification(false, false);
        }
    }

    /// <summary>
    /// done true hides the panel but still sets its text; isWork picks string 0, otherwise 1.
    /// </summary>
    public void SetActiveNotification(bool isWork, bool done)
    {
        notification.SetActive(!done);
        if (isWork)
        {
            notificationText.text = notificationString[0];
        }
        else
        {
            notificationText.text = notificationString[1];
        }
    }

    /// <summary>
    /// Score picture i stands for level i + 1, e.g. at level 3, pictures 0 and 1 show still, 2
    /// animates with its subtitle and the rest hide; level 0 hides all.
    /// </summary>
    public void ScoreAndEndTheDay()
    {
        scorePic.SetActive(true);
        for (int i = 0; i < scorePics.Length; i++)
        {
            if(i == doucheManager.doucheLevel - 1)
            {
                scorePics[i].SetActive(true);
                scorePics[i].GetComponent<Animator>().Play("Pic");
                scorePics[i].GetComponent<Animator>().enabled = true;
                scorePics[i].transform.Find("TextSub").gameObject.SetActive(true);
            }
            else if(i < doucheManager.doucheLevel  - 1)
            {
                scorePics[i].SetActive(true);
                scorePics[i].GetComponent<Animator>().enabled = false;
                scorePics[i].transform.Find("TextSub").gameObject.SetActive(false);
            }
            else
            {
                scorePics[i].SetActive(false);
            }
        }
    }

    #region Stat Private
    // Permet d'attendre un certain temps avand de déclencher une action.
    public bool WaitForTime(int hours, int minute)
    {
        if(GetFormatTime().Hours >= hours)
        {
            if(GetFormatTime().Hours > hours || GetFormatTime().Minutes >= minute)
            {
                return true;
            }
        }
        return false;
    }

    public System.TimeSpan GetFormatTime()
    {
        return System.TimeSpan.FromSeconds(time);
    }

    /// <summary>
    /// Checked after the increment, so finishing day 14 gives 15 and the loss screen unless the
    /// douche is at max level.
    /// </summary>
    public void EndTheDay()
    {
        scorePic.SetActive(false);
        dayCount++;
        inClub = false;
        if(doucheManager.doucheLevel >= DoucheManager.doucheMaxLevel)
        {
            uiBehaviour.ShowEndScreen(true);
        }
        else if(dayCount > 14)
        {
            uiBehaviour.ShowEndScreen(false);
        }
        else
        {
            uiBehaviour.TriggerNewDay();
        }
    }

    public void OpenHouseDoor()
    {
        if(doucheManager.energyLevel > 0)
        {
            ChangeRoom(2);
        }
        else
        {
            outOfEnergy.SetActive(true);
        }
    }

    private void Save()
    {
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.SetInt("DayCount", dayCount);
        // Zeroed because the tokens are already included in the saved money.
        PlayerPrefs.SetInt("MoneyTokken", 0);
        PlayerPrefs.SetInt("MoneyTokkenRemain", moneyTokkenRemain);
    }
    /// <summary>
    /// Adds the tokens to the money, overwrites the remaining amount with the full token total and
    /// saves at once.
    /// </summary>
    public void AddMoneyTokken(int tokken)
    {
        money += tokken;
        moneyTokken += tokken;
        moneyTokkenRemain = moneyTokken;
        PlayerPrefs.SetInt("MoneyTokken", moneyTokken);
        PlayerPrefs.SetInt("MoneyTokkenRemain", moneyTokken);
        PlayerPrefs.Save();
    }

    public void DayStart()
    {
        outOfDayTime = false;
        workNot = false;
        clubNot = false;
        doucheManager.canTalk = true;
        // Assigns the start hour outright, dropping any extra days from the previous night.
        time = startHour * 60 * 60;
        gameTimeMultiplicator = 1f;
        GetComponent<HouseManager>().SaveItem();
        carManager.SaveCar();
        doucheManager.SaveDouche();
        doucheManager.steroidMultiplication = 1;
        doucheManager.ChangeStamina(DoucheManager.energyMaxLevel);
        Save();
        // The managers only set their keys; this flushes them all.
        PlayerPrefs.Save();
        ChangeRoom(0);
        eatMenuManager.Restore();

        // An ad shows every day up to day 7, then only on even days.
        if(dayCount <= 7 && dayCount != 0)
        {
            admobAd.instance.ShowInter();
        }
        else if(dayCount % 2 == 0)
        {
            admobAd.instance.ShowInter();
            print("ad pair day " + dayCount);
        }
    }

    public void ChangeRoom(int roomIndex)
    {
        lastRoom = currentRoom;
        currentRoom = roomIndex;
        // Exactly one room stays active; lastRoom keeps the previous index.
        for(int i = 0; i < rooms.Length; i++)
        {
            rooms[i].SetActive(i == roomIndex);
        }
    }
    #endregion

    public RoomManager GetRoomManager(int index)
    {
        return rooms[index].GetComponent<RoomManager>();
    }

    public void SetGamePause(bool pause)
    {
        if (pause)
        {
            pauseUI.SetActive(true);
            // Time scale 0 also stops the clock, since Update scales by Time.deltaTime.
            Time.timeScale = 0;
            audioSource.Pause();
            musicSource.Pause();
        }
        else
        {
            pauseUI.SetActive(false);
            Time.timeScale = 1;
            audioSource.UnPause();
            musicSource.UnPause();
        }
    }

    public void SayDay()
    {
        // Day 14 skips the day sound.
        if(dayCount != 14)
        {
            audioSource.PlayOneShot(daySound);
        }
    }
    public void SayDayNumber()
    {
        // Day 1 uses clip 0, so dayNumberSound needs one clip per day reached.
        audioSource.PlayOneShot(dayNumberSound[dayCount - 1]);
    }
}
