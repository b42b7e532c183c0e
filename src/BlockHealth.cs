/*
 * Tracks a block's health from setup to destruction. StartBlock sets health, break textures,
 * sounds and ore, and clears destroyed, so the same component can be started again. TakeDamage
 * lowers health, swaps the texture by remaining quarter, and at zero invokes OnDestroy and then
 * RemoveObj. RemoveObj counts the break, checks two achievements, records the position in
 * blocksBroken, notifies setTarget and checkColour, bursts particles and lets BlockDrop pay out
 * the ore.
 */
using UnityEngine;
using UnityEngine.Events;

public class BlockHealth : MonoBehaviour
{
    float startHealth;
    Texture[] breakSprites;
    [SerializeField]
    Renderer r;
    [SerializeField]
    private PosToBlock posToBlock;
    [SerializeField]
    private HashIntVector3D blockPos;
    [SerializeField]
    BlockEffect blockEffect;
    [SerializeField]
    private BoxCollider coll;
    [SerializeField]
    private PerformanceList blocksBroken;
    [SerializeField]
    PrestigeLevel prestige;
    [SerializeField]
    private SupportBlockScript supportBlockScript;
    [SerializeField]
    private CurrentWorld currentWorld;
    [SerializeField]
    private FireScript fireScript;
    AudioClip hit;
    AudioClip explode;
    [SerializeField]
    private BlockDrop blockDrop;
    public Vector3Int perfectPos;
    [SerializeField]
    private IntHolder brokenBlocks;
    float currentHealth;
    [HideInInspector]
    public bool destroyed;
    public System.Action OnDestroy;
    public System.Action<Vector2Int> setTarget;
    public System.Action<Vector3Int> checkColour;

    public void StartBlock(float startHealth, Texture[] breakSprites, AudioClip hit, AudioClip explode, FloatHolder ore, Vector3Int perfectPos)
    {
        float oreHealth = 0;
        if (ore != null)
            oreHealth = ore.oreHealth;

        
        // Base plus ore health is tripled per prestige level: 10 + 5 at prestige 2 gives 15 * 9 =
        // 135.
        this.startHealth = (startHealth + oreHealth) * Mathf.Pow(3, currentWorld.ReturnWorld().currentPrestige);
        currentHealth = this.startHealth;
        this.breakSprites = breakSprites;
        // breakSprites needs at least four entries, because index 0 is the intact texture and
        // indices 1 to 3 are used as damage grows.
        r.material.SetTexture("_MainTex", breakSprites[0]);
        this.hit = hit;
        this.explode = explode;
        blockDrop.Create(ore);
        coll.enabled = true;
        this.perfectPos = perfectPos;
        destroyed = false;
        fireScript.isResetting = false;
    }

    #region TakeDamage
    public void TakeDamage(float damage)
    {
        // A Radiation support effect scales every hit by its effectMultiplier.
        if (supportBlockScript.currentEffect != null && supportBlockScript.currentEffect.supportBlockType == SupportBlockData.SupportBlockType.Radiation)
        {
            damage *= supportBlockScript.currentEffect.effectMultiplier;
        }
        currentHealth -= damage;

        float healthFraction = currentHealth / startHealth;

        // The hit sound plays only while the block survives; the killing blow plays explode in
        // RemoveObj instead.
        if (healthFraction <= 1 && healthFraction > 0)
            SoundManager.instance.PlaySound(hit);

        // A health fraction above 0.75 keeps the current texture. For example, 0.6 selects index
        // 1, 0.3 selects index 2, and 0.25 or less, including negative values, selects index 3.
        if (healthFraction <= 0.25f)
        {
            r.material.SetTexture("_MainTex", breakSprites[3]);
        }
        if (healthFraction > 0.25 && healthFraction <= 0.5f)
        {
            r.material.SetTexture("_MainTex", breakSprites[2]);
        }
        if (healthFraction > 0.5f && healthFraction <= 0.75f)
        {
            r.material.SetTexture("_MainTex", breakSprites[1]);
        }

        // The destroyed flag stops further hits on a dead block from firing OnDestroy again.
        if (currentHealth <= 0 && !destroyed)
        {
            OnDestroy?.Invoke();
            RemoveObj();
        }
    }

    void RemoveObj()
    {
        if (destroyed)
            return;


        // Breaking a block in the Dirt world that carries no ore unlocks "Eat Dirt".
        if (currentWorld.worldSelected == CurrentWorld.Worlds.Dirt && blockDrop.ReturnOre() == null && !AchievementsScript.IsThisAchievementUnlocked("Eat Dirt"))
            AchievementsScript.UnlockAchievement("Eat Dirt");

        brokenBlocks.Value++;
        // The counter has to go past one million before "Demolitionist" is unlocked.
        if(brokenBlocks.Value > 1000000 && !AchievementsScript.IsThisAchievementUnlocked("Demolitionist"))
            AchievementsScript.UnlockAchievement("Demolitionist");

        blocksBroken.AddPosition(perfectPos);
        destroyed = true;
        SoundManager.instance.PlaySound(explode);

        // Only blocks in the y = 0 layer report their x and z column to setTarget.
        if (perfectPos.y == 0)
            setTarget?.Invoke(new Vector2Int(perfectPos.x, perfectPos.z));

        checkColour?.Invoke(perfectPos);

        // Particles are skipped when the block's GameObject is inactive.
        if(gameObject.activeSelf)
            ParticleBurst.instance.StartParticles(perfectPos, blockDrop.ReturnOre());

        blockDrop.OnKilled();

    }
    #endregion

}
