/*
 * Runs scene changes behind a full-screen fade and two sliding panels, and persists across loads
 * together with its camera. Each Transition coroutine fades the screen in with a colour,
 * deactivates blocks or laser pools, then loads the next scene. For additive loads, the
 * sceneLoaded handler unloads the other gameplay scene, and the resulting sceneUnloaded event
 * starts the fade out. Single loads of the upgrade or main menu scene start the fade out from
 * sceneLoaded. SetInitialSize or SetOutterPos sizes the panels to half the canvas each, and
 * InTrans and OutTrans move them one panel height through MoveToPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransitionManagement : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; other code reaches the manager through it.
    /// </summary>
    public static TransitionManagement instance;

    [SerializeField] RectTransform transitionTop;
    [SerializeField] RectTransform transitionBottom;

    [SerializeField] RectTransform bottomPos;
    [SerializeField] RectTransform topPos;

    [SerializeField] RectTransform middlePos;

    [SerializeField] float transRate;

    [SerializeField] string upgradeScene;
    [SerializeField] string mineScene;
    [SerializeField] private string mainMenuScene;

    [SerializeField] Canvas canvas;

    [SerializeField] GameObject blocks;

    [SerializeField] AudioClip transitionSound;

    [SerializeField] MusicManager musicManager;

    [SerializeField] BulletPool bulletPool;

    [SerializeField] Image fader;

    [SerializeField] float fadeTime;


    [SerializeField] Color mainMenuCol;
    [SerializeField] Color upgradeCol;

    [SerializeField] CurrentWorld currentWorld;

    public Camera cam;

    private void Awake()
    {
        {
            if (instance == null)
            {
                instance = this;
            }
        }
        // Keeps the manager alive across single-mode loads so its coroutines and scene event
        // handlers survive them.
        DontDestroyOnLoad(gameObject);

        // These handlers run the second half of each transition; OnDestroy removes them.
        SceneManager.sceneLoaded += LoadedScene;
        SceneManager.sceneUnloaded += UnloadedScene;

        SetInitialSize();

        // The camera is kept as well; StartTransition disables it once the main menu has loaded.
        DontDestroyOnLoad(cam.gameObject);

        SetInitialSize();
    }

    /// <summary>
    /// Moves trans one step toward position.y at transRate units per second and returns true once
    /// it has arrived; up is true for rising y and false for falling y. Each step follows the
    /// normalized direction, which may include x, but on arrival only y is snapped. Example: target
    /// y 0, current y 10, rate 100, 0.02 s frame gives a step of 2, so y becomes 8 and it returns
    /// false. At y 1 the next step would pass 0.1, so y is set to 0 and it returns true.
    /// </summary>
    public bool MoveToPos(RectTransform trans, Vector2 position, float transRate, bool up)
    {
        if (up == false && trans.anchoredPosition.y >= position.y + 0.1)
        {
            Vector2 direc = (position - trans.anchoredPosition).normalized;

            if ((trans.anchoredPosition + (direc * transRate * Time.deltaTime)).y < position.y + 0.1)
            {
                trans.anchoredPosition = new Vector2(trans.anchoredPosition.x, position.y);
                return true;
            }

            trans.anchoredPosition += direc * transRate * Time.deltaTime;

            return false;
        }

        if (up == true && trans.anchoredPosition.y <= position.y - 0.1)
        {
            Vector2 direc = (position - trans.anchoredPosition).normalized;

            if ((trans.anchoredPosition + (direc * transRate * Time.deltaTime)).y > position.y - 0.1)
            {
                trans.anchoredPosition = new Vector2(trans.anchoredPosition.x, position.y);
                return true;
            }

            trans.anchoredPosition += direc * transRate * Time.deltaTime;

            return false;
        }

        // Already within 0.1 of the target, or past it in the direction of travel: snap y and
        // report done.
        trans.anchoredPosition = new Vector2(trans.anchoredPosition.x, position.y);
        return true;
    }

    /// <summary>
    /// Fades the overlay from transparent to opaque over fadeTime seconds; with fadeTime 0.5 and
    /// 0.02 s frames that is 25 frames. The colour's RGB is kept, so callers set the tint first.
    /// </summary>
    public IEnumerator InFade()
    {
        SoundManager.instance.PlaySound(transitionSound);

        fader.gameObject.SetActive(true);
        fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, 0);
        // One frame is drawn at alpha 0 before the ramp starts.
        yield return null;

        float alpha = 0;

        while (alpha < 1)
        {
            alpha += Time.deltaTime / fadeTime;

            if (alpha < 1)
            {
                fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, alpha);
            }

            yield return null; 
        }

        // The loop stops writing once alpha reaches 1, so full opacity is set here.
        fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, 1);
    }

    /// <summary>
    /// Reverse of InFade after a 0.2 s pause, ending with the overlay at alpha 0 and deactivated so
    /// it is no longer drawn.
    /// </summary>
    public IEnumerator OutFade()
    {
        yield return new WaitForSeconds(0.2f);

        SoundManager.instance.PlaySound(transitionSound);

        fader.gameObject.SetActive(true);
        fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, 1);
        yield return null;

        float alpha = 1;

        while (alpha > 0)
        {
            alpha -= Time.deltaTime / fadeTime;

            if (alpha > 0)
            {
                fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, alpha);
            }

            yield return null;
        }

        fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, 0);
        fader.gameObject.SetActive(false);
    }

    /// <summary>
    /// Refits only the panel widths to the canvas, leaving heights and positions unchanged.
    /// </summary>
    public void SetTrans()
    {
        transitionBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.pixelRect.width);
        transitionTop.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.pixelRect.width);
    }

    /// <summary>
    /// Makes each panel full canvas width and half its height h, placing the top panel at anchored
    /// y +h/2 and the bottom one at -h/2.
    /// </summary>
    private void SetInitialSize()
    {
        transitionTop.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.pixelRect.width);
        transitionTop.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.pixelRect.height / 2);

        transitionBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.pixelRect.width);
        transitionBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.pixelRect.height / 2);

        transitionBottom.anchoredPosition = new Vector2(0, -transitionBottom.rect.height / 2);
        transitionTop.anchoredPosition = new Vector2(0, transitionTop.rect.height / 2);
    }

    /// <summary>
    /// Same sizes as SetInitialSize, but one panel height further out at anchored y ±1.5h. InTrans
    /// run from here ends at the SetInitialSize positions.
    /// </summary>
    public void SetOutterPos()
    {
        transitionTop.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.pixelRect.width);
        transitionTop.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.pixelRect.height / 2);

        transitionBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.pixelRect.width);
        transitionBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.pixelRect.height / 2);

        transitionTop.anchoredPosition = new Vector2(0, transitionTop.rect.height * 1.5f);
        transitionBottom.anchoredPosition = new Vector2(0, -transitionBottom.rect.height * 1.5f);
    }

    public IEnumerator OutTrans()
    {
        yield return new WaitForSeconds(0.1f);

        SoundManager.instance.PlaySound(transitionSound);

        // Targets are one panel height beyond the current positions, taken once before the loop.
        Vector2 downPos = new Vector2(transitionBottom.anchoredPosition.x, transitionBottom.anchoredPosition.y - transitionBottom.rect.height);
        Vector2 upPos = new Vector2(transitionTop.anchoredPosition.x, transitionTop.anchoredPosition.y + transitionTop.rect.height);

        bool upDone = false;
        bool downDone = false;

        // Loops until both panels report arrival, moving each once per frame.
        while (!upDone || !downDone)
        {
            upDone = MoveToPos(transitionTop, upPos, transRate, true);
            downDone = MoveToPos(transitionBottom, downPos, transRate, false);

            yield return null;
        }
    }

    public IEnumerator InTrans()
    {
        SoundManager.instance.PlaySound(transitionSound);

        // Mirror of OutTrans: each panel moves one height toward the centre.
        Vector2 downPos = new Vector2(transitionBottom.anchoredPosition.x, transitionBottom.anchoredPosition.y + transitionBottom.rect.height);
        Vector2 upPos = new Vector2(transitionTop.anchoredPosition.x, transitionTop.anchoredPosition.y - transitionTop.rect.height);

        bool upDone = false;
        bool downDone = false;

        while (!upDone || !downDone)
        {
            upDone = MoveToPos(transitionTop, upPos, transRate, false);
            downDone = MoveToPos(transitionBottom, downPos, transRate, true);

            yield return null;
        }
    }

    /// <summary>
    /// Loads the main menu as the only scene and waits for it. It then disables laser pools and the
    /// persistent camera, fades out and restarts the music.
    /// </summary>
    public IEnumerator StartTransition()
    {
        AsyncOperation loading = SceneManager.LoadSceneAsync(mainMenuScene, LoadSceneMode.Single);

        while (!loading.isDone)
        {
            yield return null;
        }

        // SetActiveScene returns a bool, and yielding a plain value only waits one frame.
        yield return SceneManager.SetActiveScene(SceneManager.GetSceneByName(mainMenuScene));

        yield return new WaitForSeconds(0.2f);

        LazerManager.Instance.DisablePools();

        cam.enabled = false;

        StartCoroutine(OutFade());

        musicManager.StartMusic();
    }

    public IEnumerator TransitionToUpgrade()
    {
        // The fade uses the current world's transition colour.
        fader.color = currentWorld.ReturnWorld().transColor;

        // Sets the music's target volume to zero; LoadUpgrades is called once the scene has
        // loaded.
        musicManager.targetVol = 0;

        yield return InFade();

        yield return new WaitForSeconds(0.2f);

        BlockManager.Instance.DeActivateBlocks();

        LazerManager.Instance.DisablePools();

        // Additive load: LoadedScene then unloads the mine scene, and that unload event starts the
        // fade out.
        AsyncOperation loading = SceneManager.LoadSceneAsync(upgradeScene, LoadSceneMode.Additive);

        while (!loading.isDone)
        {
            yield return null;
        }

        musicManager.LoadUpgrades();

        yield return SceneManager.SetActiveScene(SceneManager.GetSceneByName(upgradeScene));
    }

    public IEnumerator FirstTransition()
    {
        fader.color = mainMenuCol;
        yield return InFade();

        BlockManager.Instance.DeActivateBlocks();
        LazerManager.Instance.DisablePools();

        // Single load replaces all loaded scenes, leaving only DontDestroyOnLoad objects;
        // LoadedScene starts the fade out when it completes.
        SceneManager.LoadSceneAsync(upgradeScene, LoadSceneMode.Single);
    }

    public IEnumerator TransitionToMine()
    {
        fader.color = currentWorld.ReturnWorld().transColor;
        musicManager.targetVol = 0;

        yield return InFade();
        yield return new WaitForSeconds(0.2f);

        // Waits until SpawnBlocks finishes loading before activating its blocks.
        while (SpawnBlocks.instance.loading)
        {
            yield return null;
        }

        SpawnBlocks.instance.ActivateBlocks();

        // LoadedScene reacts to this additive load by unloading the upgrade scene and activating
        // blocks; the unload event then starts the fade out.
        AsyncOperation loadOp = SceneManager.LoadSceneAsync(mineScene, LoadSceneMode.Additive);

        loadOp.allowSceneActivation = true;

        while (!loadOp.isDone)
        {
            yield return null;
        }

        yield return SceneManager.SetActiveScene(SceneManager.GetSceneByName(mineScene));
    }
    public IEnumerator TransitionMainMenu()
    {
        fader.color = upgradeCol;
        yield return InFade();

        BlockManager.Instance.DeActivateBlocks();
        LazerManager.Instance.DisablePools();

        // LoadedScene starts the fade out once the main menu finishes loading.
        SceneManager.LoadSceneAsync(mainMenuScene, LoadSceneMode.Single);
    }
    /// <summary>
    /// Fades to opaque using the fader's current colour, then resets the save; no fade out follows
    /// here.
    /// </summary>
    public IEnumerator ResetUpgrade()
    {
        yield return InFade();

        SaveManager.instance.ResetSave();
    }

    /// <summary>
    /// Second half of a transition. An additive load of one gameplay scene unloads the other and
    /// sets block activation to match. A single load of the upgrade or main menu scene fades out
    /// directly.
    /// </summary>
    void LoadedScene(Scene scene, LoadSceneMode sceneMode)
    {
        if (sceneMode == LoadSceneMode.Additive)
        {
            if (scene.name == mineScene)
            {
                SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName(upgradeScene));
                BlockManager.Instance.ActivateBlocks();
            }

            if (scene.name == upgradeScene)
            {
                SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName(mineScene));
                BlockManager.Instance.DeActivateBlocks();
            }
        }
        else if (sceneMode == LoadSceneMode.Single)
        {
            if (scene.name == upgradeScene)
            {
                StartCoroutine(OutFade());
            }

            if (scene.name == mainMenuScene)
            {
                StartCoroutine(OutFade());
            }
        }
    }

    /// <summary>
    /// Unloading either gameplay scene ends its transition with a fade out.
    /// </summary>
    void UnloadedScene(Scene scene)
    {
        if (scene.name == upgradeScene)
        {
            StartCoroutine(OutFade());
        }

        if (scene.name == mineScene)
        {
            StartCoroutine(OutFade());
        }
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= LoadedScene;
        SceneManager.sceneUnloaded -= UnloadedScene;
    }
}
