/*
 * Broadcasts the ores of a price to listeners. ShowEvent raises Show and UnShowEvent raises UnShow
 * once per price entry, passing that entry's ore; with no subscribers nothing is raised.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MaterialShow", menuName = "Scriptable Objects/MaterialShow")]
public class MaterialShow : ScriptableObject
{
    public System.Action<FloatHolder> Show;
    public System.Action<FloatHolder> UnShow;

    public void ShowEvent(Price price)
    {
        foreach (PriceEntry entree in price.entries)
        {
            Show?.Invoke(entree.ore);
        }
    }

    public void UnShowEvent(Price price)
    {
        foreach (PriceEntry entree in price.entries)
        {
            UnShow?.Invoke(entree.ore);
        }
    }
}
