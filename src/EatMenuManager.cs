/*
 * Runs the daily food menu of two items: Buy charges typePrice, restores typeRestore energy and
 * hides that item, and after both are bought it shows the out-of-food panel. Restore, run at Start
 * and by GameManager.DayStart, refills both and picks a random meal picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class EatMenuManager : MonoBehaviour
{
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private DoucheManager doucheManager;

    [SerializeField]
    private int[] typePrice;
    [SerializeField]
    private int[] typeRestore;

    [SerializeField]
    private Sprite[] randomMeal;
    [SerializeField]
    private Image mealImage;

    [SerializeField]
    private GameObject outOfFood;
    [SerializeField]
    private GameObject[] food;
    private int foodCount = 2;

    private void Start()
    {
        Restore();
    }

    public void Restore()
    {
        mealImage.sprite = randomMeal[Random.Range(0, randomMeal.Length)];
        foodCount = 2;
        outOfFood.SetActive(false);
        food[0].SetActive(true);
        food[1].SetActive(true);
    }

    public void Buy(int type)
    {
        gameManager.RemoveMoney(typePrice[type]);
        doucheManager.ChangeStamina(typeRestore[type]);
        // type also indexes food, so only 0 and 1 are valid.
        food[type].SetActive(false);
        foodCount--;
        if (foodCount <= 0)
        {
            outOfFood.SetActive(true);
        }
    }
}
