using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiplesPanel : MonoBehaviour
{
    // allows the world map to show the mutplies pre and post arrive

   [SerializeField] private MultiplierDisplay[] multiplierDisplays; // stores the objects that are the icon and num seperately
   [SerializeField] private RectTransform panel; // the background that will get a scale animation depending on how many muiltipliers show
   [SerializeField] private float panelTrans, multipliersDelay; // spped of panel sizing and time between displaying ores respectively 
   /// <summary>
   /// Kept so a new hover or a deactivate can stop the running reveal first.
   /// </summary>
   private Coroutine coroutine; // for stopping coroutines if mouse stops hovering off world buttons



    private void Start()
    {
        // Hidden until the first hover.
        DeactivatePanels();
    }

    //displays multipliers upon hovering a world button
    public void WorldHoveredOver(NewWorld world)
    {
        // Stopping first keeps two reveals from writing the panel scale and displays at once.
        if(coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(ShowMultipliers(world)); // starts coroutine and saves
    }


    // mutiplier display
    public IEnumerator ShowMultipliers(NewWorld world) 
    {
        // disables the displays and displays starting and final scale for panel
        DisableDisplays();
        Vector2 startScale = new Vector2(panel.localScale.x, 0f);
        Vector2 finalScale = new Vector2(panel.localScale.x, 1f);

        //sets the panel to start settings and then displays it
        panel.localScale = startScale;
        panel.gameObject.SetActive(true);

        // animated the panel size
        float time = 0f;
        // Stops at 0.9 and then snaps to full. time grows panelTrans per second, so panelTrans 5
        // reaches 0.9 after 0.18s. A panelTrans of zero or below never ends the loop.
        while(panel.localScale.y < 0.9f)
        {
            time = time + (panelTrans * Time.deltaTime);
            panel.localScale = Vector2.Lerp(startScale, finalScale, time);
            yield return null;
        }
        panel.localScale = finalScale;

        // int index for display
        int index = 0;
        foreach(SingleOreMultiple sOreMultiple in world.oreMultiples)
        {// displays the multiple based on prestige of the world
            // Base times 3^prestige times the world multiplier: base 2, prestige 2, multiplier 1
            // gives 2*9*1 = 18. A world with more ore entries than displays runs past the array.
            multiplierDisplays[index].SetMultiplierDisplay(sOreMultiple.ore, sOreMultiple.multiplier * (int)(Mathf.Pow(3, world.currentPrestige)) * world.oreMultiplier);
            multiplierDisplays[index].gameObject.SetActive(true);
            // Reveals one ore per delay.
            yield return new WaitForSeconds(multipliersDelay);
            index = index + 1;
        }    
    }
    private void DisableDisplays()
    {
        foreach(MultiplierDisplay display in multiplierDisplays)
        {   
            display.gameObject.SetActive(false);
        }
    }




    public void DeactivatePanels()
    {
        if(coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        foreach(MultiplierDisplay display in multiplierDisplays)
        {
            display.gameObject.SetActive(false);
        }
        panel.gameObject.SetActive(false);
    }

    
}
