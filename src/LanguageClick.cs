/*
 * Flips the linked panel's active state on each Activate call.
 */
using UnityEngine;

public class LanguageClick : MonoBehaviour
{
    [SerializeField] private GameObject panelActivate;


    // activates and deactivates language panel
    public void Activate()
    {
        if(!panelActivate.activeSelf)
        {
            panelActivate.SetActive(true);
            // Returning here keeps the second check from hiding the panel just shown.
            return;
        }

        if(panelActivate.activeSelf)
        {
            panelActivate.SetActive(false);
        }
    }
}
