using System.Collections.Generic;
using TMPro;
using UnityEngine;

[System.Serializable]
public class ToolTip
{
    public BoolHolder unlocked; //second bool in this class tells us if we want to shake the arrow
    public LocalString desc;
}
/// <summary>
/// currentTip is 1-based into unlockedTips; a value of 0 or above Count leaves the text unchanged.
/// </summary>
public class ToolTipUI : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI description;
    [SerializeField] TextMeshProUGUI numAndSlash;
    [SerializeField] ToolTip[] toolTips;
    [SerializeField] CurrentLanguage lang;


    [SerializeField] GameObject arrow;

    [SerializeField] GameObject main;
    [SerializeField] IntHolder currentTip;


    List<ToolTip> unlockedTips;
    void Awake()
    {
        unlockedTips = new List<ToolTip>(); //to track which tips we need

        main.SetActive(false); //constantly close this on start


        foreach(ToolTip t in toolTips) //checking which tips we've already got
        {
            if (t.unlocked.Value)
                unlockedTips.Add(t);
            if(t.unlocked.secondBool) //if we've got the newtip we need to show the arrow
            {
                EnableArrow();
            }
        }

        SetNewNum();
        lang.LanguageChanged += LangChanged;

    }
    /// <summary>
    /// Text is assigned in Start, after Awake has filled unlockedTips.
    /// </summary>
    private void Start()
    {
        LangChanged(lang.language);
    }
    /// <summary>
    /// The arrow only appears while the tab is closed; OpenTab hides it again.
    /// </summary>
    void EnableArrow()
    {
        if (main.activeSelf)
            return;
        arrow.SetActive(true);
    }
    public void OpenTab()
    {

        arrow.SetActive(false);
        main.SetActive(true);
        // Opening the tab marks every tip as seen.
        foreach(ToolTip t in toolTips)
        {
            if(t.unlocked.secondBool)
            {
                t.unlocked.secondBool = false;
            }
        }
    }
    public void CloseTab()
    {

            main.SetActive(false);
    }
    /// <summary>
    /// id must be a valid index into toolTips.
    /// </summary>
    public void ShowNewTip(int id)
    {
        //adding to the tool tip unlocked list
        if (toolTips[id].unlocked.Value) //don't need to add anything
            return;

        // Value marks the tip unlocked; secondBool flags it unseen until OpenTab clears it.
        toolTips[id].unlocked.Value = true;
        toolTips[id].unlocked.secondBool = true;

        // An already unlocked id returned above, so a tip is never listed twice; new tips are
        // appended in unlock order.
        unlockedTips.Add(toolTips[id]); //add to the unlocked list
        //show that tool tip
        currentTip.Value = unlockedTips.Count;
        // currentTip now points at the newly added last entry, so it is shown straight away.
        LangChanged(lang.language);
        SetNewNum();
        EnableArrow();
    }
    public void Left()
    {
        // Stops at 1 and at unlockedTips.Count, so navigation never wraps.
        if (currentTip.Value <= 1)
            return;
        currentTip.Value -= 1;
        LangChanged(lang.language);
        SetNewNum();
    }
    public void Right()
    {
        if (currentTip.Value >= unlockedTips.Count)
            return;
        currentTip.Value += 1;
        LangChanged(lang.language);
        SetNewNum();
    
    }
    void LangChanged(CurrentLanguage.Languages language)
    {
        // Skips when currentTip is outside 1..Count, for example 0 before any tip unlocks.
        if (currentTip.Value < 1 || currentTip.Value > unlockedTips.Count)
            return;
        Localization.AssignStringFont(lang, unlockedTips[currentTip.Value - 1].desc, description);
    }

    public void SetNewNum()
    {
        numAndSlash.text = currentTip.Value.ToString() + "/" + unlockedTips.Count.ToString();
    }

    private void OnDestroy()
    {
        lang.LanguageChanged -= LangChanged;
    }
}
