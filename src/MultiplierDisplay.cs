using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MultiplierDisplay : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI multiplierNumber;
    [SerializeField] private Image oreImage;

    public void SetMultiplierDisplay(FloatHolder ore, int number)
    {
        // Unlocked ores show "x" and the number, e.g. "x18". Locked ores show "???" and the
        // unknown sprite, so the ore is not revealed before it is found.
        if(ore.unlocked)
        {// if ore is unlocked, then it will display the ore image and the multiplier as a x and then number (eg x2)
            multiplierNumber.text = "x" + number.ToString();
            oreImage.sprite = ore.RawOreSprite; // changes to version of ore with swirly background
        }
        if(!ore.unlocked)
        {// if ore has not been found, it will display ??? with a question mark instead of the ore
            multiplierNumber.text = "???";
            oreImage.sprite =  ore.unkownSprite;
        }
        
    }
}
