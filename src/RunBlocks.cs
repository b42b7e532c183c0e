/*
 * Drives a mining round. Awake applies the current world's volume and background, resets weapon
 * counts, clears the spike and drone maps and sizes the particles. Update ends the round when no
 * blocks remain, or when no equipped weapon has ammo, no weapon objects are active and fireNumber
 * is zero; ResetMining then shows the panel, darkens the lighting and pauses shooting. LateUpdate
 * removes blocks broken that frame and activates their neighbours. MineClicked runs Mine, which
 * rebuilds blocks and weapons behind a fade and clears the reset flag so the next round can end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

public class RunBlocks
    : MonoBehaviour
{
    [SerializeField] private Camera mainCam;
    [SerializeField] private MoveCam cam;
    [SerializeField] private GameObject panel;
    [SerializeField] private BoolHolder resetting;
    [SerializeField] private Bullets weaponsScript;
    [SerializeField] private MineReset resetScript;
    [SerializeField] private float resetTime;
    [SerializeField] private TextContract[] contracts;
    [SerializeField] private GameObject newSession;
    [SerializeField] private ListGameObj weaponsActive;
    [SerializeField] private EmptyEvent resetClicked;
    [SerializeField] private WeaponsEquipped weapons;
    [SerializeField] private int particleMultiplier;
    [SerializeField] private float startSize;
    [SerializeField] private SceneTransition transitioner;
    [SerializeField] private VolumeProfile normalLight;
    [SerializeField] private VolumeProfile darkLight;
    [SerializeField] private float delayTime;
    [SerializeField] private XZtoGameOBjects spikes;
    [SerializeField] private XZtoGameOBjects dronePos;
    [SerializeField] private PerformanceList blocksBroken;
    [SerializeField] private PosToBlock posToBlocks;
    [SerializeField] private HashIntVector3D blockPos;
    [SerializeField] private CurrentWorld currentWorld;
    [SerializeField] private ParticleSystem ps;

    [SerializeField] private NewOreManagement oreManager;


    [SerializeField] private CurrentWeapon currentWeapon;

    private bool upgradesClicked;
    private bool mineClicked;

    public Volume postVolume;

    public Volume volume;

    /// <summary>
    /// Set once a round has ended so Update does not call ResetMining every frame; Mine clears it.
    /// </summary>
    private bool reset;

    void Awake()
    {
        postVolume.profile = currentWorld.ReturnWorld().volume;
        mainCam.backgroundColor = currentWorld.ReturnWorld().color;
        currentWeapon.KeepChangingWeapons();
        resetting.Value = false;
        volume.profile = normalLight;
        weaponsActive.Value.Clear();
        ResetWeaponNumber();
        spikes.ClearAll();
        dronePos.ClearAll();
        cam.AdjustCam();
        Particles();
        blocksBroken.ClearPositions();
        BlockManager.Instance.DisableGrid();
    }

    private IEnumerator startTransition()
    {
        yield return new WaitForSeconds(delayTime);
    }

    void Update()
    {
        if (reset)
        {
            return;
        }
        // An empty block set ends the round immediately, even if ammo or active weapons remain.
        if (blockPos.Value.Count <= 0)
        {
            ResetMining();
            reset = true;
            return;
        }
        // The remaining checks keep the round going while any weapon has ammo, any weapon object
        // is listed as active, or fireNumber is above zero.
        if (StillHaveAmmo())
        {
            return;
        }
        if (weaponsActive.Value.Count > 0)
        {
            return;
        }
        if (FireSound.instance.fireNumber > 0)
        {
            return;
        }
        ResetMining();
        reset = true;
    }

    void LateUpdate()
    {
        ActivateBlocks();
    }

    private void ActivateBlocks()
    {
        if (blocksBroken.positions.Count <= 0)
        {
            return;
        }
        // Activates each of the 26 surrounding cells of a broken block that still hold a block in
        // blockPos.
        foreach (Vector3Int positionCenter in blocksBroken.positions)
        {
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j< 2; j++)
                    {
                        for(int k = -1; k<2; k++)
                        {
                            Vector3Int offset = new Vector3Int(i, j, k);
                            Vector3Int position = positionCenter + offset;
                            if(offset == Vector3Int.zero)
                            {
                                continue;
                            }
                            if (blockPos.Value.Contains(position))
                                posToBlocks.Value[position].SetActive(true);
                        }
                    }
            }
        }

        // Runs after the neighbour pass, so a broken block that neighbours another broken one is
        // still in posToBlocks when it is looked up there. Each broken block's BlockHealth object
        // is deactivated and its position is removed from both maps.
        foreach (Vector3Int center in blocksBroken.positions)
        {
            BlockHealth blockHealth = posToBlocks.Value[center].GetComponentInChildren<BlockHealth>();
            blockHealth.gameObject.SetActive(false);
            blockPos.Value.Remove(center);
            posToBlocks.Value.Remove(center);
        }
        // Emptying both lists stops the same positions from being processed again on the next
        // frame.
        BlockManager.Instance.positionsRemoved.Clear();
        blocksBroken.ClearPositions();
    }

    private void ResetMining()
    {
        resetClicked.Value?.Invoke();
        currentWeapon.StopChangingWeapons();
        newSession.SetActive(false);
        DeActivateWeapons();
        panel.SetActive(true);
        volume.profile = darkLight;
        weaponsScript.PauseShooting();
        // Called directly so blocks broken this frame are handled before resetScript.ResetMine
        // runs.
        ActivateBlocks();
        resetScript.ResetMine();
    }

    public void MineClicked()
    {
        // Ignores repeated clicks while Mine runs; Mine clears the flag near its end.
        if (mineClicked)
        {
            return;
        }
        mineClicked = true;
        StartCoroutine(Mine());
    }

    IEnumerator Mine()
    {
        yield return StartCoroutine(TransitionManagement.instance.InFade());
        oreManager.ResetOreChanges();
        volume.profile = normalLight;
        resetting.Value = true;
        resetScript.Resetted();
        DestroyWeapons();
        // Waits for block spawning to finish before the blocks are activated and the camera and
        // particles are adjusted.
        yield return SpawnBlocks.instance.BlockStart();
        BlockManager.Instance.ActivateBlocks();
        SpawnBlocks.instance.ActivateBlocks();
        cam.AdjustCam();
        Particles();
        ResetWeaponNumber();
        panel.SetActive(false);
        weaponsActive.Value.Clear();
        spikes.ClearAll();
        dronePos.ClearAll();
        // Shooting, the new-session object and the round-end check in Update all stay off for
        // delayTime after the rebuild.
        yield return new WaitForSeconds(delayTime);
        weaponsScript.UnPauseShooting();
        resetting.Value = false;
        newSession.SetActive(true);
        reset = false;
        mineClicked = false;
        currentWeapon.KeepChangingWeapons();
        currentWeapon.WeaponClicked(1);
        yield return StartCoroutine(TransitionManagement.instance.OutFade());
    }

    public void UpgradesClicked()
    {
        if (upgradesClicked)
        {
            return;
        }
        upgradesClicked = true;
        StartCoroutine(TransitionManagement.instance.TransitionToUpgrade());
    }

    bool StillHaveAmmo()
    {
        // Returns true if any equipped weapon has actualNumber above zero, and false for an empty
        // list.
        foreach(NewWeapon weapon in weapons.weaponsEquipped)
        {
            if(weapon.actualNumber > 0)
            {
                return true;
            }
        }
        return false;
    }
    private void ResetWeaponNumber()
    {
        foreach (NewWeapon weapon in weapons.weaponsEquipped)
        {
            // Both counters restart at the weapon's full number for the new round.
            weapon.currentNumber = weapon.number;
            weapon.actualNumber = weapon.number;
        }
    }

    private void DeActivateWeapons()
    {
        foreach (GameObject gameObj in weaponsActive.Value)
        {
            // Skips list entries that Unity reports as null, such as destroyed objects.
            if (gameObj == null)
            {
                continue;
            }
            gameObj.SetActive(false);
        }
    }

    private void DestroyWeapons()
    {
        foreach (GameObject gameObj in weaponsActive.Value)
        {
            if (gameObj == null)
            {
                continue;
            }
            Destroy(gameObj);
        }
    }

    public void Particles()
    {
        ParticleSystem.MainModule main = ps.main;
        // Particle size, emitter area and emission rate follow the camera's orthographic size. For
        // example, size 10 with startSize 5 doubles the start size, and with aspect 1.5 the
        // emitter box is 30 by 20.
        main.startSizeMultiplier = mainCam.orthographicSize / startSize;
        main.startColor = currentWorld.ReturnWorld().particleColor;

        ParticleSystem.ShapeModule shape = ps.shape;
        shape.scale = new Vector3(mainCam.orthographicSize * mainCam.aspect * 2, mainCam.orthographicSize * 2, 0f);

        ParticleSystem.EmissionModule emission = ps.emission;
        emission.rateOverTime = mainCam.orthographicSize * particleMultiplier;
    }

    private void OnDestroy()
    {
        spikes.ClearAll();
    }
}
