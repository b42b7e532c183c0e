/*
 * Shows what a trade is worth and carries it out. A trade takes the ore, pays the gold, and then
 * refuses further trades for tradeTime seconds. Hover writes the converter's name in the current
 * language, then puts the formatted trade amount in front of it.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class CashMachine : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private CurrentLanguage currentLanguage;
    [SerializeField] private float tradeTime;

    public bool locked;

    public static CashMachine Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        // Disabling the object stops TradeRoutine before it can unlock, so the lock is cleared
        // here or the machine would refuse every trade afterwards.
        locked = false;
    }

    //shows the ore one trade puts in
    public void Hover(CashConverters converter)
    {
        Localization.AssignStringFont(currentLanguage, converter.converterName, text);
        text.text = NumberLetterConverter.ConvertNumber(converter.tradeValue) + " " + text.text;
    }

    public void ResetText()
    {
        text.text = "";
    }

    //takes the ore and pays the gold, then stays locked while the machine works
    public void Trade(CashConverters converter, FloatHolder gold, long goldAmount)
    {
        if (locked || !converter.CanTrade())
            return;
        StartCoroutine(TradeRoutine(converter, gold, goldAmount));
    }

    private IEnumerator TradeRoutine(CashConverters converter, FloatHolder gold, long goldAmount)
    {
        locked = true;
        converter.ore.ValueChanged(-converter.tradeValue);
        gold.ValueChanged(goldAmount);
        yield return new WaitForSeconds(tradeTime);
        locked = false;
    }
}
