/*
 * Turns a set of objects on or off on request, and when disabled it detaches EnableIt from the
 * linked ore's unlockEvent.
 */
using UnityEngine;

public class CraftingUnlock : MonoBehaviour
{
    [SerializeField] OreValueScript oreValueScript;

    [SerializeField] GameObject[] disableList;

    public void EnableIt()
    {
        foreach (var obj in disableList)
        {
            obj.SetActive(true);
        }
    }

    public void DisableIt()
    {
        foreach (var obj in disableList)
        {
            obj.SetActive(false);
        }
    }

    private void OnDisable()
    {
        oreValueScript.ore.unlockEvent -= EnableIt;
    }
}
