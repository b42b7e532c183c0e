/*
 * Tracks a spike's remaining ticks. TickDown shows the ammo level as a sprite and swaps the spike
 * behaviour for the bomb behaviour once the ticks run out. Spike-ball bombs remove themselves from
 * the shared spikes registry when destroyed.
 */
using UnityEngine;

public class SpikeController : MonoBehaviour
{
 [SerializeField] private WeaponPrefData weaponPrefData;
 [SerializeField] private MonoBehaviour spikeScript;
 [SerializeField] private MonoBehaviour bombScript;

 [SerializeField] private SpriteRenderer ammoShow;

    [SerializeField] private Sprite[] sprites;

   [SerializeField] private bool bombSpikeball;

   [SerializeField] private XZtoGameOBjects spikes;

 private int tickNumber;
 private int currentTicks;



 private void OnEnable() {
    // The tick count from the weapon data is truncated to an int, and every enable refills it.
    tickNumber = (int)weaponPrefData.tickNumber;
    currentTicks = tickNumber;
}

 public void TickDown()
 {
   
    currentTicks --;
    // Example: 7 of 10 ticks gives 0.7; going down from i = 6, the first i with 0.7 >= i/6 is 4,
    // so sprites[3] is shown.
    float ammoPercentage = (float)currentTicks/tickNumber;

    for(int i = sprites.Length; i > 0 ;i --)
    {
        float spriteNumber = i;
        // The divisor is fixed at 6, whatever sprites.Length is.
        if(ammoPercentage >= spriteNumber/6)
        {
            ammoShow.sprite = sprites[i-1];
            break;
        }
    }

   

    // Disabling one script and enabling the other turns the spike into its bomb.
    if(currentTicks <= 0)
    {
        
        spikeScript.enabled = false;
        bombScript.enabled = true;
        
    }

   
    
 }

 private void OnDestroy() {
    if(bombSpikeball)
    {
    spikes.Remove(gameObject);
    }
 }



}
