/*
 * Moves a weapon projectile downward each frame in the style set by weaponPrefData.moveType. It
 * raycasts for the block below and calls BlockHealth.TakeDamage when close enough. Weapons that
 * are neither bullets nor drones are listed in the shared weaponsActive list from Awake. They
 * leave it once they fall below -cubeLength or are destroyed, and an onReset event destroys them.
 * Bullets come from bulletPool and are returned to it rather than destroyed. LazerArray separately
 * groups a laser type with its objects and scripts.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LazerArray
{
    public NewWeapon.LazerType type;
    public GameObject[] array;
    public LazerScript[] lazerScript;
}
public class BulletMove : MonoBehaviour
{
    [SerializeField]
    protected LayerMask damageLayer;
    [SerializeField]
    protected Rigidbody rb;
    [SerializeField]
    public WeaponPrefData weaponPrefData;
    [SerializeField]
    public IntHolder cubeLength;
    [SerializeField]
    private GameObject ifSpriteDeactivates;
    [SerializeField]
    private ListGameObj weaponsActive;
    [SerializeField]
    private float spriteThreshold;
    [SerializeField]
    protected BulletParticles Particles;
    [SerializeField]
    private bool isBullet;
    [SerializeField]
    private EmptyEvent onReset;
    [SerializeField]
    private bool isDrone;
    [SerializeField]
    private DroneMove droneScript;
    [SerializeField]
    private BulletPool bulletPool;
    [SerializeField]
    private RefundChance refundChance;
    [SerializeField]
    public NewWeapon weaponRefunded;


    /// <summary>
    /// Speed integrated by Continuos and OldExplodeMove; the trigger handlers reset it to 0 or to
    /// weaponPrefData.speed.
    /// </summary>
    float currentSpeed;
    protected GameObject objToDamage;
    bool submerged;
    protected int submergedDepth;
    /// <summary>
    /// Seconds spent stopped inside a block under continuousImpact, reset after each hit.
    /// </summary>
    protected float submergedTime;

    protected void Awake()
    {
        if (!isBullet && !isDrone)
            weaponsActive.Value.Add(gameObject);
    }

    // Start is called before the first frame update
    protected virtual void Start()
    {
        // Drones skip speed setup and the reset subscription, and OnDestroy likewise returns
        // before unsubscribing for them.
        if (isDrone)
            return;
        currentSpeed = weaponPrefData.speed;

        // Bullets shake the camera once. Other weapons subscribe to onReset, and OnDestroy removes
        // that subscription.
        if(isBullet)
            CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
        else
            onReset.Value += OnReset;



    }

    // Update is called once per frame
    protected void Update()
    {
        // A move type not listed here leaves the projectile untouched.
        switch (weaponPrefData.moveType)
        {
            case WeaponPrefData.MoveType.explodeImpact:
                ExplodeMove();
                break;
            case WeaponPrefData.MoveType.continuousImpact:
                Continuos();
                break;
            case WeaponPrefData.MoveType.bullet:
                MoveBullet();
                break;
            case WeaponPrefData.MoveType.sink:
                Sink();
                break;
            default:
                break;
        }
    }



    protected void MoveBullet()
    {

        // Uses the target found by last frame's raycast. Once the projectile is within one unit
        // above it, it snaps to the target's height and hits, so damage lands before the target is
        // re-queried.
        if(objToDamage != null && transform.position.y < objToDamage.transform.position.y + 1)
        {
            transform.position = new Vector3(transform.position.x, objToDamage.transform.position.y, transform.position.z);
            DealDamage();
        }

        // Looks up to 200 units straight down, only on damageLayer; a miss clears the target.
        bool hit = Physics.Raycast(transform.position, Vector3.down, out RaycastHit hitData, 200, damageLayer.value);
        objToDamage = hit ? hitData.collider.gameObject : null;

        rb.linearVelocity = Vector3.down * weaponPrefData.speed;

        // Below one cube length a weapon stops counting as active and gets a refund check. Pooled
        // bullets are only handled at twice that depth.
        if(transform.position.y <= -cubeLength.Value && !isBullet)
        {
            refundChance.CanRefund(weaponRefunded);
            weaponsActive.Value.Remove(gameObject);

        }

        if (transform.position.y <= -cubeLength.Value * 2)
        {
            if(isBullet)
            {
                refundChance.CanRefund(weaponRefunded);
                bulletPool.DestroyObj(gameObject);
            }
            else
                Destroy(gameObject);
        }
    }
    protected virtual void ExplodeMove()
    {
        if (objToDamage != null && transform.position.y < objToDamage.transform.position.y + 1)
        {
            transform.position = new Vector3(transform.position.x, objToDamage.transform.position.y, transform.position.z);
            DealDamage();
        }

        bool hit = Physics.Raycast(transform.position, Vector3.down, out RaycastHit hitData, 200, damageLayer.value);
        objToDamage = hit ? hitData.collider.gameObject : null;


        // Speed is capped at maxSpeed and grows by gravityScale per second while below it. A
        // gravityScale of 0 means a constant weaponPrefData.speed instead, e.g. gravity 5 at 60
        // fps adds about 0.083 per frame.
        if (rb.linearVelocity.magnitude >= weaponPrefData.maxSpeed)
            rb.linearVelocity = Vector3.down * weaponPrefData.maxSpeed;
        if (rb.linearVelocity.magnitude < weaponPrefData.maxSpeed && weaponPrefData.gravityScale != 0)
            rb.linearVelocity += Vector3.down * (Time.deltaTime * weaponPrefData.gravityScale);

        if (weaponPrefData.gravityScale == 0)
            rb.linearVelocity = Vector3.down * weaponPrefData.speed;

        if(transform.position.y < -cubeLength.Value)
        {
            weaponsActive.Value.Remove(gameObject);
        }

        // At three cube lengths deep, a successful refund roll returns the weapon with
        // actualNumber++ before destruction.
        if (transform.position.y <= -cubeLength.Value * 3)
        {
            if(refundChance.CanRefund(weaponRefunded))
                weaponRefunded.actualNumber++;

            Destroy(gameObject);

        }
    }

    protected void OldExplodeMove()
    {

        // Integrates currentSpeed itself instead of reading the rigidbody's velocity, and only
        // hits a target that is still active.
        if (currentSpeed < weaponPrefData.maxSpeed)
            currentSpeed += weaponPrefData.gravityScale * Time.deltaTime;

        rb.linearVelocity = Vector3.down * currentSpeed;


        if (transform.position.y <= -cubeLength.Value)
        {
            Destroy(gameObject);
        }

        if (objToDamage == null) return;

        if (objToDamage.activeSelf == false)
        {
            return;
        }
        DealDamage();
    }

    protected virtual void Sink()
    {
        // The submerged flag limits this to one hit, and DealDamage then destroys or pools the
        // projectile.
        if (objToDamage != null && transform.position.y < objToDamage.transform.position.y + 1 && submerged == false)
        {
            transform.position = new Vector3(transform.position.x, objToDamage.transform.position.y, transform.position.z);
            DealDamage();
            submerged = true;
        }

        bool hit = Physics.Raycast(transform.position, Vector3.down, out RaycastHit hitData, 200, damageLayer.value);
        objToDamage = hit ? hitData.collider.gameObject : null;

        rb.linearVelocity = Vector3.down * weaponPrefData.speed;
        if (transform.position.y <= -cubeLength.Value)
        {
            weaponsActive.Value.Remove(gameObject);
        }
        if (transform.position.y <= -cubeLength.Value * 2)
        {
            Destroy(gameObject);
        }
    }
    protected virtual void Continuos()
    {
        // Falls with growing speed until a trigger stops it. OnTriggerEnter zeroes currentSpeed,
        // so after the target disappears it speeds up again from rest.
        if (currentSpeed < weaponPrefData.maxSpeed && submerged == false)
            currentSpeed += weaponPrefData.gravityScale * Time.deltaTime;

        if (submerged == false)
            rb.linearVelocity = Vector3.down * currentSpeed;

        // objToDamage is the block set in OnTriggerEnter, and falling resumes once that block is
        // deactivated.
        if (submerged && objToDamage.activeSelf == false)
            submerged = false;

        if (submerged)
        {
            rb.linearVelocity = Vector3.zero;
            submergedTime += Time.deltaTime;
            // Stays still for hitRateSink seconds before a single hit, which ends the projectile
            // through DealDamage.
            if (submergedTime >= weaponPrefData.hitRateSink)
            {
                DealDamage();
                submergedTime = 0;
            }
        }

        if (transform.position.y <= -cubeLength.Value)
        {
            RemoveSpikes();
        }
        if (transform.position.y <= -cubeLength.Value * 2)
        {
            Destroy(gameObject);
        }

    }

    protected void OnTriggerEnter(Collider other)
    {
        // Ignores colliders whose layer bit is not in damageLayer, e.g. layer 8 checks bit 1 << 8
        // = 256.
        if (((1 << other.gameObject.layer) & damageLayer) == 0) return;
        if (weaponPrefData.moveType == WeaponPrefData.MoveType.continuousImpact)
        {
            currentSpeed = 0;
            submerged = true;
            objToDamage = other.gameObject;
        }
    }
    protected void OnTriggerExit(Collider other)
    {
        if (((1 << other.gameObject.layer) & damageLayer) == 0) return;
        // Leaving a block under explodeImpact restores the base speed and clears submerged.
        if (weaponPrefData.moveType == WeaponPrefData.MoveType.explodeImpact)
        {
            currentSpeed = weaponPrefData.speed;
            submerged = false;
        }
    }
    protected virtual void RemoveSpikes()
    {
        if (weaponsActive.Value.Contains(gameObject))
        {
            weaponsActive.Value.Remove(gameObject);
        }
    }

    /// <summary>
    /// The target must carry a BlockHealth component. Non-bullets are destroyed on any hit, while
    /// bullets first undo a refundable count and then go back to the pool.
    /// </summary>
    protected virtual void DealDamage()
    {
        if(objToDamage == null) return;

        Particles.SpawnParticles(objToDamage);
        objToDamage.GetComponent<BlockHealth>().TakeDamage(weaponPrefData.damage);

        if (!isBullet)
            Destroy(gameObject);
        else
        {
            if (weaponRefunded.canRefund)
                weaponRefunded.actualNumber--;

            bulletPool.DestroyObj(gameObject);
        }
    }

    private void OnReset()
    {
        if (gameObject != null)
            Destroy(gameObject);
    }

    /// <summary>
    /// Keeps weaponsActive in sync even when destruction happens outside the fall checks, and
    /// decrements actualNumber for refundable weapons.
    /// </summary>
    protected void OnDestroy()
    {
        if (weaponsActive.Value.Contains(gameObject))
            weaponsActive.Value.Remove(gameObject);


        if(weaponRefunded.canRefund)
            weaponRefunded.actualNumber--;

        if (isDrone)
            return;

        onReset.Value -= OnReset;
    }

}
