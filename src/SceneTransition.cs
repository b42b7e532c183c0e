/*
 * Switches scenes with an additive load. TransToMine plays an optional sound, starts the shared
 * transition and waits until SpawnBlocks stops loading. It then loads newScene additively, makes
 * it the active scene and unloads oldScene. Awake records the panel's anchored position and a
 * point offset units below it, and enables the event system and audio listener.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour
{
    [SerializeField] private float offset;
    [SerializeField] private float duration;
    [SerializeField] private String newScene;
    [SerializeField] private String oldScene;
    [SerializeField] private AudioClip clip;
    [SerializeField] private RectTransform panel;

    [SerializeField] private bool upRoutine;
    [SerializeField] private bool loadScene;
    [SerializeField] private ColourTransition colourTransition;
    [SerializeField] private float delay;
    [SerializeField] private GameObject eventSystem;
    [SerializeField] private AudioListener camObj;

    private Vector3 startPos;
    private Vector3 endPos;

    private void Awake()
    {
        panel.gameObject.SetActive(true);
        startPos = panel.anchoredPosition;
        endPos = startPos + Vector3.down * offset;
        eventSystem.SetActive(true);
        camObj.enabled = true;
    }

    public IEnumerator TransToMine()
    {
        if (clip != null)
        {
            SoundManager.instance.PlaySound(clip);
        }
        TransitionManagement.instance.InTrans();
        while (SpawnBlocks.instance.loading)
        {
            yield return null;
        }
        // Loading starts only after the loading flag clears, and the loop yields each frame until
        // the load is done.
        AsyncOperation loadOp = SceneManager.LoadSceneAsync(newScene, LoadSceneMode.Additive);
        while (!loadOp.isDone)
        {
            yield return null;
        }
        // The new scene becomes active before the old one is unloaded, so an active scene stays
        // loaded throughout.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(newScene));
        SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName(oldScene));
    }
}
