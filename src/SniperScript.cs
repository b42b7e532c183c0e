/*
 * Moves a sniper bullet straight down; on reaching a block it stops and sinks through the column
 * one grid cell per hitTimePerBlock, damaging each occupied cell. Initiate must be called to reset
 * its state before each use from the pool. A non-drill bullet returns to the pool after sinkDepth
 * blocks or after falling below twice the cube length, adjusting the weapon's counts or trying a
 * refund. A drill bullet is destroyed only at that depth.
 */
using Steamworks;
using UnityEngine;

public class SniperScript : MonoBehaviour
{
    [SerializeField] LayerMask blockLayer;
    [SerializeField] protected WeaponPrefData sniperData;
    [SerializeField] protected PosToBlock posToBlock;
    [SerializeField] protected HashIntVector3D blockPositions;

    [SerializeField] private GameObject bulletSprite;

    [SerializeField] private float distanceToHit;

    [SerializeField] private float hitTimePerBlock;

    [SerializeField] private BulletPool bulletPool;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private IntHolder cubeLength;

    [SerializeField] private BulletParticles bulletParticles;

    [SerializeField] private NewWeapon weapon;
    [SerializeField] private RefundChance refundChance;

    [SerializeField] private bool isDrill;

    [SerializeField] private ListGameObj activeWeapons;

    Vector3Int blockHitPos;

    protected int numBlocksHit;

    /// <summary>
    /// True while the bullet is inside the blocks and moving by grid steps instead of by velocity.
    /// </summary>
    bool submerged;
    private float timer;

    public void Initiate()
    {
        timer = hitTimePerBlock;
        rb.linearVelocity = Vector3.down * sniperData.speed;
        submerged = false;

        bulletSprite.SetActive(true);

        numBlocksHit = 0;
    }

    private void OnEnable()
    {
    }

    private void Update()
    {
        if(submerged)
        {
            rb.linearVelocity = Vector3.zero;
            timer -= Time.deltaTime;

            if(timer <= 0)
            {
                // When the cell below is empty, the bullet resurfaces there, shows its sprite and
                // goes back to falling on the next Update.
                Vector3Int newPos = blockHitPos + new Vector3Int(0,-1,0);
                if(blockPositions.Value.Contains(newPos))
                {
                    Damage(newPos);
                    blockHitPos = newPos;
                }
                if (!blockPositions.Value.Contains(newPos))
                {
                    submerged = false;
                    bulletSprite.SetActive(true);
                    transform.position = newPos;

                }


                timer = hitTimePerBlock;
            }
            return;
        }
        // Example: cubeLength 10 puts this limit at y -20.
        if(transform.position.y <= -cubeLength.Value*2)
        {
            if (!isDrill)
            {
                // A bullet that hit nothing gets a refund chance; one that hit something uses up a
                // weapon unit.
                if (numBlocksHit == 0)
                {
                    refundChance.CanRefund(weapon);
                }
                if (numBlocksHit > 0)
                {
                    weapon.actualNumber--;
                }
                bulletPool.DestroyObj(gameObject);
                return;
            }
            if(isDrill)
            {
                Destroy(gameObject);
            }
        }
        rb.linearVelocity = Vector3.down * sniperData.speed;

        if (!Physics.Raycast(transform.position, Vector3.down, out var hit, distanceToHit, blockLayer)) return;

        bulletSprite.SetActive(false);
        submerged = true;
        blockHitPos = hit.collider.GetComponentInChildren<BlockHealth>().perfectPos;
        rb.linearVelocity = Vector3.zero;

        // Particles spawn only when the block's top face is uncovered, and never for drills.
        if(!blockPositions.Value.Contains(blockHitPos + Vector3Int.up) && !isDrill)
        {
            bulletParticles.SpawnParticles(hit.collider.gameObject);
        }
       
        Damage(blockHitPos);
    }

    protected virtual void Damage(Vector3Int pos)
    {
        posToBlock.Value[pos].GetComponentInChildren<BlockHealth>().TakeDamage(sniperData.damage);
        numBlocksHit++;

        // Example: sinkDepth 3 means the impact block plus two more, one per hitTimePerBlock,
        // before a non-drill bullet returns to the pool.
        if (numBlocksHit >= sniperData.sinkDepth && !isDrill)
        {
            weapon.actualNumber--;
            bulletPool.DestroyObj(gameObject);
        }


    }

}
