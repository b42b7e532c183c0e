/*
 * Runs a three-click quit confirmation on one text box. Each click moves from Quit to AreYouSure
 * to Confirm, and a click in Confirm tells SaveManager to quit. Enabling the object resets it to
 * the first stage. Language changes redraw the font and text for whichever stage currentState
 * holds.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class QuitButton : MonoBehaviour
{
    [SerializeField] LocalString quitText;
    [SerializeField] TextMeshProUGUI quitBox;
    [SerializeField] LocalString areYouSure;
    [SerializeField] LocalString confirm;
    [SerializeField] CurrentLanguage language;
    CurrentState currentState;
    private void Start()
    {
        language.LanguageChanged += ChangeLanguage;
    }
    private void OnEnable()
    {
        // OnEnable runs before Start, so the first text uses the language current at enable time.
        // Closing and reopening the object restarts the confirmation from the first stage.
        currentState = CurrentState.Quit;
        quitBox.text = quitText.GetText(language.language);
        quitBox.font = language.GetFont(language.language);
    }
    public void QuitClicked()
    {
        switch(currentState)
        {
            case CurrentState.Quit:
                currentState = CurrentState.AreYouSure;
                quitBox.text = areYouSure.GetText(language.language);
                break;
            case CurrentState.AreYouSure:
                currentState = CurrentState.Confirm;
                quitBox.text = confirm.GetText(language.language);
                break;
            case CurrentState.Confirm:
                SaveManager.instance.Quit();
                break;
        }
    }

    void ChangeLanguage(CurrentLanguage.Languages language)
    {
        // The font is set only here and in OnEnable; QuitClicked changes only the text.
        switch (currentState)
        {
            case CurrentState.Quit:
                quitBox.font = this.language.GetFont(language);
                quitBox.text = quitText.GetText(language);
                break;
            case CurrentState.AreYouSure:
                quitBox.font = this.language.GetFont(language);
                quitBox.text = areYouSure.GetText(language);
                break;
            case CurrentState.Confirm:
                quitBox.font = this.language.GetFont(language);
                quitBox.text = confirm.GetText(language);
                break;
        }
    }

    private void OnDestroy()
    {
        language.LanguageChanged -= ChangeLanguage;
    }

    enum CurrentState
    {
        Quit, AreYouSure, Confirm
    }
}
