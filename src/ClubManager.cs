/*
 * Runs a club night: Widthdraw pays the entry price, drives to room 12, speeds the clock 30 times,
 * mutes the douche and flags the day as in the club. Update then waits for the clock to reach 3
 * AM. Once per visit it restores normal time and speech, may raise the douche level by one and
 * shows the day's score.
 */
using UnityEngine;

public class ClubManager : MonoBehaviour
{
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private CarManager carManager;
    [SerializeField]
    private DoucheManager doucheManager;
    [SerializeField]
    private GameObject widthdrawWindow;

    /// <summary>
    /// Entry price kept for the level check at the end of the night.
    /// </summary>
    private int widthdrawPrice;

    private bool partyFinish = true;

    public void Widthdraw(int price)
    {
        gameManager.RemoveMoney(price);
        carManager.Drive(12);
        widthdrawPrice = price;
        partyFinish = false;
        gameManager.gameTimeMultiplicator = 30;
        doucheManager.canTalk = false;
        widthdrawWindow.SetActive(false);
        gameManager.inClub = true;
    }

    private void OnEnable()
    {
        gameManager.gameTimeMultiplicator = 30;
        gameManager.SetActiveNotification(false, true);
    }

    private void Update()
    {
        if (gameManager.GetFormatTime().Hours >= 3)
        {
            // Hours 3 to 8 mark the end of the night; partyFinish stops this block from running
            // again until the next Widthdraw.
            if(gameManager.GetFormatTime().Hours < 9 && !partyFinish)
            {
                partyFinish = true;
                gameManager.gameTimeMultiplicator = 1;
                doucheManager.canTalk = true;
                // Level 0 always advances. Higher levels need both CalculateDoucheStatLevel at
                // least the current level and a minimum price, e.g. at level 2, stat 2 with price
                // 60 reaches 3, while price 40 stays. Level 6 has no case.
                switch (doucheManager.doucheLevel)
                {
                    case 0:
                        doucheManager.ChangeDoucheLevel(1);
                        break;

                    case 1:
                        if (doucheManager.CalculateDoucheStatLevel() >= 1 && widthdrawPrice >= 40)
                        {
                            doucheManager.ChangeDoucheLevel(2);
                        }
                        break;

                    case 2:
                        if (doucheManager.CalculateDoucheStatLevel() >= 2 && widthdrawPrice >= 60)
                        {
                            doucheManager.ChangeDoucheLevel(3);
                        }
                        break;

                    case 3:
                        if (doucheManager.CalculateDoucheStatLevel() >= 3 && widthdrawPrice >= 100)
                        {
                            doucheManager.ChangeDoucheLevel(4);
                        }
                        break;

                    case 4:
                        if (doucheManager.CalculateDoucheStatLevel() >= 4 && widthdrawPrice >= 200)
                        {
                            doucheManager.ChangeDoucheLevel(5);
                        }
                        break;

                    case 5:
                        if (doucheManager.CalculateDoucheStatLevel() >= 5 && widthdrawPrice >= 500)
                        {
                            doucheManager.ChangeDoucheLevel(6);
                        }
                        break;
                }
                gameManager.ScoreAndEndTheDay();
            }
        }
    }
}
