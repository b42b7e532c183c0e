using UnityEngine;

// a script that plays an animation of choice which is useful for silly buttons like pop open clicker or the german unveil clicker buttons

public class PlayAnimation : MonoBehaviour
{
    [SerializeField] private AnimationClip clip;
    [SerializeField] private Animator animator;
    public void PlayAnim()
    {
        // Plays by clip name on layer 0 from the start, so the animator needs a state with that
        // name.
        animator.Play(clip.name, 0,0);
    }
}
