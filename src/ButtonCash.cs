/*
 * A cash-machine button for one ore converter: it tints its background by whether the converter
 * can trade, shows a pressed sprite and shifts the ore icon while held, and on click asks
 * CashMachine to trade the ore for gold. Colour updates come from the ore's ValueChange event and
 * are skipped while CashMachine is locked. After a click, a coroutine waits for the lock to clear,
 * then refreshes the colour and releases the button. Hovering forwards the converter to
 * CashMachine and to the cash info panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;

public class ButtonCash : MonoBehaviour
{

        [SerializeField] private Image backImage,oreImage,buttonImage;
        [SerializeField] private Sprite pressed,def;
        [SerializeField] private float offset;
        [SerializeField] public CashConverters converter;
        [SerializeField] private AudioClip clickClip;
        [SerializeField] private Color neutral,yellow,red;
        [SerializeField] private FloatHolder gold;
        [SerializeField] private OreMultipliers multipliers;
        [SerializeField] private DisplayCashInfo cashInfo;
        private Coroutine lockedRoutine;
        /// <summary>
        /// Subscribed here and removed in OnDestroy, so the ore's event does not call into a
        /// destroyed button.
        /// </summary>
        private void Awake() {
                converter.ore.ValueChange += ChangeColor;
        }
        private void OnEnable() {
                oreImage.sprite  = converter.ore.OreSprite;
                ChangeColor();
        }
        /// <summary>
        /// The background is neutral when CanTrade is true and red otherwise; while the machine is
        /// locked the current tint is left for LockedRoutine to update.
        /// </summary>
        public void ChangeColor() {
                if(CashMachine.Instance.locked){
                        return;
                }
                if(converter.CanTrade()){
                        backImage.color = neutral;
                        return;
                }       
                backImage.color = red;
        }
        /// <summary>
        /// Polls once per frame, so the refresh and release happen on the first frame the machine
        /// is unlocked.
        /// </summary>
        private IEnumerator LockedRoutine() {
                while(CashMachine.Instance.locked){
                        yield return null;
                }
                ChangeColor();
                UnPress();
        }
        public void Press(){
                if(CashMachine.Instance.locked)
                        return;
                buttonImage.sprite = pressed;
                // Subtracting Vector3.down raises the icon by offset on y, and UnPress adds it
                // back, so the two calls must stay paired.
                oreImage.transform.position -= Vector3.down * offset;
        }
        public void UnPress(){
                buttonImage.sprite = def;
                oreImage.transform.position += Vector3.down * offset;
        }
        public void HoverExit(){
                CashMachine.Instance.ResetText();
                cashInfo.ResetDisplay();
        }
        public void Hover(){
                CashMachine.Instance.Hover(converter);
                cashInfo.Display(converter);
        }
        public void Clicked(){
                if(CashMachine.Instance.locked)
                        return;
                // The gold paid is the converter's base amount times the multiplier; for example,
                // 5 × 2 gives 10.
                CashMachine.Instance.Trade(converter, gold, converter.goldAmount * multipliers.goldAmount);
                lockedRoutine = StartCoroutine(LockedRoutine());
        }
        private void OnDestroy() {
                converter.ore.ValueChange -= ChangeColor;
                if(lockedRoutine != null)
                        StopCoroutine(lockedRoutine);
        }
}
