/*
 * Routes each ore gain to a text contract slot. Awake subscribes ChooseContract to the gain event
 * and clears the slots. Each gain goes to the contract already holding that ore, or else claims
 * the first contract whose ore is null. ResetOreChanges clears the contract displays and zeroes
 * each ore's oreChange, and OnDestroy unsubscribes.
 */
using TMPro;
using UnityEngine;
public class NewOreManagement : MonoBehaviour
{
    [SerializeField] private TextContract[] contracts;
    [SerializeField] private OreGainEvent oreGainEvent;
    [SerializeField] private FloatHolder[] ores;
    void Awake()
    {
        oreGainEvent.Value += ChooseContract;
        ResetOreChanges();
    }

    private void ChooseContract(FloatHolder ore, bool crit)
    {
        if (AlreadyHasOre(ore, out TextContract con))
        {
            con.OnOreGain(ore, crit);
            return;
        }
        // AssignContract returns null when every contract already holds an ore, so there must be
        // at least as many contracts as distinct ores gained between resets.
        con = AssignContract(ore);
        con.OnOreGain(ore, crit);
    }
    
    private bool AlreadyHasOre(FloatHolder ore, out TextContract con)
    {
        foreach (TextContract contract in contracts)
        {
            if (contract.ore == ore)
            {
                con = contract;
                return true;
            }
        }
        con = null;
        return false;
    }

    private TextContract AssignContract(FloatHolder ore)
    {
        foreach (TextContract contract in contracts)
        {
            if (contract.ore == null)
            {
                contract.ore = ore;
                return contract;
            }
        }
        return null;
    }

    public void ResetOreChanges()
    {
        foreach (TextContract contract in contracts)
        {
            contract.ResetDisplay();
        }

        foreach (FloatHolder ore in ores)
        {
            ore.oreChange = 0;
        }
    }

    

    private void OnDestroy()
    {
        oreGainEvent.Value -= ChooseContract;
    }
}
