/*
 * While the pointer is held on this element, invokes assignCube repeatedly: first after an initial
 * delay, then at intervals that shrink geometrically with each block. Releasing or leaving the
 * element stops it, and a new press restarts the count.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PrestigeAutoClicks : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    int blocksAssigned = 0;
    [SerializeField] float initialMouseClickTimer;
    [SerializeField] float timeBetweenAutoClicks;
    [SerializeField] float percentageTimeDecrease; //percentage of time for a block to be decreased
    [SerializeField] UnityEvent assignCube;

    bool clicking = false;
    bool isFirstClick;

    float timer;
    // Update is called once per frame
    void Update()
    {
        if(!clicking)
        {
            return;
        }
        if (isFirstClick)
        {
            // The first frame of a press only arms the initial delay; nothing is assigned yet.
            timer = initialMouseClickTimer;
            isFirstClick = false;
            return;
        }

        timer -= Time.deltaTime;
        if (timer > 0)
            return;

        assignCube.Invoke();

        blocksAssigned++;
        // The decrease is a fraction, not a whole percent. With an interval of 0.5 and a decrease
        // of 0.1, the waits are 0.45, then 0.405, then 0.3645.
        timer = timeBetweenAutoClicks * Mathf.Pow(1f-percentageTimeDecrease, blocksAssigned);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        blocksAssigned = 0;
        clicking = true;
        isFirstClick = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        clicking = false;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        clicking = false;
    }

    public void Clicked()
    {
        isFirstClick = true;
    }
}
