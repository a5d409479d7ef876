/*
 * Holds the player character's stats, outfit and look, renders them on the body parts and persists
 * them in PlayerPrefs. Awake loads the saved values and applies them through the same Change and
 * Update methods the shops call. SaveDouche writes them back during GameManager.DayStart. Shops
 * change stats through workout, UpgradeTan, the Buy and Change methods and ChangeStamina, while
 * ClubManager reads CalculateDoucheStatLevel and sets doucheLevel. While canTalk is true, Update
 * plays random voice lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoucheManager : MonoBehaviour
{
    #region Stat Private
    private HouseManager houseManager;
    [SerializeField]
    private CarManager carManager;
    private Animator animator;
    #endregion
    #region Stat Int
    /// <summary>
    /// Multiplies mass gained in workout; BlackMarketManager sets it and GameManager.DayStart
    /// resets it to 1.
    /// </summary>
    public int steroidMultiplication = 1;
    public const int tanMaxLevel = 150;
    [SerializeField]
    private Image[] partToTan;
    [SerializeField]
    public bool[] shirtBuyed;
    /// <summary>
    /// Each container holds one child per shirt, in shirtBuyed order.
    /// </summary>
    [SerializeField]
    private GameObject[] shirtContainer;
    [SerializeField]
    public bool[] pantBuyed;
    [SerializeField]
    private GameObject pantContainer;
    [SerializeField]
    private GameObject hairContainer;
    [SerializeField]
    private GameObject beardContainer;

    [SerializeField]
    private GameObject chestContainer;
    [SerializeField]
    private GameObject rightUpperArmContainer;
    [SerializeField]
    private GameObject rightLowerArmContainer;
    [SerializeField]
    private GameObject leftUpperArmContainer;
    [SerializeField]
    private GameObject leftLowerArmContainer;

    [SerializeField]
    private Transform[] rightArmPos;
    [SerializeField]
    private Transform[] leftArmPos;

    /// <summary>
    /// A maximum counts as reached at or above these values; CalculateLookLevel and
    /// CalculateDoucheStatLevel use them as thresholds.
    /// </summary>
    public const int energyMaxLevel = 7;
    public const int massMaxLevel = 120;
    public const int lookMaxLevel = 6;
    public const int pinpedCribMaxLevel = 35;
    public const int carMaxLevel = 4;
    public const int maxChicksScore = 5;
    public const int doucheMaxLevel = 6;

    public bool canTalk = true;
    #endregion

    #region Anim Stuff
    [SerializeField]
    private GameObject[] legToHideInCar;
    #endregion

    #region Say Stuff
    [SerializeField]
    private AudioClip[] randomSay;
    private float sayTimer;
    private float nextSay;
    private float animTimer;
    private float nextAnimTime;
    private AudioSource audioSource;
    #endregion

    [SerializeField]
    private int numberAnim;
    /// <summary>
    /// Skin colour at full tan; ChangeTan blends from white toward it.
    /// </summary>
    private Color tanFinalColor = new Color(1f, 0.7411765f, 0.5686275f);

    public int tanLevel { get; private set; }
    public int currentShirtIndex { get; private set; }
    public int currentPantIndex { get; private set; }
    public int currentHairIndex { get; private set; }
    public int currentBeardIndex { get; private set; }
    public int energyLevel { get; private set; }
    public int massLevel { get; private set; }
    /// <summary>
    /// Computed on each read; the empty setters ignore assignments.
    /// </summary>
    public int lookLevel { get { return CalculateLookLevel(); } private set { } }
    public int pinpedCribLevel { get { return houseManager.CalculateHouseLevel(); } private set { } }
    public int carLevel { get { return carManager.carLevel; } private set { } }
    public int chicksScored { get; private set; }
    public int doucheLevel { get; private set; }

    private void Awake() 
    {
        houseManager = GameObject.Find("Game").GetComponent<HouseManager>();

        // Timers advance at 20 per real second in Update, so 60 to 300 means 3 to 15 seconds.
        nextAnimTime = Random.Range(60f, 300f);
        nextSay = Random.Range(60f, 300f);
        animator = GetComponent<Animator>();
        audioSource = GameObject.Find("Canvas").GetComponent<AudioSource>();

        // Energy is not saved; each load starts full.
        energyLevel = energyMaxLevel;
        tanLevel = PlayerPrefs.GetInt("TanLevel", tanLevel);
        for(int i = 0; i < shirtBuyed.Length; i++)
        {
            // Each flag is stored as 1 or 0 under ShirtBuyed plus its index; the inspector value
            // is the default for a new save.
            shirtBuyed[i] = PlayerPrefs.GetInt("ShirtBuyed" + i, shirtBuyed[i] ? 1 : 0) == 1;
        }
        currentShirtIndex = PlayerPrefs.GetInt("CurrentShirtIndex", currentShirtIndex);

        for (int i = 0; i < pantBuyed.Length; i++)
        {
            pantBuyed[i] = PlayerPrefs.GetInt("PantBuyed" + i, pantBuyed[i] ? 1 : 0) == 1;
        }
        currentPantIndex = PlayerPrefs.GetInt("CurrentPantIndex", currentPantIndex);
        currentHairIndex = PlayerPrefs.GetInt("CurrentHairIndex", currentHairIndex);
        currentBeardIndex = PlayerPrefs.GetInt("CurrentBeardIndex", currentBeardIndex);
        massLevel = PlayerPrefs.GetInt("MassLevel", 0);
        chicksScored = PlayerPrefs.GetInt("ChicksScored", 0);
        doucheLevel = PlayerPrefs.GetInt("DoucheLevel", 0);

        ChangeBeard(currentBeardIndex);
        ChangeHair(currentHairIndex);
        // Explicit indices with dir 0 apply the loaded outfit without the owned-item search.
        ChangePant(0 ,currentPantIndex);
        ChangeShirt(0, currentShirtIndex);
        ChangeTan();
        UpdateBodyMass();
    }

    private void Update()
    {
        if (canTalk)
        {
            // Both timers pause while canTalk is false; animTimer is only read by RandomAnim.
            animTimer += Time.deltaTime * 20;
            sayTimer += Time.deltaTime * 20;
            if(sayTimer >= nextSay)
            {
                sayTimer = 0;
                nextSay = Random.Range(60f, 300f);
                audioSource.PlayOneShot(randomSay[Random.Range(0, randomSay.Length)]);

                // Plays on animator layer 2.
                GetComponent<Animator>().Play("DoucheMouthSpeak", 2);
            }
        }
    }

    public void workout(int time)
    {
        energyLevel -= time;
        // E.g. time 3 with multiplier 2 adds 6 mass, then the clamp caps the total at 120.
        massLevel += (time * steroidMultiplication);
        massLevel = Mathf.Clamp(massLevel, 0, massMaxLevel);
        UpdateBodyMass();
    }

    #region Body Const
    private void UpdateBodyMass()
    {
        // Integer 120 / 3 = 40, so mass 0-39 picks model 0, 40-79 model 1, 80-119 model 2 and
        // exactly 120 model 3. Every container needs four children and each arm position array
        // four entries.
        int model = Mathf.FloorToInt(massLevel / (float)(massMaxLevel / 3));
        for (int i = 0; i < 4; i++)
        {
            chestContainer.transform.GetChild(i).gameObject.SetActive(i == model);
            rightUpperArmContainer.transform.GetChild(i).gameObject.SetActive(i == model);
            rightLowerArmContainer.transform.GetChild(i).gameObject.SetActive(i == model);

            leftUpperArmContainer.transform.GetChild(i).gameObject.SetActive(i == model);
            leftLowerArmContainer.transform.GetChild(i).gameObject.SetActive(i == model);
        }

        // Upper arms move to the anchor for that model, keeping their local pose.
        rightUpperArmContainer.transform.SetParent(rightArmPos[model], false);
        leftUpperArmContainer.transform.SetParent(leftArmPos[model], false);
    }
    #endregion
    #region Body Face Market
    /// <summary>
    /// Index 0 means no hair, and 1..childCount map to child index - 1. An index of -1 wraps to the
    /// last item and childCount + 1 wraps to none, e.g. with 3 children index 4 hides all.
    /// </summary>
    public void ChangeHair(int index)
    {
        currentHairIndex = index;
        if (currentHairIndex < 0)
        {
            currentHairIndex = hairContainer.transform.childCount;
        }
        if (currentHairIndex > hairContainer.transform.childCount)
        {
            currentHairIndex = 0;
        }

        for (int i = 0; i < hairContainer.transform.childCount; i++)
        {
            // A cause de l'index 0 (aucun chapeau)
            hairContainer.transform.GetChild(i).gameObject.SetActive(currentHairIndex != 0 ? i == currentHairIndex - 1 : false);
        }
    }

    /// <summary>
    /// Same wrap and none-at-0 rule as ChangeHair, applied to beardContainer.
    /// </summary>
    public void ChangeBeard(int index)
    {
        currentBeardIndex = index;
        if (currentBeardIndex < 0)
        {
            currentBeardIndex = beardContainer.transform.childCount;
        }
        if (currentBeardIndex > beardContainer.transform.childCount)
        {
            currentBeardIndex = 0;
        }

        for (int i = 0; i < beardContainer.transform.childCount; i++)
        {
            // A cause de l'index 0 (aucune barbe)
            beardContainer.transform.GetChild(i).gameObject.SetActive(currentBeardIndex != 0 ? i == currentBeardIndex - 1 : false);
        }
    }
    #endregion
    #region Clothing Market
    /// <summary>
    /// Marks the shirt owned and wears it at once.
    /// </summary>
    public void BuyShirt(int index)
    {
        shirtBuyed[index] = true;
        ChangeShirt(0, index);
    }
    public void BuyPant(int index)
    {
        pantBuyed[index] = true;
        ChangePant(0, index);
    }

    /// <summary>
    /// With index -1, steps by dir and skips shirts not owned, wrapping at both ends, e.g. owned
    /// [yes, no, yes, no] from 0 with dir -1 goes 3 then 2. At least one shirt must be owned for
    /// the search to stop. With an explicit index, it wraps once but does not check ownership.
    /// </summary>
    public void ChangeShirt(int dir, int index = -1)
    {
        if(index == -1)
        {
            do
            {
                currentShirtIndex += dir;
                if (currentShirtIndex < 0)
                {
                    currentShirtIndex = shirtBuyed.Length - 1;
                }
                if (currentShirtIndex >= shirtBuyed.Length)
                {
                    currentShirtIndex = 0;
                }
            }
            while (!shirtBuyed[currentShirtIndex]);
        }
        else
        {
            currentShirtIndex = index;
            if (currentShirtIndex < 0)
            {
                currentShirtIndex = shirtBuyed.Length - 1;
            }
            if (currentShirtIndex >= shirtBuyed.Length)
            {
                currentShirtIndex = 0;
            }
        }


        // Every container shows the same shirt index, so each needs at least shirtBuyed.Length
        // children.
        for (int i = 0; i < shirtContainer.Length; i++)
        {
            for (int j = 0; j < shirtBuyed.Length; j++)
            {
                shirtContainer[i].transform.GetChild(j).gameObject.SetActive(j == currentShirtIndex);
            }
        }
    }

    /// <summary>
    /// Same rules as ChangeShirt, for the single pant container.
    /// </summary>
    public void ChangePant(int dir, int index = -1)
    {
        if (index == -1)
        {
            do
            {
                currentPantIndex += dir;
                if (currentPantIndex < 0)
                {
                    currentPantIndex = pantBuyed.Length - 1;
                }
                if (currentPantIndex >= pantBuyed.Length)
                {
                    currentPantIndex = 0;
                }
            }
            while (!pantBuyed[currentPantIndex]);
        }
        else
        {
            currentPantIndex = index;
            if (currentPantIndex < 0)
            {
                currentPantIndex = pantBuyed.Length - 1;
            }
            if (currentPantIndex >= pantBuyed.Length)
            {
                currentPantIndex = 0;
            }
        }
        for (int i = 0; i < pantBuyed.Length; i++)
        {
            pantContainer.transform.GetChild(i).gameObject.SetActive(i == currentPantIndex);
        }
    }
    #endregion
    #region Other Market
    public void UpgradeTan(int time)
    {
        // Not clamped; Color.Lerp clamps its factor, so tan above 150 looks the same as 150, and
        // 75 gives the halfway colour.
        tanLevel += time;
        ChangeTan();
    }
    private void ChangeTan()
    {
        for (int i = 0; i < partToTan.Length; i++)
        {
            partToTan[i].color = Color.Lerp(Color.white, tanFinalColor, tanLevel / (float)tanMaxLevel);
        }
    }

    /// <summary>
    /// Writes the keys Awake reads, except energy; it does not flush, and GameManager.DayStart
    /// calls PlayerPrefs.Save after it.
    /// </summary>
    public void SaveDouche()
    {
        PlayerPrefs.SetInt("TanLevel", tanLevel);
        for(int i  = 0; i < shirtBuyed.Length; i++)
        {
            PlayerPrefs.SetInt("ShirtBuyed" + i, shirtBuyed[i] ? 1 : 0);
        }
        PlayerPrefs.SetInt("CurrentShirtIndex", currentShirtIndex);

        for (int i = 0; i < pantBuyed.Length; i++)
        {
            PlayerPrefs.SetInt("PantBuyed" + i, pantBuyed[i] ? 1 : 0);
        }
        PlayerPrefs.SetInt("CurrentPantIndex", currentPantIndex);
        PlayerPrefs.SetInt("CurrentHairIndex", currentHairIndex);
        PlayerPrefs.SetInt("CurrentBeardIndex", currentBeardIndex);
        PlayerPrefs.SetInt("MassLevel", massLevel);
        PlayerPrefs.SetInt("ChicksScored", chicksScored);
        PlayerPrefs.SetInt("DoucheLevel", doucheLevel);
    }
    #endregion

    /// <summary>
    /// CarManager hides the legs while the douche sits in the car and shows them on arrival.
    /// </summary>
    public void SetLegActive(bool active)
    {
        foreach(GameObject leg in legToHideInCar)
        {
            leg.SetActive(active);
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so states DoucheIdle1 to
    /// DoucheIdle{numberAnim} are picked.
    /// </summary>
    public void RandomAnim()
    {
        if(animTimer >= nextAnimTime)
        {
            animTimer = 0;
            nextAnimTime = Random.Range(60f, 300f);

            animator.Play("DoucheIdle" + Random.Range(1, numberAnim + 1), 0);
        }
    }

    #region Calcul&Interac points
    /// <summary>
    /// One point each for a beard, hair other than index 0 or 1, pants or shirt other than index 0,
    /// full mass and full tan; all six reach lookMaxLevel.
    /// </summary>
    private int CalculateLookLevel()
    {
        int returnValue = 0;
        if(currentBeardIndex != 0)
        {
            returnValue++;
        }
        if(currentHairIndex != 0 && currentHairIndex != 1)
        {
            returnValue++;
        }
        if (currentPantIndex != 0)
        {
            returnValue++;
        }
        if (currentShirtIndex != 0)
        {
            returnValue++;
        }
        if(massLevel >= massMaxLevel)
        {
            returnValue++;
        }
        if (tanLevel >= tanMaxLevel)
        {
            returnValue++;
        }

        return returnValue;
    }

    public void ChangeStamina(int amount)
    {
        energyLevel += amount;
        // Keeps energy within 0 to 7.
        energyLevel = Mathf.Clamp(energyLevel, 0, energyMaxLevel);
    }

    public void ChangeDoucheLevel(int level)
    {
        doucheLevel = level;
    }

    /// <summary>
    /// One point per maxed category among look, mass, house and car, plus a bonus when all four are
    /// maxed, so results are 0 to 3 or 5. ClubManager's last step needs 5 and is reachable only
    /// with everything maxed.
    /// </summary>
    public int CalculateDoucheStatLevel()
    {
        int returnValue = 0;
        if(lookLevel >= lookMaxLevel) { returnValue++; }
        if(massLevel >= massMaxLevel) { returnValue++; }
        if(pinpedCribLevel >= pinpedCribMaxLevel) { returnValue++; }
        if(carLevel >= carMaxLevel) { returnValue++; }
        if(returnValue >= 4) { returnValue++; } 
        return returnValue;
    }
    #endregion
}
