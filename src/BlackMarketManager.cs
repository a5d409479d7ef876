/*
 * Sells steroid tiers: Buy(level) charges price[level] and sets the douche's mass-gain multiplier
 * to multiplicator[level], replacing any earlier tier rather than stacking.
 */
using UnityEngine;

public class BlackMarketManager : MonoBehaviour
{
    [SerializeField]
    private DoucheManager doucheManager;
    private GameManager gameManager;

    [SerializeField]
    private int[] multiplicator;
    [SerializeField]
    private int[] price;

    private void Awake()
    {
        gameManager = GameObject.Find("Game").GetComponent<GameManager>();
    }

    public void Buy(int level)
    {
        doucheManager.steroidMultiplication = multiplicator[level];
        gameManager.RemoveMoney(price[level]);
    }
}
