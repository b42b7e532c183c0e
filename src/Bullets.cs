/*
 * Each frame the mouse ray finds the block under the cursor, and markers are laid out for the
 * equipped weapon's target offsets. The aimed cells are collected in targetPos, and when the shot
 * signal is up, bullets, placed objects or lasers go there. Input callbacks only set flags
 * (ismouseDown, justClicked, rightMouse), which HandleMouseInput turns into the shot signal inside
 * Update. Bomb weapons take a single-column path that aims at the highest stacked block. Markers
 * and lasers are instantiated up front and hidden by parking them at y -1000. targetPos is filled
 * in Update and emptied in LateUpdate, so it only ever holds the current frame's aim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;


public class Bullets : MonoBehaviour
{
    #region Variables
    [SerializeField] GameObject bullet;
    [SerializeField] float camOffset;
    [SerializeField] Camera cam;
    [SerializeField] float time;
    [SerializeField] LayerMask damageLayer;
    [SerializeField] LayerMask blockLayer;
    [Range(0, 1)]
    [SerializeField] float bulletSeparation;
    [SerializeField] PlayerInput playerControls;
    [SerializeField] GameObject target;
    [SerializeField] GameObject greenTarget;
    [SerializeField] GameObject blockTarget;
    [SerializeField] GameObject greenBlockTarget;
    /// <summary>
    /// Grid cells that accept aim; OddTarget only shows markers and records aim points for offsets
    /// landing on a cell in this set.
    /// </summary>
    [SerializeField] Hash2D targetPositions;
    [SerializeField] WeaponsEquipped weaponsEquipped;
    [SerializeField] ListGameObj weaponsActive;
    [SerializeField] IntHolder cubeLength;
    [SerializeField] Color redColor;
    [SerializeField] Color greenColor;
    [SerializeField] GameObject lineObj;

    [SerializeField] GameObject lazerEffect;
    [SerializeField] LazerManager lazerManager;
    [SerializeField] float offset;
    [SerializeField] AudioClip lazerClip;
    [SerializeField] AudioClip lazerStart;
    [SerializeField] AudioClip lazerEnd;
    /// <summary>
    /// Cell-to-object maps of placed spikes and drones; ShootBullet adds to them and skips a cell
    /// already present, and aiming shows such a cell in red.
    /// </summary>
    [SerializeField] XZtoGameOBjects spikes;
    [SerializeField] XZtoGameOBjects dronePos;


    [SerializeField] ObjPool poolLazers;

    [SerializeField] EmptyEvent reset;
    [SerializeField] BulletPool bulletPool;
    [SerializeField] BoolHolder autoToggle;
    [SerializeField] BoolHolder greyGrid;
    [SerializeField] BoolHolder skyBoxOnly;
    [SerializeField] GameObjectPool aimLazers;


    /// <summary>
    /// Seconds left until the next repeated shot while the left button is held or auto-fire is on;
    /// refilled to the weapon's fireRate after each shot signal.
    /// </summary>
    float fireRateTimer = 0;
    /// <summary>
    /// Set by ChangeWeapon and consumed at the start of the next Update, so the swap clean-up runs
    /// inside the frame loop.
    /// </summary>
    bool weaponChanged = false;
    /// <summary>
    /// Four marker pools of equal length from LargestTarget; index i in each belongs to the i-th
    /// target offset of the current weapon, as a valid (green) or invalid target marker and block
    /// marker.
    /// </summary>
    GameObject[] targets;
    GameObject[] greenTargets;
    GameObject[] blockTargets;
    GameObject[] greenBlockTargets;


    GameObject[] lazers;
    [SerializeField] LazerArray redLazers;
    [SerializeField] LazerArray blueLazers;
    [SerializeField] LazerArray yellowLazers;
    /// <summary>
    /// One laser set per laser colour, built in Awake; SelectLazers finds the set for a weapon by
    /// its lazerType.
    /// </summary>
    LazerArray[] lazerTypes;
    /// <summary>
    /// Grey grid cells hidden under the aim this frame; Update re-enables and clears them before
    /// aiming again, so a cell stays hidden only while it is aimed at.
    /// </summary>
    HashSet<Vector2Int> removedGreys = new HashSet<Vector2Int>();


    /// <summary>
    /// Aim points gathered during this frame's Update and emptied in LateUpdate; as a HashSet, two
    /// offsets landing on the same point count once.
    /// </summary>
    HashSet<Vector3> targetPos;
    bool isPaused = false;
    #region Inputs
    /// <summary>
    /// Shot signal: raised by HandleMouseInput and cleared after a shot, a weapon change or a
    /// pause; raised while aiming at nothing, it stays pending until a valid aim appears.
    /// </summary>
    bool shoot = false;
    bool justClicked = false;
    bool ismouseDown = false;
    bool rightMouse = false;
    bool startLazers = false;
    bool stopLazers = false;
    #endregion

    Coroutine coroutine;


    #endregion
    /// <summary>
    /// Subscriptions here are mirrored in OnDestroy. lazerTypes must exist before StartLazers fills
    /// it, and the marker pools and laser sets are sized once here from the weapons equipped at
    /// that moment.
    /// </summary>
    private void Awake()
    {
        reset.Value += OnReset;
        playerControls.Value.WeaponController.LeftMouseDown.started += OnClick;
        playerControls.Value.WeaponController.LeftMouseDown.canceled += UnClick;
        playerControls.Value.WeaponController.RightMouseDown.performed += RightMouseClick;
        targetPos = new HashSet<Vector3>();
        lazerTypes = new LazerArray[3];
        lazerTypes[0] = new LazerArray() { type = NewWeapon.LazerType.Red };
        lazerTypes[1] = new LazerArray() { type = NewWeapon.LazerType.Blue };
        lazerTypes[2] = new LazerArray() { type = NewWeapon.LazerType.Yellow };
        InitiateTargets();

        fireRateTimer = weaponsEquipped.weaponEquipped.fireRate;
        StartLazers();

    }
    private void Start()
    {

    }
    /// <summary>
    /// Hides all four marker pools and the aim lasers, then turns off the cells recorded in
    /// removedGreys and the whole grid; clearing removedGreys keeps the next Update from
    /// re-enabling them.
    /// </summary>
    private void OnReset()
    {

        // Loops by targets.Length and indexes the other three arrays with the same i, relying on
        // CreatePool giving all four the same length.
        for (int i = 0; i < targets.Length; i++)
        {
            GameObjectHide(targets[i]);
            GameObjectHide(greenBlockTargets[i]);
            GameObjectHide(greenTargets[i]);
            GameObjectHide(blockTargets[i]);
        }

        aimLazers.DisablePool();

        foreach (Vector2Int item in removedGreys)
        {
            BlockManager.Instance.DisableGrid(item);
        }
        removedGreys.Clear();

        BlockManager.Instance.DisableGrid();
    }
    /// <summary>
    /// Hiding is done by moving the object to y -1000 rather than deactivating it; null entries are
    /// ignored.
    /// </summary>
    void GameObjectHide(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.transform.position = new Vector3(0, -1000, 0);
    }

    /// <summary>
    /// SetWeapon(0) comes before the pools are built; LargestTarget starts from weaponEquipped's
    /// target count.
    /// </summary>
    void InitiateTargets()
    {

        weaponsEquipped.SetWeapon(0);
        targets = CreatePool(targets, target);
        greenTargets = CreatePool(greenTargets, greenTarget);

        blockTargets = CreatePool(blockTargets, blockTarget);
        greenBlockTargets = CreatePool(greenBlockTargets, greenBlockTarget);
    }
    /// <summary>
    /// For each laser weapon, builds one instance of its prefab per target offset into the set of
    /// the matching colour; if two laser weapons share a colour, the later one's array replaces the
    /// earlier's.
    /// </summary>
    void StartLazers()
    {
        foreach (NewWeapon item in weaponsEquipped.weaponsEquipped)
        {
            if (item.isLazer)
            {
                foreach (LazerArray laze in lazerTypes)
                {
                    if (laze.type == item.lazerType)
                    {
                        laze.array = CreateLazers(item.targets.Count, item.prefab, out laze.lazerScript);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Linear search over the three sets; returns null when no set has the weapon's lazerType.
    /// </summary>
    LazerArray SelectLazers(NewWeapon weapon)
    {
        foreach (LazerArray laze in lazerTypes)
        {
            if (laze.type == weapon.lazerType)
            {
                return laze;
            }
        }
        return null;
    }
    /// <summary>
    /// Instances start at y -1000, and the script array runs parallel to the object array, so index
    /// i of both is the same laser.
    /// </summary>
    GameObject[] CreateLazers(int number, GameObject lazerPref, out LazerScript[] lazerScript)
    {
        GameObject[] lazerArray = new GameObject[number];
        lazerScript = new LazerScript[number];
        for (int i = 0; i < number; i++)
        {
            lazerArray[i] = Instantiate(lazerPref, new Vector3(0, -1000, 0), Quaternion.identity);
            lazerScript[i] = lazerArray[i].GetComponent<LazerScript>();
        }
        return lazerArray;
    }
    //DEPRICATED 
    void InitiateLazers()
    {
        List<NewWeapon> lazers = new List<NewWeapon>();
        foreach (NewWeapon item in weaponsEquipped.weaponsEquipped)
        {
            if (item.isLazer)
            {
                lazers.Add(item);
            }
        }
        // With no laser weapons nothing is built; otherwise CreateLazerArray gets the largest
        // offset count among them.
        if (lazers.Count <= 0)
        {
            return;
        }
        int largestNumber = largestTarget(lazers);
        CreateLazerArray(largestNumber);

    }
    /// <summary>
    /// Builds number squared effect instances, e.g. 3 gives 9, all parked at y -1000 in the lazers
    /// field.
    /// </summary>
    void CreateLazerArray(int number)
    {
        lazers = new GameObject[number * number];
        for (int i = 0; i < lazers.Length; i++)
        {
            lazers[i] = Instantiate(lazerEffect, new Vector3(0, -1000, 0), Quaternion.identity);
        }
    }

    /// <summary>
    /// The passed array's contents are not read; every pool gets LargestTarget() entries so any
    /// equipped weapon's offsets fit, e.g. weapons with 1, 5 and 9 offsets give 9 markers per pool.
    /// </summary>
    GameObject[] CreatePool(GameObject[] array, GameObject obj)
    {
        array = new GameObject[LargestTarget()];

        for (int i = 0; i < array.Length; i++)
        {
            array[i] = Instantiate(obj, new Vector3(0, -1000, 0), Quaternion.identity);
        }
        return array;
    }
    /// <summary>
    /// Maximum target count over the list; the list must be non-empty because weapons[0] is read
    /// first.
    /// </summary>
    int largestTarget(List<NewWeapon> weapons)
    {
        int largestNumber = weapons[0].targets.Count;
        foreach (NewWeapon item in weapons)
        {
            if (item.targets.Count > largestNumber)
            {
                largestNumber = item.targets.Count;
            }
        }

        return largestNumber;
    }
    /// <summary>
    /// Returns 0 with no equipped weapons, otherwise the largest target count, starting from the
    /// current weapon's count.
    /// </summary>
    int LargestTarget()
    {
        if (weaponsEquipped.weaponsEquipped.Count <= 0)
        {
            return 0;
        }
        int largestNumber = weaponsEquipped.weaponEquipped.targets.Count;
        foreach (NewWeapon item in weaponsEquipped.weaponsEquipped)
        {
            if (item.targets.Count > largestNumber)
            {
                largestNumber = item.targets.Count;
            }
        }

        return largestNumber;
    }
    /// <summary>
    /// Only flags the change; the clean-up happens at the next Update.
    /// </summary>
    public void ChangeWeapon()
    {
        weaponChanged = true;
    }
    /// <summary>
    /// While not paused, raises the shot signal at once and then once per fire interval, re-reading
    /// fireRate before each wait.
    /// </summary>
    IEnumerator ShootRoutine()
    {
        shoot = true;
        while (!isPaused)
        {
            yield return new WaitForSeconds(weaponsEquipped.weaponEquipped.fireRate);
            shoot = true;
        }
    }
    /// <summary>
    /// Order per frame: input timing, switch every laser off, handle a pending weapon change and
    /// stop, restore last frame's hidden grey cells, then aim by the bomb path or the multi-target
    /// path and fire.
    /// </summary>
    void Update()
    {
        if (isPaused)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped == null)
        {
            return;
        }



        HandleMouseInput();

        // Every laser instance goes off here; ShootLazer switches back on only those placed this
        // frame, so a laser vanishes as soon as its cell is no longer aimed at.
        foreach (LazerArray laze in lazerTypes)
        {
            if (laze.array != null)
            {
                foreach (var item in laze.array)
                {
                    item.SetActive(false);
                }
            }
        }

        // On a weapon change, markers, aim lasers and aim points are cleared, and the timer
        // restarts at the new fireRate. Lasers stop unless the new weapon is a laser on auto-fire,
        // and nothing fires this frame.
        if (weaponChanged)
        {

            weaponChanged = false;
            StopRoutine();
            foreach (var item in targets)
            {
                item.transform.position = new Vector3(0, -1000, 0);
            }
            if (!weaponsEquipped.weaponEquipped.isLazer)
            {
                LazerManager.Instance.StopLazers();
                LazerSound.instance.StopLazers();
            }
            if (weaponsEquipped.weaponEquipped.isLazer && rightMouse)
            {
                LazerManager.Instance.StartLazers();
            }
            shoot = false;
            fireRateTimer = weaponsEquipped.weaponEquipped.fireRate;
            for (int i = 0; i < targets.Length; i++)
            {
                targets[i].transform.position = new Vector3(0, -1000, 0);
                greenTargets[i].transform.position = new Vector3(0, -1000, 0);
                greenBlockTargets[i].transform.position = new Vector3(0, -1000, 0);
                blockTargets[i].transform.position = new Vector3(0, -1000, 0);
            }
            aimLazers.DisablePool();
            targetPos.Clear();
            return;
        }
        // Cells hidden while aiming last frame come back before this frame's aim hides the ones
        // now under the target.
        foreach (Vector2Int item in removedGreys)
        {
            BlockManager.Instance.EnableGrid(item);
        }
        removedGreys.Clear();

        Ray ray = cam.ScreenPointToRay(Mouse.current.position.ReadValue());
        RaycastHit hit;

        // Bomb weapons aim at one column: the grid overlay is hidden, the mouse ray hits a block,
        // and the marker goes on the highest block found above it; with skyBoxOnly set, bombs take
        // the normal path.
        if (weaponsEquipped.weaponEquipped.isBomb && !skyBoxOnly.Value)
        {
            BlockManager.Instance.DisableGridParent();

            if (Physics.Raycast(ray, out hit, 200, blockLayer.value))
            {
                greenBlockTargets[0].transform.position = new Vector3(0, -1000, 0);
                greenTargets[0].transform.position = new Vector3(0, -1000, 0);
                targets[0].transform.position = new Vector3(0, -1000, 0);
                blockTargets[0].transform.position = new Vector3(0, -1000, 0);
                greenBlockTargets[0].SetActive(true);
                // Upward cast from the hit block's centre finds blocks stacked on it; when none
                // are found, TargetOrSingle falls back to the hit block itself.
                RaycastHit[] upHits = Physics.RaycastAll(hit.collider.transform.position, Vector3.up, 200, blockLayer.value);
                // (int) truncates toward zero, so a block at x 3.0, z 7.0 maps to cell (3, 7), the
                // key for already placed spikes and drones.
                Vector2Int raycastPos = new Vector2Int((int)hit.transform.position.x, (int)hit.transform.position.z);
                Collider maxColl = GetHighestCollider(upHits);
                // An occupied spike or drone cell shows the red marker and returns without firing;
                // only a free cell uses the green marker and consumes the shot signal.
                if (weaponsEquipped.weaponEquipped.isSpike && spikes.positions.Contains(raycastPos))
                {

                    TargetOrSingle(upHits, maxColl, hit, false);
                    return;

                }
                if (weaponsEquipped.weaponEquipped.isDrone && dronePos.positions.Contains(raycastPos))
                {
                    TargetOrSingle(upHits, maxColl, hit, false);
                    return;
                }

                TargetOrSingle(upHits, maxColl, hit, true);
                if (!shoot)
                {
                    return;
                }
                ShootBullet();
                shoot = false;

            }
            else
            {
                // Mouse over no block: all four index-0 markers are parked.
                greenBlockTargets[0].transform.position = new Vector3(0, -1000, 0);
                greenTargets[0].transform.position = new Vector3(0, -1000, 0);
                targets[0].transform.position = new Vector3(0, -1000, 0);
                blockTargets[0].transform.position = new Vector3(0, -1000, 0);
            }







            return;
        }
        // The normal path re-shows the grid overlay that the bomb path hides.
        BlockManager.Instance.EnableGridParent();

        // The hit object's transform position, not the hit point, anchors the offset pattern.
        if (Physics.Raycast(ray, out hit, 200, damageLayer.value))
        {

            ShowTargetPos(hit.collider.gameObject.transform.position, hit.point);
        }
        else
        {
            // No hit: every marker is parked, so targetPos stays empty and the method returns
            // below.
            for (int i = 0; i < targets.Length; i++)
            {
                HideAimBlock(i);
                targets[i].transform.position = new Vector3(0, -1000, 0);
            }
        }




        if (targetPos.Count <= 0)
        {
            return;
        }
        // Lasers ignore the shot signal and are placed every frame; ShootLazer must run before
        // RunLazers so that only lasers lit this frame get their update.
        if (weaponsEquipped.weaponEquipped.isLazer)
        {
            poolLazers.DisableActive();
            ShootLazer();
            RunLazers();

            return;
        }



        if (!shoot)
        {
            return;
        }
        ShootBullet();
        shoot = false;


    }
    /// <summary>
    /// Exactly one branch runs; maxColl is only used when upHits is non-empty, where
    /// GetHighestCollider returns a collider.
    /// </summary>
    public void TargetOrSingle(RaycastHit[] upHits, Collider maxColl, RaycastHit hit, bool isGreen)
    {

        if (upHits.Length == 0)
        {
            SingleTargets(hit.transform.position, isGreen);

        }
        if (upHits.Length != 0)
        {

            SingleTargets(maxColl, hit.transform.position, isGreen);

        }
    }
    /// <summary>
    /// No block above: the block marker is parked and the target goes on the hit block. The aim
    /// point is stored at y 0, and ShootBullet adds the height later.
    /// </summary>
    public void SingleTargets(Vector3 position, bool isGreen)
    {

        GameObject block = isGreen ? greenBlockTargets[0] : blockTargets[0];
        GameObject target = isGreen ? greenTargets[0] : targets[0];
        block.transform.position = new Vector3(0, -1000, 0);
        target.transform.position = position;
        targetPos.Add(new Vector3(position.x, 0, position.z));
    }
    /// <summary>
    /// Block marker on the hit block, target on the highest block above it; the stored aim point
    /// keeps only that block's x and z.
    /// </summary>
    public void SingleTargets(Collider maxColl, Vector3 hitPosition, bool isGreen)
    {
        GameObject block = isGreen ? greenBlockTargets[0] : blockTargets[0];
        GameObject target = isGreen ? greenTargets[0] : targets[0];

        block.transform.position = hitPosition;
        target.transform.position = maxColl.transform.position;
        targetPos.Add(new Vector3(maxColl.transform.position.x, 0, maxColl.transform.position.z));
    }

    /// <summary>
    /// Picks the hit whose collider centre is highest; ties keep the earlier hit, and null comes
    /// back for a null or empty array.
    /// </summary>
    public Collider GetHighestCollider(RaycastHit[] hits)
    {
        if (hits == null || hits.Length == 0)
            return null;

        Collider tallestCollider = hits[0].collider;

        foreach (var hit in hits)
        {
            if (hit.collider.transform.position.y > tallestCollider.transform.position.y)
            {
                tallestCollider = hit.collider;
            }
        }

        return tallestCollider;
    }
    /// <summary>
    /// Calls RunUpdate on each active laser of the current weapon's colour, skipping inactive or
    /// missing entries; SelectLazers must find a set for the current weapon here.
    /// </summary>
    void RunLazers()
    {
        if (isPaused)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped == null)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped.currentNumber <= 0)
        {
            return;
        }
        if (!weaponsEquipped.weaponEquipped.isLazer)
        {
            return;
        }

        LazerArray laze = SelectLazers(weaponsEquipped.weaponEquipped);
        foreach (var item in laze.lazerScript)
        {
            if (item == null)
            {
                continue;
            }
            if (!item.gameObject.activeSelf)
            {
                continue;
            }
            item.RunUpdate();
        }



    }
    /// <summary>
    /// Clearing after every Update keeps aim points from carrying into the next frame.
    /// </summary>
    private void LateUpdate()
    {
        targetPos.Clear();
    }
    /// <summary>
    /// All markers are parked before the pattern is redrawn, so offsets from a previous position do
    /// not linger.
    /// </summary>
    void ShowTargetPos(Vector3 mouseTarget, Vector3 hitPoint)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            HideAimBlock(i);
            targets[i].transform.position = new Vector3(0, -1000, 0);
        }
        OddTarget(mouseTarget);
    }
    /// <summary>
    /// Each offset (x, y) shifts mouseTarget by x on X and y on Z, e.g. block (3, 0, 4) with offset
    /// (1, -1) gives (4, 0, 3) and cell (4, 3). A cell in targetPositions gets green markers when a
    /// block lies under it and no same-kind spike or drone sits there, red otherwise. index follows
    /// offset order, so pool entry i matches offset i.
    /// </summary>
    void OddTarget(Vector3 mouseTarget)
    {
        int index = 0;
        foreach (Vector2Int item in weaponsEquipped.weaponEquipped.targets)
        {
            Vector3 targetSpawn = new Vector3(mouseTarget.x + item.x, mouseTarget.y, mouseTarget.z + item.y);
            // The ray starts 5 units above the cell and looks down up to 200 units for a block.
            var canShootHere = Physics.Raycast(targetSpawn + Vector3.up * 5, Vector3.down, out var hit, 200, blockLayer);

            Vector2Int pos = new Vector2Int((int)targetSpawn.x, (int)targetSpawn.z);

            if (spikes.positions.Contains(pos) && weaponsEquipped.weaponEquipped.isSpike)
            {
                canShootHere = false;
            }
            if (dronePos.positions.Contains(pos) && weaponsEquipped.weaponEquipped.isDrone)
            {
                canShootHere = false;
            }

            GameObject targetSprite;
            GameObject badTargetSprite;
            GameObject blockSprite;
            GameObject colouredBlockSprite;

            // The chosen colour's pair at this index is shown and the other colour's pair is
            // parked.
            if (canShootHere)
            {
                targetSprite = greenTargets[index];
                badTargetSprite = targets[index];
                blockSprite = greenBlockTargets[index];
                colouredBlockSprite = blockTargets[index];
            }
            else
            {
                targetSprite = targets[index];
                badTargetSprite = greenTargets[index];
                blockSprite = blockTargets[index];
                colouredBlockSprite = greenBlockTargets[index];
            }
            if (targetPositions.Value.Contains(new Vector2Int((int)targetSpawn.x, (int)targetSpawn.z)))
            {

                targetSprite.transform.position = targetSpawn;
                badTargetSprite.transform.position = new Vector3(0, -1000, 0);
                colouredBlockSprite.transform.position = new Vector3(0, -1000, 0);
                // A grey tile showing under a valid cell is hidden and remembered, so the next
                // Update brings it back.
                if (BlockManager.Instance.pointToTargetSprite[pos].activeSelf)
                {
                    BlockManager.Instance.DisableGrid(pos);
                    removedGreys.Add(pos);
                }

                DrawAimBlock(blockSprite, targetSpawn);
            }

            else
            {
                targetSprite.transform.position = new Vector3(0, -1000, 0);
                badTargetSprite.transform.position = new Vector3(0, -1000, 0);
                HideAimBlock(index);
            }

            // Aim points are recorded for every cell in targetPositions, red ones included;
            // ShootBullet repeats the block check and the spike and drone checks before placing
            // anything.
            if (targetPositions.Value.Contains(new Vector2Int((int)targetSpawn.x, (int)targetSpawn.z)))
            {
                targetPos.Add(targetSpawn);
            }

            index++;
        }

    }
    /// <summary>
    /// Parks both block markers, green and red, for index i.
    /// </summary>
    void HideAimBlock(int index)
    {
        greenBlockTargets[index].transform.position = new Vector3(0, -1000, 0);
        blockTargets[index].transform.position = new Vector3(0, -1000, 0);
    }
    /// <summary>
    /// Casts down from y 1: a surface more than 1 unit down puts the marker on that block; no block
    /// at all puts it at y -cubeLength (e.g. -5 for length 5); a nearer surface leaves the marker
    /// where it was.
    /// </summary>
    void DrawAimBlock(GameObject blockSprite, Vector3 position)
    {
        if (Physics.Raycast(new Vector3(position.x, 1, position.z), Vector3.down, out var hit, 100, blockLayer))
        {
            if (hit.distance > 1)
            {
                blockSprite.transform.position = hit.collider.gameObject.transform.position;
                return;
            }
        }
        else
        {
            blockSprite.transform.position = new Vector3(position.x, -cubeLength.Value, position.z);
        }
    }
    /// <summary>
    /// Returns the entry nearest hitPoint by squared distance, keeping the first on ties; the array
    /// needs at least one entry.
    /// </summary>
    Vector2 closest(Vector2[] array, Vector2 hitPoint)
    {
        Vector2 closest = array[0];
        float distance = (array[0] - hitPoint).sqrMagnitude;

        for (int t = 1; t < array.Length; t++)
        {
            float curDistance = (array[t] - hitPoint).sqrMagnitude;
            if (curDistance < distance)
            {
                distance = curDistance;
                closest = array[t];
            }
        }

        return closest;
    }
    /// <summary>
    /// Fires at each of this frame's aim points, spending one currentNumber per shot and stopping
    /// at 0; e.g. three points with 2 left place two and skip the third. Lasers are excluded.
    /// </summary>
    public void ShootBullet()
    {
        if (isPaused)
        {
            return;
        }

        if (targetPos.Count <= 0)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped == null)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped.currentNumber <= 0)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped.isLazer)
        {
            return;
        }




        foreach (Vector3 item in targetPos)
        {
            // Spawn height is the aim point's y plus cubeLength plus offset; bomb aim points have
            // y 0, so they spawn at cubeLength + offset.
            Vector3 targetSpawn = new Vector3(item.x, item.y + cubeLength.Value + offset, item.z);

            // A block must lie below the spawn point; points over empty space are skipped without
            // spending.
            var canShoot = Physics.Raycast(targetSpawn, Vector3.down, 200, blockLayer);
            Vector2Int pos = new Vector2Int((int)item.x, (int)item.z);
            if (canShoot)
            {

                if (weaponsEquipped.weaponEquipped.currentNumber <= 0)
                {
                    return;
                }
                // Bullets come from bulletPool and spend currentNumber only; actualNumber is left
                // as is.
                if (weaponsEquipped.weaponEquipped.isBullet)
                {
                    bulletPool.CreateObj(targetSpawn);
                    if (weaponsEquipped.weaponEquipped.currentNumber > 0)
                    {
                        weaponsEquipped.weaponEquipped.currentNumber -= 1;
                    }
                    continue;
                }

                // Occupied spike or drone cells are skipped without spending.
                if (weaponsEquipped.weaponEquipped.isSpike)
                {
                    if (spikes.positions.Contains(pos))
                    {

                        continue;
                    }
                }


                if (weaponsEquipped.weaponEquipped.isDrone)
                {
                    if (dronePos.positions.Contains(pos))
                    {
                        continue;
                    }
                }
                var weaponObj = Instantiate(weaponsEquipped.weaponEquipped.prefab, targetSpawn, Quaternion.identity);
                // Needs a grey spike weapon with at least 100 in total and at least 100 already
                // spent, checked before this shot's decrement; e.g. number 150 needs currentNumber
                // 50 or less.
                if (weaponsEquipped.weaponEquipped.isGreySpike && weaponsEquipped.weaponEquipped.number >= 100 && weaponsEquipped.weaponEquipped.currentNumber <= (weaponsEquipped.weaponEquipped.number - 100))
                {
                    Debug.Log("called");

                    if (!AchievementsScript.IsThisAchievementUnlocked("Balls Of Steel"))
                    {
                        AchievementsScript.UnlockAchievement("Balls Of Steel");
                    }

                }
                // Registering the new object makes later shots and aiming treat this cell as
                // occupied.
                if (weaponsEquipped.weaponEquipped.isSpike)
                {
                    spikes.Add(pos, weaponObj);
                }
                if (weaponsEquipped.weaponEquipped.isDrone)
                {
                    dronePos.Add(pos, weaponObj);
                }
                if (weaponsEquipped.weaponEquipped.currentNumber > 0)
                {
                    weaponsEquipped.weaponEquipped.currentNumber -= 1;
                }
                // Refundable weapons keep actualNumber; others lose one per placed object.
                if (weaponsEquipped.weaponEquipped.canRefund)
                {
                    continue;
                }
                weaponsEquipped.weaponEquipped.actualNumber--;
            }

        }
    }
    /// <summary>
    /// While the left button is held or auto-fire is on, places one laser instance high above each
    /// aim point; otherwise switches them all off. startLazers triggers LazerManager.StartLazers
    /// once and is then cleared.
    /// </summary>
    public void ShootLazer()
    {
        if (targetPos.Count <= 0)
        {

            return;
        }
        if (isPaused)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped == null)
        {
            return;
        }
        if (weaponsEquipped.weaponEquipped.currentNumber <= 0)
        {
            return;
        }
        if (!weaponsEquipped.weaponEquipped.isLazer)
        {
            return;
        }
        LazerArray laze = SelectLazers(weaponsEquipped.weaponEquipped);

        if (ismouseDown || rightMouse)
        {

            if (startLazers)
            {
                LazerManager.Instance.StartLazers();
                startLazers = false;
            }


            int index = 0;

            // index walks targetPos in enumeration order; the set holds at most one point per
            // target offset, matching laze.array, which was sized to the offset count of the
            // weapon using this colour.
            foreach (Vector3 item in targetPos)
            {
                // Camera y plus orthographicSize times cos 30 degrees plus camOffset, then the aim
                // point's y and 10 more; e.g. camera y 20 and size 10 give yCam of about 28.66 +
                // camOffset.
                var yCam = cam.transform.position.y + cam.orthographicSize * Mathf.Cos(30 * Mathf.Deg2Rad) + camOffset;
                var targetSpawn = new Vector3(item.x, item.y + yCam + 10, item.z);
                // A point with no block below leaves its instance off but still uses up its index.
                if (!Physics.Raycast(targetSpawn, Vector3.down, 200, blockLayer))
                {
                    laze.array[index].SetActive(false);
                    index++;
                    continue;
                }
                if (weaponsEquipped.weaponEquipped.currentNumber <= 0)
                {

                    return;
                }
                laze.array[index].transform.position = targetSpawn;
                laze.array[index].SetActive(true);
                // LazerSound is told of each laser lit this frame.
                LazerSound.instance.AddLazer();
                index++;
            }
        }
        else
        {
            for (int i = 0; i < laze.array.Length; i++)
            {
                laze.array[i].SetActive(false);
            }
            return;
        }


    }

    /// <summary>
    /// A fresh left click (without auto-fire) fires at once and restarts the timer. Otherwise the
    /// timer only runs down while the left button is held or auto-fire is on; each time it reaches
    /// 0 the shot signal is raised and the timer refills, e.g. fireRate 0.5 held for 0.5 s gives
    /// one shot.
    /// </summary>
    void HandleMouseInput()
    {
        if (justClicked && !rightMouse)
        {
            shoot = true;
            fireRateTimer = weaponsEquipped.weaponEquipped.fireRate;
            justClicked = false;
            return;
        }
        if (ismouseDown || rightMouse)
        {
            fireRateTimer -= Time.deltaTime;
        }
        if (fireRateTimer > 0)
        {
            return;
        }
        shoot = true;
        fireRateTimer = weaponsEquipped.weaponEquipped.fireRate;
    }
    /// <summary>
    /// Toggles auto-fire only when autoToggle allows it. Turning it on with a non-laser weapon
    /// returns early. Otherwise, unless the left button is held, lasers and their sound stop when
    /// it turns off and start when it turns on.
    /// </summary>
    private void RightMouseClick(InputAction.CallbackContext ctx)
    {
        if (!autoToggle.Value)
        {
            return;
        }

        rightMouse = !rightMouse;
        if (rightMouse && !weaponsEquipped.weaponEquipped.isLazer)
        {

            return;
        }
        if (ismouseDown)
        {
            return;
        }

        if (!rightMouse)
        {
            LazerManager.Instance.StopLazers();
            LazerSound.instance.StopLazers();
        }
        if (rightMouse)
        {
            LazerManager.Instance.StartLazers();
        }



    }
    /// <summary>
    /// Ignored while paused; otherwise records the press and the fresh click, and for a laser
    /// weapon without auto-fire starts the lasers straight away.
    /// </summary>
    private void OnClick(InputAction.CallbackContext context)
    {

        StopRoutine();
        if (isPaused)
        {
            return;
        }
        ismouseDown = true;
        justClicked = true;
        if (!weaponsEquipped.weaponEquipped.isLazer)
        {
            return;
        }
        if (rightMouse)
        {
            return;
        }


        LazerManager.Instance.StartLazers();
    }

    /// <summary>
    /// The release is recorded even while paused; lasers stop only for a laser weapon without
    /// auto-fire, so auto-fire keeps them running.
    /// </summary>
    private void UnClick(InputAction.CallbackContext context)
    {

        StopRoutine();
        ismouseDown = false;
        if (!weaponsEquipped.weaponEquipped.isLazer)
        {
            return;
        }
        if (rightMouse)
        {
            return;
        }
        LazerManager.Instance.StopLazers();
        LazerSound.instance.StopLazers();
    }
    /// <summary>
    /// Unsubscribes exactly what Awake subscribed.
    /// </summary>
    private void OnDestroy()
    {
        StopRoutine();
        reset.Value -= OnReset;
        playerControls.Value.WeaponController.LeftMouseDown.started -= OnClick;
        playerControls.Value.WeaponController.LeftMouseDown.canceled -= UnClick;
        playerControls.Value.WeaponController.RightMouseDown.performed -= RightMouseClick;


    }
    /// <summary>
    /// Clearing shoot drops a shot signalled before the pause, and Update does nothing while
    /// isPaused is set.
    /// </summary>
    public void PauseShooting()
    {
        isPaused = true;
        StopRoutine();
        shoot = false;
    }
    public void UnPauseShooting()
    {
        isPaused = false;
        StopRoutine();
    }
    /// <summary>
    /// Stops and forgets the stored coroutine; does nothing when none is stored.
    /// </summary>
    void StopRoutine()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }
}
