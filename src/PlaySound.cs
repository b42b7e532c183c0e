/*
 * Lets UI events play one inspector-assigned clip through the shared SoundManager.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    [SerializeField] private AudioClip clip;

    public void PlayClip()
    {
        SoundManager.instance.PlaySound(clip);
    }
}
