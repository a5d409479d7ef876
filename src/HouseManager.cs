using UnityEngine;

/// <summary>
/// Holds the house items bought in the house shop; each bought item adds its level to the crib
/// level and shows its object in the home.
/// </summary>
public class HouseManager : MonoBehaviour
{
    [SerializeField]
    private bool[] itemBuyed;
    [SerializeField]
    private int[] itemLevel;
    [SerializeField]
    private GameObject[] itemObject;

    private void Awake()
    {
        for (int i = 0; i < itemBuyed.Length; i++)
        {
            itemBuyed[i] = PlayerPrefs.GetInt("ItemBuyed" + i, itemBuyed[i] ? 1 : 0) == 1;
            itemObject[i].SetActive(itemBuyed[i]);
        }
    }

    /// <summary>
    /// The price is taken by the shop button, as for CarManager.UpgradeCar.
    /// </summary>
    public void BuyItem(int index)
    {
        itemBuyed[index] = true;
        itemObject[index].SetActive(true);
    }

    /// <summary>
    /// Sum of the bought items' levels; all items together give DoucheManager.pinpedCribMaxLevel.
    /// </summary>
    public int CalculateHouseLevel()
    {
        int returnValue = 0;
        for (int i = 0; i < itemBuyed.Length; i++)
        {
            if (itemBuyed[i])
            {
                returnValue += itemLevel[i];
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Writes values only; GameManager.DayStart calls PlayerPrefs.Save after this.
    /// </summary>
    public void SaveItem()
    {
        for (int i = 0; i < itemBuyed.Length; i++)
        {
            PlayerPrefs.SetInt("ItemBuyed" + i, itemBuyed[i] ? 1 : 0);
        }
    }
}
