using UnityEngine;
using TMPro;

public class DisplayCashInfo : MonoBehaviour
{
    // this srcipt will display the current converter info

   // get current language
   [SerializeField] private LocalString convert;
   [SerializeField] private LocalString gold;
   [SerializeField] private LocalString into;

   [SerializeField] private CurrentLanguage currentLanguage;
   [SerializeField] private TextMeshProUGUI text;

   /// <summary>
   /// Cleared on every enable so text from an earlier selection never shows when the panel reopens.
   /// </summary>
   private void OnEnable()
   {
    ResetDisplay();
   }

   public void Display(CashConverters converter)
   {
        // Cast to float so the rate keeps its fraction: goldAmount 5 and tradeValue 2 show 2.5,
        // not 2. The gold word follows the number with no space.
        string displayText = convert.GetText(currentLanguage.language) + " " + 1.ToString() + " " + converter.converterName.GetText(currentLanguage.language) + " " + into.GetText(currentLanguage.language) + " " + ((float)converter.goldAmount/converter.tradeValue) + gold.GetText(currentLanguage.language);
        // where convert is translated
        // where num ore goes to num gold
        // where gold is the translated amount of gold
        text.font = currentLanguage.GetFont(currentLanguage.language);
        text.text = displayText;
   }

   //if you de-select the ore it will set all displayed info to empty
   public void ResetDisplay()
   {
        text.text = "";
   }

}
