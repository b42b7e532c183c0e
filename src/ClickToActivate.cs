/*
 * Each call to Activate flips the assigned GameObject between active and inactive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToActivate : MonoBehaviour
{
    [SerializeField] GameObject objToActivate;
    public void Activate()
    {
        objToActivate.SetActive(!objToActivate.activeSelf);
    }
}
