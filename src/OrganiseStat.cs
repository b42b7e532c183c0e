/*
 * Lays out a single-line stat as a name label followed by a value label. The AssignStat overloads
 * set both texts and size each rect to its text's preferred width. They then place the name's left
 * edge on leftPos and the value after it, separated by statOffset. StatOverSize tells a caller
 * whether the pair fits a width. FitTextToWidth breaks a long name at word boundaries, measuring
 * with the name label itself. Numbers go through NumberLetterConverter.ConvertNumber.
 */
using UnityEngine;
using TMPro;
using System.Linq;
using UnityEngine.UI;

[ExecuteAlways]
public class OrganiseStat : MonoBehaviour
{
    [SerializeField] private RectTransform leftPos;
    [SerializeField] private RectTransform stat;
    [SerializeField] private RectTransform statName;
    [SerializeField] private bool execute;
    [SerializeField] private TextMeshProUGUI statText;
    [SerializeField] private TextMeshProUGUI statNameText;
    [SerializeField] private CurrentLanguage currentLang;
    [SerializeField] private Animator animator;
    [SerializeField] private AnimationClip animationClip;
    [SerializeField] private float statOffset;

    private void Update()
    {
    }

    /// <summary>
    /// Positions assume centred pivots. With leftPos x 0, a 100-wide name, a 40-wide value and
    /// offset 10, the name centre lands at 50 and the value centre at 130, so the value spans 110
    /// to 150.
    /// </summary>
    private void SetPos()
    {
        statName.anchoredPosition = new Vector2(leftPos.anchoredPosition.x + statName.rect.width / 2, leftPos.anchoredPosition.y);
        stat.anchoredPosition = new Vector2(statName.anchoredPosition.x + stat.rect.width / 2 + statName.rect.width / 2 + statOffset, statName.anchoredPosition.y);
    }

    public void AssignStat(LocalString[] statName, float stat)
    {
        currentLang.AssignString(statName, statNameText);
        statNameText.text += ": ";
        statText.text = NumberLetterConverter.ConvertNumber(stat);

        // Meshes are regenerated first so preferredWidth reflects the new text; layout is rebuilt
        // before SetPos reads the widths and again after the move.
        statNameText.ForceMeshUpdate();
        statText.ForceMeshUpdate();


        this.statName.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, statNameText.preferredWidth);
        this.stat.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, statText.preferredWidth);
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.statName);
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.stat);
        SetPos();
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.statName);
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.stat);
    }
    public void AssignStat(string statName, float stat)
    {
        statNameText.text = statName;
        statNameText.text += ": ";
        statText.text = NumberLetterConverter.ConvertNumber(stat);

        statNameText.ForceMeshUpdate();
        statText.ForceMeshUpdate();


        this.statName.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, statNameText.preferredWidth);
        this.stat.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, statText.preferredWidth);
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.statName);
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.stat);
        SetPos();
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.statName);
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.stat);
    }

    /// <summary>
    /// Returns 0 if name, value and offset fit in size, 1 if only the name fits, and 2 if the name
    /// alone reaches size. With size 200, widths 120+70+10 give 0, 150+70+10 give 1, and a 200-wide
    /// name gives 2.
    /// </summary>
    public int StatOverSize(float size)
    {
        if (statName.rect.width + stat.rect.width + statOffset <= size) return 0;

        if (statName.rect.width < size) return 1;
        else return 2;
    }

    public void SetStat(float stat)
    {
        statText.text = NumberLetterConverter.ConvertNumber(stat);
        UpdateStatName();
    }

    public void DisableStat()
    {
        statText.text = "";
        statText.ForceMeshUpdate();
        LayoutRebuilder.ForceRebuildLayoutImmediate(stat);
    }

    public void SplitText(float size)
    {
        
    }

    /// <summary>
    /// Adds words one at a time and stops at the first candidate wider than maxWidth. The label
    /// keeps the longest fitting prefix and the rest is returned: "Max Ore Value" with only "Max
    /// Ore" fitting returns "Value". If everything fits, the result is empty. If the first word
    /// alone is too wide, the label is emptied and the whole string is returned.
    /// </summary>
    public string FitTextToWidth(string fullString, float maxWidth)
    {
        string[] words = fullString.Split(' ');
        string splitRtn = "";
        string candidate = "";
        int tracker = 0;

        for (int n = 0; n < words.Length; n++)
        {
            if (n == 0)
            {
                candidate += words[n];
            }
            if (n != 0)
            {
                candidate += " " + words[n];
            }

            statNameText.text = candidate;
            statNameText.ForceMeshUpdate();

            if (statNameText.preferredWidth > maxWidth)
                break;

            splitRtn = candidate;
            tracker++;
        }
        statNameText.text = splitRtn;
        UpdateStatName();

        if (tracker >= words.Length) return string.Empty;

        return string.Join(" ", words, tracker, words.Length  - tracker);
    }

    private void UpdateStatName()
    {
        statNameText.ForceMeshUpdate();

        statName.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, statNameText.preferredWidth);
        LayoutRebuilder.ForceRebuildLayoutImmediate(statName);
        statName.anchoredPosition = new Vector2(leftPos.anchoredPosition.x + statName.rect.width / 2, statName.anchoredPosition.y);
        LayoutRebuilder.ForceRebuildLayoutImmediate(statName);
    }

    public float ReturnLineTwoSize()
    {
        // Reads the second line's width from the label's last generated text info, so it only
        // means something after the name has wrapped onto two or more lines and its mesh was
        // updated.
        return statNameText.textInfo.lineInfo[1].width;
    }

    private void OnEnable()
    {
    }

    public void ResetStats()
    {
        statNameText.text = "";
        statText.text = "";
    }
}
