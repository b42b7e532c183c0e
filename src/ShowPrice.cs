using TMPro;
using UnityEngine;
using UnityEngine.UI;

// arranges shop prices iin a cute way
[ExecuteAlways]
public class ShowPrice : MonoBehaviour
{
   // there are tooo many references, however it is just so that each element of the prices can be captured so that they can be sorted like elements in an inspector
   // one for the image to the text
   [SerializeField] private RectTransform imageTrans, priceTrans;
   [SerializeField] private RectTransform panel; // the background for all of it
   [SerializeField] private Image image; // image component
   [SerializeField] private TextMeshProUGUI number; // the number element component of the text object is capturedd so that the color can be changed
   [SerializeField] private float offset; // offset between image and text
   [SerializeField] private bool execute; // for organisation so that it can be tested and sized in editor mode

    public void PriceShow(Price price) // displays price for the specific paricular ore
    {
        // Only the first entry is shown. A price with no entries throws.
        image.sprite = price.entries[0].ore.OreSprite;
        number.text = NumberLetterConverter.ConvertNumber(price.entries[0].price);
        number.color = price.entries[0].ore.color;
    }

    private void LateUpdate()
    {
        // ExecuteAlways runs LateUpdate in the editor and in play; execute gates the layout.
        if(!execute)
        {
            return;
        }
        // Width is image + price + offset: 30 + 50 + 10 = 90.
        panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,imageTrans.rect.width + priceTrans.rect.width + offset); // sets size of background plane to fit whole width of both price and image
        panel.anchoredPosition = new Vector3(offset,0,0); // sets offset, used in editor mode
        // The price moves to (panel - price)/2 - offset: (90 - 50)/2 - 10 = 10. The y is taken
        // after the panel was set to y 0 above.
        priceTrans.anchoredPosition = new Vector3((panel.rect.width - priceTrans.rect.width)/2 - offset, panel.anchoredPosition.y); // to be able to arrange it like the unity inspector and order it in a nice way

    }
}
