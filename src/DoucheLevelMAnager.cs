/*
 * On each enable, shows the douche level as "level/max" and picks the bar sprite indexed by it, so
 * levelSprite needs doucheMaxLevel + 1 entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoucheLevelMAnager : MonoBehaviour
{
    [SerializeField]
    private DoucheManager doucheManager;
    [SerializeField]
    private Image levelBar;
    [SerializeField]
    private Sprite[] levelSprite;
    [SerializeField]
    private Text levelText;

    private void OnEnable()
    {
        levelText.text = doucheManager.doucheLevel + "/" + DoucheManager.doucheMaxLevel;
        levelBar.sprite = levelSprite[doucheManager.doucheLevel];
    }
}
