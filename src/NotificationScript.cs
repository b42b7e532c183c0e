using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationScript : MonoBehaviour
{// used by world button and cash converter button for the red animated notification

   [SerializeField] private GameObject notificationObject; // the notification object on the button
   [SerializeField] private Animator notificationShake; // animator that governs wobble
   [SerializeField] private AnimationClip clip; // the animation clip under the node from the animator
   [SerializeField] private UnlockedClass unlocked; // the script that holds if the button has been purchased or not
   [SerializeField] private float notificationDelay; // delay between notification animations

   private Coroutine coroutine; // holds coroutine for stopping it

    private void OnEnable()
    {
        // unlockNotify decides visibility. Once it is cleared, later enables keep the notification
        // hidden.
        if(!unlocked.unlockNotify)
        {// if has been caught up with then it does not enable the notification
            notificationObject.SetActive(false);
            return;
        }
        // has hasnt been caught up then the notification is turned on and played
        notificationObject.SetActive(true);
        notificationShake.Play(clip.name, 0, 0f);
        // coroutine starts to repeat the animation because if left alone the notification will abruiptly end
        coroutine = StartCoroutine(Animations());
    }

    // disables the notification when move ot this world
    public void DisableNotify()
    {
        // Clearing the flag keeps the notification from returning on the next enable.
        unlocked.unlockNotify = false;
        notificationObject.SetActive(false);
        if(coroutine != null)
        {// stops coroutine
            StopCoroutine(coroutine);
        }
    }

    // coroutine that plays the repeated anims
    private IEnumerator Animations()
    {
        // Runs until stopped, replaying the clip every notificationDelay seconds.
        while(true)
        {
            yield return new WaitForSeconds(notificationDelay);
            notificationShake.Play(clip.name, 0, 0f);
        }
    }

    /// <summary>
    /// Hidden and stopped here so each enable starts one fresh loop.
    /// </summary>
    private void OnDisable()
    {
        notificationObject.SetActive(false);
        if(coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }
}
