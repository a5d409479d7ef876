/*
 * Drives the menu and game screens. It switches which panels are active, swaps the background
 * music, copies the GameManager clock and day count into text fields every frame, and resets or
 * keeps saved PlayerPrefs when a game starts. Play routes either to NewGame or to the continue
 * menu based on a saved flag, and both routes end in Continue, which hides the top menu and shows
 * the game. The day labels are refreshed from gameManager.dayCount each time a day animation is
 * played.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class UIBehaviour : MonoBehaviour {

    [SerializeField]
    private GameObject topMenu;
    [SerializeField]
    private GameObject menu;
    [SerializeField]
    private GameObject continueMenu;
    [SerializeField]
    private GameObject goalInfo;
    [SerializeField]
    private GameObject game;
    [SerializeField]
    private GameObject newDay;
    [SerializeField]
    private Text newDayCountText;

    [SerializeField]
    private Text dayCountText;
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text amPmText;

    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private GameObject tuto;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioSource audioSourceOneShot;
    [SerializeField]
    private AudioClip menuMusic;
    [SerializeField]
    private AudioClip doucheGibrich;
    [SerializeField]
    private AudioClip goalInfoMusic;
    [SerializeField]
    private Text audioPercentText;

    [SerializeField]
    private GameObject winScreen;
    [SerializeField]
    private GameObject failScreen;

    /// <summary>
    /// Menu music starts in Awake, so it is already playing before any Start method runs.
    /// </summary>
    void Awake()
    {
        audioSource.volume = PlayerPrefs.GetFloat("AudioVolume", audioSource.volume);
        audioSource.clip = menuMusic;
        audioSource.Play();
    }

    void Start()
    {
        dayCountText.text = gameManager.dayCount.ToString();
        newDayCountText.text = dayCountText.text;
        // Hides the scene object named Video Player at startup.
        GameObject.Find("Video Player").SetActive(false);

    }

    void Update()
    {
        TimeSpan time = gameManager.GetFormatTime();
        amPmText.text = time.Hours < 12 ? "am" : "pm";
        // Converts 24-hour time to 12-hour form, with hours 0 and 12 both shown as 12. For
        // example, 13:05 shows 1:05 pm and 0:07 shows 12:07 am.
        timeText.text = (time.Hours % 12 == 0 ? 12 : time.Hours % 12) + ":" + time.Minutes.ToString("00");
    }

    public void Play()
    {
        // FirstTime defaults to 1 when it has never been saved, so a first launch always starts a
        // new game. NewGame stores 0, so later presses open the continue menu.
        if (PlayerPrefs.GetInt("FirstTime", 1) != 0)
            NewGame();
        else
        {
            continueMenu.SetActive(true);
            menu.SetActive(false);
            audioSourceOneShot.PlayOneShot(doucheGibrich);
        }
    }

    public void NewGame()
    {
        // Only the MoneyTokkenRemain value survives the wipe, and it is written back under the key
        // MoneyTokken. FirstTime is then set to 0, and everything is saved at once.
        int previousValue = PlayerPrefs.GetInt("MoneyTokkenRemain",0);
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("MoneyTokken", previousValue);
        PlayerPrefs.SetInt("FirstTime", 0);
        PlayerPrefs.Save();

        tuto.SetActive(true);
        Continue();
    }

    public void Continue()
    {
        topMenu.SetActive(false);
        game.SetActive(true);
        audioSource.clip = goalInfoMusic;
        audioSource.Play();
    }

    public void ShowEndScreen(bool win)
    {
        game.SetActive(false);
        if (win)
            winScreen.SetActive(true);
        else
            failScreen.SetActive(true);
    }

    public void GoalInfoOk()
    {
        goalInfo.SetActive(false);
        // Plays DayStart, while TriggerNewDay plays DayEnd. Both copy the current dayCount into the
        // two day labels.
        newDay.GetComponent<Animator>().Play("DayStart");
        dayCountText.text = gameManager.dayCount.ToString();
        newDayCountText.text = dayCountText.text;
    }

    public void TriggerNewDay()
    {
        newDay.GetComponent<Animator>().Play("DayEnd");
        dayCountText.text = gameManager.dayCount.ToString();
        newDayCountText.text = dayCountText.text;
    }

    public void AddVolumeToAudioSource(float delta)
    {
        audioSource.volume += delta;
        // Reads the volume back after the change, and the AudioSource keeps it between 0 and 1.
        // The label rounds it to a whole percent, so 0.75 shows 75%.
        audioPercentText.text = "Volume : "+Mathf.RoundToInt(audioSource.volume*100)+"%";
        PlayerPrefs.SetFloat("AudioVolume", audioSource.volume);
        PlayerPrefs.Save();
    }

    public void RestartGame()
    {
        // Resets the same way as NewGame, but FirstTime is not written back. After the Game scene
        // reloads, Play therefore treats the next start as a first launch.
        int previousValue = PlayerPrefs.GetInt("MoneyTokkenRemain", 0);
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("MoneyTokken", previousValue);
        PlayerPrefs.SetInt("MoneyTokkenRemain", previousValue);
        SceneManager.LoadScene("Game");
    }

    public void OpenLink(string link)
    {
        Application.OpenURL(link); 
    }

}
