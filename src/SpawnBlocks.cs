using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// builds the current world's cube: x and z from 0 to size - 1, y from 0 (top layer) down to -(size - 1)
public class SpawnBlocks : MonoBehaviour
{
    public static SpawnBlocks instance;

    [SerializeField] private CurrentWorld currentWorld;
    [SerializeField] private Transform blockParent; // the cube's parent, shown and hidden by BlockManager
    [SerializeField] private PosToBlock posToBlock;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private BlockToPos blockToPos;
    [SerializeField] private Hash2D targetPositions;
    [SerializeField] private IntHolder cubeLength;
    [SerializeField] private int blocksPerFrame; // blocks set up before waiting a frame, 0 builds all at once

    [HideInInspector]
    public bool loading;

    // blocks are kept between builds and set up again, until the world's block changes
    private GameObject blockPrefab;
    private List<GameObject> blocks = new List<GameObject>();
    private List<BlockHealth> blockHealths = new List<BlockHealth>();
    private List<GameObject[]> sortedObjects = new List<GameObject[]>();
    private Coroutine buildRoutine;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void StartBlocks()
    {
        if (buildRoutine != null)
        {
            StopCoroutine(buildRoutine);
        }
        buildRoutine = StartCoroutine(BlockStart());
    }

    public IEnumerator BlockStart()
    {
        loading = true;
        // built from the next frame, so that what the caller changes after asking for the cube is in it
        // (IncreaseOreSpawn.WhenBought resets the world, then raises the ore's chances)
        yield return null;

        NewWorld world = currentWorld.ReturnWorld();
        int size = world.size;

        posToBlock.Value.Clear();
        blockPositions.Value.Clear();
        blockToPos.Value.Clear();
        targetPositions.Value.Clear();
        cubeLength.Value = size;

        if (blockPrefab != world.worldBlock)
        {
            foreach (GameObject block in blocks)
            {
                Destroy(block);
            }
            blocks.Clear();
            blockHealths.Clear();
            sortedObjects.Clear();
            blockPrefab = world.worldBlock;
        }

        int index = 0;
        for (int y = 0; y > -size; y--)
        {
            SpawnZone zone = ZoneAtDepth(world.spawnZones, -y);
            for (int x = 0; x < size; x++)
            {
                for (int z = 0; z < size; z++)
                {
                    if (index == blocks.Count)
                    {
                        CreateBlock();
                    }
                    Vector3Int pos = new Vector3Int(x, y, z);
                    GameObject block = blocks[index];
                    block.SetActive(false);
                    block.transform.position = pos;

                    posToBlock.Value[pos] = block;
                    blockPositions.Value.Add(pos);
                    foreach (GameObject sorted in sortedObjects[index])
                    {
                        blockToPos.Value[sorted] = pos;
                    }
                    if (y == 0)
                    {
                        targetPositions.Value.Add(new Vector2Int(x, z));
                    }

                    blockHealths[index].StartBlock(world.startHealth, world.breakSprites, world.hit, world.explode, ChooseOre(zone), pos);
                    index++;

                    if (blocksPerFrame > 0 && index % blocksPerFrame == 0)
                    {
                        yield return null;
                    }
                }
            }
        }

        // a smaller cube than the last one: the blocks left over go
        for (int i = blocks.Count - 1; i >= index; i--)
        {
            Destroy(blocks[i]);
            blocks.RemoveAt(i);
            blockHealths.RemoveAt(i);
            sortedObjects.RemoveAt(i);
        }
        loading = false;
    }

    // shows the blocks on the cube's surface, those with a free place around them; the ones inside stay hidden
    // until RunBlocks shows them when a neighbour breaks
    public void ActivateBlocks()
    {
        foreach (Vector3Int pos in blockPositions.Value)
        {
            posToBlock.Value[pos].SetActive(IsExposed(pos));
        }
    }

    private bool IsExposed(Vector3Int pos)
    {
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                for (int k = -1; k < 2; k++)
                {
                    if (i == 0 && j == 0 && k == 0)
                    {
                        continue;
                    }
                    if (!blockPositions.Value.Contains(pos + new Vector3Int(i, j, k)))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private void CreateBlock()
    {
        GameObject block = Instantiate(blockPrefab, blockParent);
        block.SetActive(false);
        blocks.Add(block);
        blockHealths.Add(block.GetComponentInChildren<BlockHealth>(true));

        // the objects that sort themselves by the block's position
        List<GameObject> sorted = new List<GameObject>();
        foreach (BlockSortY sort in block.GetComponentsInChildren<BlockSortY>(true))
        {
            sorted.Add(sort.gameObject);
        }
        foreach (SortYPos sort in block.GetComponentsInChildren<SortYPos>(true))
        {
            sorted.Add(sort.gameObject);
        }
        sortedObjects.Add(sorted.ToArray());
    }

    // zones are stacked from the top layer down, each zoneSize layers deep; the last one goes on to the bottom
    private SpawnZone ZoneAtDepth(SpawnZone[] zones, int depth)
    {
        if (zones == null || zones.Length == 0)
        {
            return null;
        }
        int zoneBottom = 0;
        foreach (SpawnZone zone in zones)
        {
            zoneBottom += zone.zoneSize;
            if (depth < zoneBottom)
            {
                return zone;
            }
        }
        return zones[zones.Length - 1];
    }

    // one roll against the zone's chances in turn; null (a plain block) when none is met
    private FloatHolder ChooseOre(SpawnZone zone)
    {
        if (zone == null)
        {
            return null;
        }
        float roll = Random.Range(0f, 1f);
        float chance = 0;
        foreach (Cube cube in zone.cubes)
        {
            chance += cube.spawnZoneChance;
            if (roll < chance)
            {
                return cube.ore;
            }
        }
        return null;
    }
}
