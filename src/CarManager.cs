/*
 * Moves the douche between rooms by car and tracks the car's upgrade level. Drive hides the
 * previous destination's room object, stores the new target and starts the CarOut animation.
 * Animation events then seat the douche and show and switch to the target room. On CarIn they put
 * the douche back at DouchePos with its legs shown. The level is read from PlayerPrefs in Awake
 * and written only by SaveCar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarManager : MonoBehaviour
{
    public int carLevel { get; private set; }

    private GameManager gameManager;

    [SerializeField]
    private GameObject douche;
    [SerializeField]
    private Transform seatPos;

    private Image carBodyImage;
    [SerializeField]
    private Sprite[] carBodySprite;

    [SerializeField]
    private AudioClip carIn;
    [SerializeField]
    private AudioClip carOut;

    private AudioSource audioSource;

    /// <summary>
    /// Starts at 2, the room OpenHouseDoor opens, so the first Drive hides that room's object.
    /// </summary>
    private int roomToGo = 2;

    private void Awake()
    {
        gameManager = GameObject.Find("Game").GetComponent<GameManager>();
        carBodyImage = transform.Find("Upgradable").GetComponent<Image>();

        audioSource = GameObject.Find("Canvas").GetComponent<AudioSource>();

        carLevel = PlayerPrefs.GetInt("CarLevel", 0);
        UpdateCarBody();
    }

    public void Drive(int roomToGo)
    {
        // Reads the field before the parameter replaces it, so after Drive(12) the next Drive
        // hides room 12.
        gameManager.GetRoomManager(this.roomToGo).SetActiveRoomObject(false);
        this.roomToGo = roomToGo;
        GetComponent<Animator>().Play("CarOut");
    }

    private void UpdateCarBody()
    {
        carBodyImage.sprite = carBodySprite[carLevel];
    }

    /// <summary>
    /// No upper bound check; callers must stop at GetMaxLevel or UpdateCarBody indexes past the
    /// sprite array.
    /// </summary>
    public void UpgradeCar()
    {
        carLevel++;
        UpdateCarBody();
    }

    public void SaveCar()
    {
        PlayerPrefs.SetInt("CarLevel", carLevel);
    }

    public int GetMaxLevel()
    {
        // Last valid sprite index, e.g. 5 sprites give 4.
        return carBodySprite.Length - 1;
    }

    #region Animation Event

    public void CarAnimStart()
    {
        douche.transform.SetParent(seatPos, false);
        douche.transform.localScale = Vector3.one;
        douche.GetComponent<DoucheManager>().SetLegActive(false);
    }

    public void CarOutAnimFinish()
    {
        gameManager.GetRoomManager(roomToGo).SetActiveRoomObject(true);
        gameManager.ChangeRoom(roomToGo);
    }

    public void CarInAnimFinish()
    {
        gameManager.GetRoomManager(roomToGo).SetActiveRoomObject(true);
        douche.transform.SetParent(transform.parent.parent.Find("DouchePos"), false);
        douche.GetComponent<DoucheManager>().SetLegActive(true);
    }

    public void PlayCarInSound()
    {
        audioSource.PlayOneShot(carIn);
    }

    public void PlayCarOutSound()
    {
        audioSource.PlayOneShot(carOut);
    }
    #endregion

}
