/*
 * Every frame writes the equipped-weapon count over the maximum into a text box, for example
 * "3/5".
 */
using TMPro;
using UnityEngine;

public class ShowWeaponsSelected : MonoBehaviour
{
    [SerializeField] WeaponsEquipped weaponsEquipped;
    [SerializeField] TextMeshProUGUI numSelectedTextBox;
    // Update is called once per frame
    void Update()
    {
        numSelectedTextBox.text = weaponsEquipped.weaponsEquipped.Count.ToString() + "/" + weaponsEquipped.maxEquipped.ToString();
    }
}
