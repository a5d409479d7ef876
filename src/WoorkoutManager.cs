/*
 * Runs the gym screen. Workout charges money, passes the hours to DoucheManager, speeds the clock
 * to 30 and records a finish time. Update waits for that time, then restores normal speed and
 * reopens the choice panel. UpdateUI runs every frame and picks one panel from energy, hour and
 * mass, with later checks overriding earlier ones.
 */
using UnityEngine;

public class WoorkoutManager : MonoBehaviour {

    [SerializeField]
    private DoucheManager doucheManager;
    private GameManager gameManager;
    [SerializeField]
    private GameObject workout;
    [SerializeField]
    private GameObject max;
    [SerializeField]
    private GameObject workoutChoice;
    [SerializeField]
    private GameObject gymClosed;
    [SerializeField]
    private GameObject outOfEnergy;

    private int workoutFinishHour;
    private int workoutFinishMin;
    /// <summary>
    /// Starts true, so Update does nothing until Workout is called.
    /// </summary>
    private bool workoutFinish = true;

    void Awake()
    {
        gameManager = GameObject.Find("Game").GetComponent<GameManager>();
        UpdateUI();
    }

    void OnEnable()
    {
        UpdateUI();
    }

    public void Workout(int time)
    {
        // Costs 20 per hour, so a 3-hour workout removes 60.
        gameManager.RemoveMoney(20 * time);
        doucheManager.workout(time);
        UpdateUI();
        workoutFinish = false;
        workoutChoice.SetActive(false);
        gameManager.gameTimeMultiplicator = 30;
        // The finish time is the current time plus the duration, so 20:15 with 2 hours gives
        // 22:15.
        workoutFinishHour = gameManager.GetFormatTime().Hours+time;
        workoutFinishMin = gameManager.GetFormatTime().Minutes;
    }

    void UpdateUI()
    {
        workout.SetActive(true);
        if (doucheManager.energyLevel <= 0)
        {
            outOfEnergy.SetActive(true);
            gymClosed.SetActive(false);
            workout.SetActive(false);
        }
        else
            outOfEnergy.SetActive(false);

        // Checked after energy, so from 22:00 onward the closed panel replaces the out-of-energy
        // one.
        if (gameManager.GetFormatTime().Hours >= 22)
        {
            gymClosed.SetActive(true);
            workout.SetActive(false);
            outOfEnergy.SetActive(false);
        }
        else
            gymClosed.SetActive(false);

        // This last check wins: at mass 120 or more, only max is shown, whatever the energy or the
        // hour.
        if (doucheManager.massLevel >= DoucheManager.massMaxLevel)
        {
            workout.SetActive(false);
            outOfEnergy.SetActive(false);
            gymClosed.SetActive(false);
            max.SetActive(true);
        }
    }

    void Update () {
        // A running workout ends when the clock reaches the stored finish time or the hour is 1.
        // The workoutFinish flag makes the reset happen only once per workout.
        if (gameManager.WaitForTime(workoutFinishHour, workoutFinishMin) || gameManager.GetFormatTime().Hours == 1)
        {
            // enable popup
            if (!workoutFinish)
            {
                workoutFinish = true;
                workoutChoice.SetActive(true);
                gameManager.gameTimeMultiplicator = 1;
            }
        }
        UpdateUI();
    }
}
