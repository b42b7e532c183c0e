/*
 * Handles the button that leads to the mine: with no weapon equipped it shows a warning text for
 * showTime seconds, and otherwise it starts the mine transition once.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class ClickTrans : MonoBehaviour
{
        [SerializeField] private WeaponsEquipped weaponsEquipped;
        [SerializeField] private TextMeshProUGUI mustEquipWeaponText;
        [SerializeField] private float showTime;
        private Coroutine showTextRoutine;
        private bool clicked;

        public void Call(){
                if(weaponsEquipped.weaponsEquipped.Count <= 0) {
                        // The previous warning routine is stopped first, so its pending hide
                        // cannot cut the new display short.
                        StopRoutine();
                        showTextRoutine = StartCoroutine(ShowText());
                        return;
                }
                if(clicked)
                        return;
                // The flag is never cleared in this class, so later clicks cannot start a second
                // transition.
                clicked = true;
                StartCoroutine(TransitionManagement.instance.TransitionToMine());
        }
        private void StopRoutine(){
                if(showTextRoutine != null) StopCoroutine(showTextRoutine);
        }
        private IEnumerator ShowText(){
                mustEquipWeaponText.gameObject.SetActive(true);
                yield return new WaitForSeconds(showTime);
                mustEquipWeaponText.gameObject.SetActive(false);
        }
        private void OnDestroy() {
                StopRoutine();       
        }
}
