/*
 * Shows a badge on a button while any listed UnlockedClass has a pending unlock flag, and keeps
 * replaying an attention animation. Awake subscribes to each class's Notify event so later unlocks
 * turn the badge on. Start then sets the first state from the unlockNotify flags, and a click
 * hides the badge and clears every flag. While the badge is visible and the pointer is not over
 * the button, FixedUpdate counts down and replays the clip every timeBetweenAnim seconds.
 */
using UnityEngine;

public class ButtonNotification : MonoBehaviour
{
    [SerializeField] protected UnlockedClass[] classesThatNotify;
    [SerializeField] GameObject notification;

    [SerializeField] float timeBetweenAnim;

    /// <summary>
    /// Starts at zero, so the clip plays on the first eligible fixed step and then waits
    /// timeBetweenAnim between replays.
    /// </summary>
    float currentTimer;

    [SerializeField] AnimationClip clip;
    [SerializeField] Animator animator;
    bool mouseInButton;

    private void FixedUpdate()
    {
        if (!notification.activeSelf)
        {
            return;
        }

        if (mouseInButton)
        {
            return;
        }

        currentTimer -= Time.fixedDeltaTime;

        if (currentTimer > 0)
        {
            return;
        }

        // Restarting at normalized time 0 on layer 0 replays the clip from the beginning even if
        // it is still running.
        animator.Play(clip.name, 0, 0f);

        currentTimer = timeBetweenAnim;
    }

    private void Awake()
    {
        foreach (var unlockedClass in classesThatNotify)
        {
            unlockedClass.Notify += EnableNotification;
        }
    }

    void Start()
    {
        bool unlocked = false;

        foreach (var unlockedClass in classesThatNotify)
        {
            if (unlockedClass.unlockNotify)
            {
                unlocked = true;
                break;
            }
        }

        if (unlocked == true)
        {
            EnableNotification();
        }
        else
        {
            DisableNotification();
        }
    }

    protected void EnableNotification()
    {
        notification.SetActive(true);
    }
    
    void DisableNotification()
    {
        notification.SetActive(false);
        foreach (var unlockedClass in classesThatNotify)
        {
            if (unlockedClass.unlockNotify)
            {
                // Clearing the flags stops Start from showing the badge again the next time this
                // component starts.
                unlockedClass.unlockNotify = false;
            }
        }
    }

    public void Clicked()
    {
        DisableNotification();
    }

    void OnDestroy()
    {
        foreach (var unlockedClass in classesThatNotify)
        {
            unlockedClass.Notify -= EnableNotification;
        }
    }

    public void MouseEnter()
    {
        mouseInButton = true;
    }

    public void MouseExit()
    {
        mouseInButton = false;
    }
}
