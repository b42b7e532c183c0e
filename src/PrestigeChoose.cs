/*
 * Steps the prestige level up or down by one from button handlers, within 0 and maxLevel, and
 * shows currentLevel in a text box. At a bound each handler returns without change. Otherwise it
 * calls PrestigeChange and then reads currentLevel back for display.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// For the prestige 0 - 9 choice machine
/// </summary>
public class PrestigeChoose : MonoBehaviour
{
    [SerializeField] //text box
    private TextMeshProUGUI numberBox;
    [SerializeField] //prestige level 
    private PrestigeLevel prestigeLevel;

    private void Start()
    {
        numberBox.text = prestigeLevel.currentLevel.ToString();
    }

    public void AddClicked()
    {
        if (prestigeLevel.currentLevel >= prestigeLevel.maxLevel)
        {
            return;
        }
        prestigeLevel.PrestigeChange(prestigeLevel.currentLevel + 1);
        // Reading currentLevel back means the box shows whatever PrestigeChange actually stored.
        numberBox.text = prestigeLevel.currentLevel.ToString();
    }

    public void MinusClicked()
    {
        if (prestigeLevel.currentLevel <= 0)
        {
            return;
        }
        prestigeLevel.PrestigeChange(prestigeLevel.currentLevel - 1);
        numberBox.text = prestigeLevel.currentLevel.ToString();
    }
}
