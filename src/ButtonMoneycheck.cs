/*
 * Greys out a shop button the player cannot use: each frame it compares the configured money and
 * energy costs with GameManager.money and DoucheManager.energyLevel and toggles interactability
 * and colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMoneycheck : MonoBehaviour
{
    private GameManager gameManager;
    private DoucheManager doucheManager; 
    [SerializeField]
    private int amount;
    [SerializeField]
    private int energyAmount;

    private Button button;
    private Image image;
    private Text text;

    private void Awake()
    {
        gameManager = GameObject.Find("Game").GetComponent<GameManager>();
        button = GetComponent<Button>();

        image = GetComponentInChildren<Image>();
        text = GetComponentInChildren<Text>();
    }

    void Start()
    {
        // Found in Start, which runs after every Awake in the scene.
        doucheManager = GameObject.Find("Douche").GetComponent<DoucheManager>();
    }

    void Update()
    {
        // Equal values count as affordable, so a cost of 0 never blocks.
        if (amount <= gameManager.money && energyAmount <= doucheManager.energyLevel)
        {
            button.interactable = true;
            image.color = Color.white;
            text.color = Color.white;
        }
        else
        {
            button.interactable = false;
            image.color = new Color(1, 1, 1, 0);
            text.color = Color.gray;
        }
    }
}
