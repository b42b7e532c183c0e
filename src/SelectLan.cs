using UnityEngine;
using UnityEngine.UI;

public class SelectLan : MonoBehaviour
{
   // depending on the instance of this in the inspector, it will be sorted out for it

   [SerializeField] private CurrentLanguage language; // reference to the shared language holder
   [SerializeField] private CurrentLanguage.Languages lan; // this is what is changed in the inspector to declare which language this button changes to
   [SerializeField] private Image image; // image element
   [SerializeField] private Sprite def, selected; // the image elements different states. Selected language looks different to selected to allow user to see what language is in use





   private void Awake()
   {
    // Subscribed before the null-image return, so every button listens; ChangeColor handles a
    // missing image itself.
    language.LanguageChanged += ChangeColor; // subscribes to the event for the language changer
    if(image == null)
    {// if nothing assigned it just wont change the image as would be the case for a normal button can still use the same script 
        return;
    }
    // The starting sprite reflects the language at wake. Later changes arrive through
    // LanguageChanged.
    if(language.language == lan)
    {// depending on language it will set image to selected for the defult language starting game
        image.sprite = selected;
        return;
    }
    image.sprite = def; // in all other cases it cases it will set sprite using spare defult sprite
   }

   public void SelectLanguage()
   {
        // Changes go through the shared holder rather than this button.
        language.SelectLanguage(lan); // this is what changes the actual value of the language holder to set language for all of localisation
   }

   public void ChangeColor(CurrentLanguage.Languages lan) // sets image state of all elements other than the selected language back to defult
   {
        if(image == null)
        {
            return;
        }
        // The parameter shadows the field, so this.lan is this button's own language.
        if(this.lan == lan)
        {
            image.sprite = selected;
            return;
        }
        image.sprite = def;
   }
}
