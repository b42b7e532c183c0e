/*
 * Switches off one Animator on request, stopping it from updating further.
 */
using UnityEngine;

public class DisableAnimator : MonoBehaviour
{
    [SerializeField] Animator animator;

    public void DisableIt()
    {
        animator.enabled = false;
    }
}
