/*
 * Holds serialized references for a shop button's image, texts, ore value and amount list, with no
 * behaviour of its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour
{
    [SerializeField] Image image;
    [SerializeField] TextMeshProUGUI gold;
    [SerializeField] FloatHolder goldOre;
    [SerializeField] int[] amounts;
    [SerializeField] TextMeshProUGUI amountSet;
}
