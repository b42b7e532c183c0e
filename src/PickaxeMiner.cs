/*
 * Runs a per-frame mining loop for a mouse-driven pickaxe. Start launches a coroutine that, each
 * frame, casts a ray from the camera through the mouseOffset position and collects colliders
 * within half of mineArea's X scale around the hit object. It then raises resetMining once the
 * shared blockPositions set is empty. IsVisibleToCamera, CoverVertices and IsVisible test
 * positions against that same set. The coroutine handle is stored so that restarting or destroying
 * the component stops the earlier loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickaxeMiner : MonoBehaviour
{
    [SerializeField] private Camera cam;
    [SerializeField] private GameObject pivot;

    [SerializeField] private EmptyEvent resetMining;

    [SerializeField] private float startDamage;
    [SerializeField] private FloatHolder damage;

    [SerializeField] private float startTimebetweenMines;
    [SerializeField] private FloatHolder timeBetweenMines;

    [Range(0, 50)]
    [SerializeField] private float startMineSize;

    [SerializeField] private GameObject mineArea;

    [SerializeField] private Hash3DVectors blockPositions;

    [SerializeField] private FloatHolder mineSize;

    [SerializeField] private RectTransform mouseOffset;

    [SerializeField] private GameObject pickAxeMiner;

    private Coroutine mineCoroutine;

    void Awake()
    {

    }

    void Update()
    {

    }

    private void Start()
    {
        StartMining();
    }

    private void StartMining()
    {
        // Stops any running loop first so two mining coroutines never run at once.
        if (mineCoroutine != null)
        {
            StopCoroutine(mineCoroutine);
        }
        mineCoroutine = StartCoroutine(MiningCoroutine());
        pickAxeMiner.SetActive(true);
    }

    private IEnumerator MiningCoroutine()
    {
        // Yielding null repeats Mine once per frame until the coroutine is stopped.
        while (true)
        {
            Mine();
            yield return null;
        }
    }

    private void Mine()
    {
        //getting the blocks
        GetBlocks();
        ResetMine();
    }

    private void ResetMine()
    {
        // The event fires only when no block positions remain, and the null-conditional skips it
        // if the event's Value is null.
        if (blockPositions.Value.Count > 0)
        {
            return;
        }
        resetMining.Value?.Invoke();
    }

    private void GetBlocks()
    {
        //get the position of the raycast object collided
        if (!Physics.Raycast(cam.ScreenPointToRay(mouseOffset.transform.position), out RaycastHit hit, 500))
        {
            return;
        }
        // The radius is half of mineArea's X scale, the same sphere OnDrawGizmos draws, so a scale
        // of 4 gives a radius of 2.
        Collider[] colliders = Physics.OverlapSphere(hit.collider.gameObject.transform.position, mineArea.transform.localScale.x * 0.5f);
        if (colliders.Length == 0)
        {
            return;
        }
        foreach (Collider collider in colliders)
        {
        }
    }

    private bool IsVisibleToCamera(Transform block)
    {
        // Each CoverVertices call below sets two of the six flags when its position holds a block.
        // The method returns false if truePosition holds a block, true if any flag is still false,
        // and false otherwise.
        bool[] hasAdjacentBlock = new bool[6];
        bool firstVertex = false;
        bool secondVertex = false;
        bool thirdVertex = false;
        bool fourthVertex = false;
        bool fifthVertex = false;
        bool sixthVertex = false;
        Vector3 topCenter = block.transform.position + new Vector3(0, 1, 0);
        Vector3 bottomCenter = block.transform.position + new Vector3(0, 0, -1);
        Vector3 leftCenter = block.transform.position + new Vector3(-1, 0, 0);
        Vector3 rightCenter = block.transform.position + new Vector3(-1, 0, -1);
        Vector3 frontCenter = block.transform.position + new Vector3(0, 1, -1);
        Vector3 backCenter = block.transform.position + new Vector3(-1, 1, 0);
        Vector3 truePosition = block.transform.position + new Vector3(-1, 1, -1);
        //first face
        CoverVertices(ref firstVertex, ref secondVertex, topCenter);
        //second face
        CoverVertices(ref fourthVertex, ref sixthVertex, bottomCenter);
        //third face (from side)
        CoverVertices(ref fifthVertex, ref thirdVertex, leftCenter);
        //fourth face
        CoverVertices(ref sixthVertex, ref secondVertex, frontCenter);
        //fifth face
        CoverVertices(ref fifthVertex, ref firstVertex, backCenter);
        //sixth face
        CoverVertices(ref fourthVertex, ref thirdVertex, rightCenter);
        hasAdjacentBlock[0] = firstVertex;
        hasAdjacentBlock[1] = secondVertex;
        hasAdjacentBlock[2] = thirdVertex;
        hasAdjacentBlock[3] = fourthVertex;
        hasAdjacentBlock[4] = fifthVertex;
        hasAdjacentBlock[5] = sixthVertex;
        //if it is covered with a block then dont destroy it
        if (blockPositions.Value.Contains(truePosition))
        {
            return false;
        }
        foreach (bool b in hasAdjacentBlock)
        {
            //if it is exposed to the camera allow it get destroyed
            if (b == false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets both flags only when the position is in blockPositions. Flags that are already true
    /// stay true, so several calls can share a flag.
    /// </summary>
    private void CoverVertices(ref bool vertex01, ref bool vertex02, Vector3 position)
    {
        if (!blockPositions.Value.Contains(position))
        {
            return;
        }
        vertex01 = true;
        vertex02 = true;
    }

    /// <summary>
    /// Returns true at the first position missing from blockPositions, and false if the set is
    /// empty.
    /// </summary>
    private bool IsVisible(HashSet<Vector3> positions)
    {
        foreach (Vector3 v in positions)
        {
            if (!blockPositions.Value.Contains(v))
            {
                return true;
            }
        }
        return false;
    }

    private void OnDestroy()
    {
        if (mineCoroutine!=null)
        {
            StopCoroutine(mineCoroutine);
        }
    }

    //debug the mining area
    private void OnDrawGizmos()
    {
        if (mineArea != null)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, mineArea.transform.localScale.x * 0.5f);
        }
    }
}
