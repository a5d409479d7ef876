/*
 * Runs a work shift while the component is enabled. OnEnable starts the shift if energy is at
 * least 4, speeding the clock and noting the start hour. Update ends the shift once the clock
 * reaches 17:00, pays less the later the shift began, and removes stamina equal to the hours
 * worked.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkManager : MonoBehaviour {
    private GameManager gameManager;

    [SerializeField]
    private CarManager carManager;
    [SerializeField]
    private DoucheManager doucheManager;
    [SerializeField]
    private GameObject moneyAdd;
    [SerializeField]
    private GameObject outOfEnergy;

    private int startHour;

    [SerializeField]
    private int pay = 500;

    private bool jobFinish = true;

    void Awake()
    {
        gameManager = GameObject.Find("Game").GetComponent<GameManager>();
    }

    void OnEnable()
    {
        if (doucheManager.energyLevel >= 4)
        {
            jobFinish = false;
            gameManager.gameTimeMultiplicator = 30;
            startHour = gameManager.GetFormatTime().Hours;
            doucheManager.canTalk = false;
        }
        else
            outOfEnergy.SetActive(true);
        // Runs whether or not the shift started.
        gameManager.SetActiveNotification(true, true);
    }

    void Update () {
        if (gameManager.WaitForTime(17, 0) && !jobFinish)
        {
            // end job
            jobFinish = true;
            carManager.Drive(2);
            moneyAdd.SetActive(true);
            // Pay drops by a quarter for each hour after 13. With pay 500, a 13:00 start gives
            // 500, 15:00 gives 250 and 17:00 or later gives 0. An earlier start still gives 500,
            // because Mathf.Lerp clamps its t.
            moneyAdd.GetComponentInChildren<Text>().text = (int)Mathf.Lerp(pay, 0, (startHour - 13) * 0.25f) + "$";
            gameManager.gameTimeMultiplicator = 1;
            gameManager.AddMoney((int)Mathf.Lerp(pay, 0, (startHour - 13) * 0.25f));
            // A start at 9 removes 8 stamina.
            doucheManager.ChangeStamina(-(17 - startHour));
            doucheManager.canTalk = true;
        }
    }

    void OnDisable()
    {
        moneyAdd.SetActive(false);
        outOfEnergy.SetActive(false);
    }
}
