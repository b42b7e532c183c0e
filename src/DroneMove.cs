/*
 * Runs one drone through a per-frame state machine on a grid in the XZ plane. The drone registers
 * in weaponsActive on Awake, falls until floatingHeight, and then fires from its cell until
 * numberShotBeforeMove shots are spent or no block lies below. It then moves to a random free cell
 * that has a block under it. When its ammo runs out it shows deActiveSprite and turns on the
 * bulletMove component. When no free cell is left it rises and destroys itself. OnDestroy removes
 * it from weaponsActive, dronePos and the reset event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class DroneMove : MonoBehaviour
{
    [SerializeField] private DroneData droneData;
    [SerializeField] private XZtoGameOBjects dronePos;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private IntHolder cubeLength;
    [SerializeField] private ListGameObj weaponsActive;
    [SerializeField] private LayerMask blocks;
    [SerializeField] private EmptyEvent resetClicked;
    [SerializeField] private SpriteRenderer rend;
    [SerializeField] private Animator animator;
    [SerializeField] private AnimationClip botClip;
    [SerializeField] private MonoBehaviour bulletMove;
    [SerializeField] private GameObject shootPos;
    [SerializeField] private bool isGun;
    [SerializeField] private BulletPool droneBullets;
    [SerializeField] private bool isGunBot;
    /// <summary>
    /// Grid cells, where x maps to world X and y maps to world Z; when currentPos equals nextPos,
    /// no move is in progress.
    /// </summary>
    private Vector2Int currentPos;
    private Vector2Int nextPos;
    /// <summary>
    /// Distance left to nextPos, in grid units; it is set when a target is chosen and shrinks every
    /// frame while Moving.
    /// </summary>
    private float currentDistance;
    private float shootTimer;
    /// <summary>
    /// Shots fired since the last move; it goes back to 0 when it reaches numberShotBeforeMove.
    /// </summary>
    private float numberShot;
    private DroneState currentState;
    private int currentAmmo;

    enum DroneState
    {
        Descending,
        Stationary,
        Moving,
        Destroying,
        Leaving,
    }
    void Awake()
    {
        // Registering in Awake means the drone is counted in weaponsActive before any Start runs.
        weaponsActive.Value.Add(gameObject);
    }
    void Start()
    {
        // Velocity is set once here; Descending only watches the height while the rigidbody
        // carries the drone down.
        rb.linearVelocity = Vector3.down * droneData.descentSpeed;
        currentState = DroneState.Descending;
        currentAmmo = droneData.maxAmmo;
        // Needs the drone to be in dronePos already, or the lookup fails.
        currentPos = dronePos.ValueReverse[gameObject];
        nextPos = currentPos;
        // Subscribed here and removed again in OnDestroy.
        resetClicked.Value += DestroyObj;
        // Stays off until the Destroying state turns it on.
        bulletMove.enabled = false;

        if(animator != null && botClip != null)
        {
            animator.Play(botClip.name, 0, 0f);   // start immediately
        }
    }

    void Update()
    {
        switch (currentState)
        {
            case DroneState.Descending:
                Descending();
                break;
            case DroneState.Stationary:
                StationaryState();
                break;
            case DroneState.Moving:
                Moving();
                break;
            case DroneState.Destroying:
                Destroying();
                break;
            case DroneState.Leaving:
                Leaving();
                break;
        }

    }
    void StationaryState()
    {
        // Zeroing velocity every frame keeps the drone hovering, including the frame right after
        // Descending ends.
        rb.linearVelocity = Vector3.zero;

        // The ammo check comes before the move and timer checks, so an empty drone is disabled
        // even partway through a cycle.
        if(currentAmmo <= 0)
        {
            currentState = DroneState.Destroying;

            if(isGunBot)
            {
                if(!AchievementsScript.IsThisAchievementUnlocked("Drone Murderer"))
                {
                    AchievementsScript.UnlockAchievement("Drone Murderer");
                }
            }

            rend.sprite = droneData.deActiveSprite;
            if(animator != null)
            {
                animator.enabled = false;
            }
            return;
        }
        

        // For example, with numberShotBeforeMove 3 the drone moves after its third shot.
        if(numberShot >= droneData.numberShotBeforeMove)
        {
            numberShot = 0;
            currentState = DroneState.Moving;
            return;
        }

        // shootTimer starts at 0, so the first shot can fire on the first Stationary frame.
        shootTimer -= Time.deltaTime;

        if(shootTimer > 0)
        {
            return;
        }

        // Vector2.down becomes (0,-1,0); if no blocks-layer collider lies within 100 units below,
        // the drone moves instead of shooting.
        if(!Physics.Raycast(transform.position, Vector2.down, 100, blocks))
        {
            currentState = DroneState.Moving;
            return;
        }

        // Adds 0 to 0.05 s of jitter, so a fireRate of 0.5 gives a delay between 0.5 and 0.55 s.
        float shootRandomTime = UnityEngine.Random.Range(0, 0.05f);
        shootTimer = droneData.fireRate + shootRandomTime;
        Shoot();
        numberShot++;
        currentAmmo--;
    }

    void Moving()
    {
        // A new target is picked only after the last one has been reached.
        if(currentPos == nextPos)
        {
            bool canMove;
            nextPos = GetNewPosToMove(out canMove);

            // Straight-line grid distance; a move from (0,0) to (3,4) gives 5.
            currentDistance = (currentPos - nextPos).magnitude;

            if (canMove)
            {
                // Passes the old and new cells to dronePos before travel; GetNewPosToMove skips
                // any cell listed in dronePos.positions.
                dronePos.ResetPosition(currentPos, nextPos, gameObject);
            }

            // With no free cell the drone drops its registrations and flies off.
            if(!canMove)
            {
                dronePos.Remove(gameObject);
                if(weaponsActive.Value.Contains(gameObject))
                {
                    weaponsActive.Value.Remove(gameObject);
                }
                currentState = DroneState.Leaving;
                return;
            }
        }

        // Both ends are whole-cell positions, so the direction stays the same for the whole move.
        Vector2 direction = ((Vector2)(nextPos - currentPos)).normalized;
        rb.linearVelocity = new Vector3(direction.x, 0f, direction.y) * droneData.droneSpeed;

        bool finish = false;
        // For example, droneSpeed 2 and deltaTime 0.02 give 0.04 per frame, so a distance of 5
        // takes about 124 frames.
        float moveAmount = Time.deltaTime * droneData.droneSpeed;
        if (currentDistance > moveAmount)
        {
            currentDistance -= moveAmount;
        }

        // The drone snaps once the remaining distance is no more than one frame's step, so it
        // never overshoots.
        if(currentDistance <= moveAmount)
        {
            transform.position = new Vector3(nextPos.x, transform.position.y, nextPos.y);
            currentDistance = 0f;
            finish = true;
        }

        if(finish)
        {
            transform.position = new Vector3(nextPos.x, transform.position.y, nextPos.y);
            // Making currentPos equal nextPos ends the move and lets the next Moving call pick a
            // fresh target.
            currentPos = nextPos;
            currentState = DroneState.Stationary;
        }
        
    }

    void Descending()
    {
        // Clamping to floatingHeight removes any overshoot from the last frame of falling.
        if(transform.position.y <= droneData.floatingHeight)
        {
            transform.position = new Vector3(transform.position.x, droneData.floatingHeight, transform.position.z);
            currentState = DroneState.Stationary;
        }
    }

    void Leaving()
    {
        rb.linearVelocity = Vector3.up * droneData.descentSpeed;

        // For example, with cubeLength 10 and floatingHeight 3 the drone is destroyed once it is
        // above y = 13.
        if(transform.position.y > cubeLength.Value + droneData.floatingHeight)
        {
            Destroy(gameObject);
        }
    }

    void Shoot()
    {
        if (isGun)
        {
            // Shots start at the centre of the current grid cell at shootPos's height, not at
            // shootPos's X and Z.
            droneBullets.CreateObj(new Vector3(currentPos.x, shootPos.transform.position.y, currentPos.y));
            
        }

        if (!isGun)
        {
            Instantiate(droneData.prefab, new Vector3(currentPos.x, shootPos.transform.position.y, currentPos.y), transform.rotation); 
        }
    }

    void Destroying()
    {
        // Runs every frame in this state and hands all further behaviour to the bulletMove
        // component.
        bulletMove.enabled = true;
    }

    /// <summary>
    /// Scans every cell from 0 to cubeLength inclusive on both axes ((n+1)² cells, so 25 when
    /// cubeLength is 4). It keeps the cells that are not in dronePos.positions and have a
    /// blocks-layer hit on a ray cast down from y = 2, then picks one uniformly. When no cell
    /// qualifies it returns zero with canMove set to false.
    /// </summary>
    public Vector2Int GetNewPosToMove(out bool canMove)
    {
        List<Vector2Int> availablePos = new List<Vector2Int>();

        for(int i = 0; i <= cubeLength.Value; i++)
        {
            for(int k = 0; k <= cubeLength.Value; k++)
            {
                Vector2Int pos = new Vector2Int(i, k);

                if(!dronePos.positions.Contains(pos))
                {
                    if (Physics.Raycast(new Vector3(i, 2, k), Vector2.down, 100, blocks))
                    {
                        availablePos.Add(pos);
                    }
                        
                }
            }
        }

        if(availablePos.Count == 0)
        {
            canMove = false;
            return Vector2Int.zero;
        }

        int randomValue = UnityEngine.Random.Range(0, availablePos.Count);

        canMove = true;

        return availablePos[randomValue];
    }

    protected virtual void DealDamage()
    {

    }

    /// <summary>
    /// Handler for resetClicked.
    /// </summary>
    public void DestroyObj()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        // The Contains checks leave nothing to do when Moving has already removed the drone before
        // it left.
        if(weaponsActive.Value.Contains(gameObject))
        {
            weaponsActive.Value.Remove(gameObject);
        }

        if(dronePos.gameObjects.Contains(gameObject))
        {
            dronePos.Remove(gameObject);
        }

        resetClicked.Value-= DestroyObj;
    }




}
