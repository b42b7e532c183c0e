using System.Collections.Generic;
using UnityEngine;

// the cube that SpawnBlocks builds, shown in the mine and hidden elsewhere, and the grey grid over its columns
public class BlockManager : MonoBehaviour
{
    public static BlockManager Instance;

    [SerializeField] private PosToBlock posToBlock;
    [SerializeField] private Hash2D targetPositions;
    [SerializeField] private GameObject blocks; // the cube's parent (SpawnBlocks' blockParent)
    [SerializeField] private GameObject gridParent;
    [SerializeField] private GameObject gridSprite; // one grey grid sprite, set over each column at its own height

    public Dictionary<Vector2Int, GameObject> pointToTargetSprite = new Dictionary<Vector2Int, GameObject>();

    // the positions of the blocks broken since RunBlocks last took them out of the cube
    public HashSet<Vector3Int> positionsRemoved = new HashSet<Vector3Int>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public GameObject GetBlock(Vector3Int position)
    {
        posToBlock.Value.TryGetValue(position, out GameObject block);
        return block;
    }

    public void ActivateBlocks()
    {
        blocks.SetActive(true);
        SetGrid();
        gridParent.SetActive(true);
        foreach (GameObject sprite in pointToTargetSprite.Values)
        {
            sprite.SetActive(true);
        }

        foreach (GameObject block in posToBlock.Value.Values)
        {
            BlockHealth blockHealth = block.GetComponentInChildren<BlockHealth>(true);
            blockHealth.checkColour -= BlockRemoved;
            blockHealth.checkColour += BlockRemoved;
        }
    }

    public void DeActivateBlocks()
    {
        blocks.SetActive(false);
        gridParent.SetActive(false);
    }

    public void DisableGrid()
    {
        foreach (GameObject sprite in pointToTargetSprite.Values)
        {
            sprite.SetActive(false);
        }
    }

    public void DisableGrid(Vector2Int position)
    {
        pointToTargetSprite[position].SetActive(false);
    }

    public void EnableGrid(Vector2Int position)
    {
        pointToTargetSprite[position].SetActive(true);
    }

    public void DisableGridParent()
    {
        gridParent.SetActive(false);
    }

    public void EnableGridParent()
    {
        gridParent.SetActive(true);
    }

    // one grid sprite for each column of the cube's top, as the cube now stands
    private void SetGrid()
    {
        List<Vector2Int> gone = new List<Vector2Int>();
        foreach (Vector2Int point in pointToTargetSprite.Keys)
        {
            if (!targetPositions.Value.Contains(point))
            {
                gone.Add(point);
            }
        }
        foreach (Vector2Int point in gone)
        {
            Destroy(pointToTargetSprite[point]);
            pointToTargetSprite.Remove(point);
        }

        foreach (Vector2Int point in targetPositions.Value)
        {
            if (pointToTargetSprite.ContainsKey(point))
            {
                continue;
            }
            Vector3 position = new Vector3(point.x, gridSprite.transform.position.y, point.y);
            pointToTargetSprite[point] = Instantiate(gridSprite, position, gridSprite.transform.rotation, gridParent.transform);
        }
    }

    private void BlockRemoved(Vector3Int position)
    {
        positionsRemoved.Add(position);
    }
}
