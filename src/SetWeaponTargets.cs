/*
 * Fills the offset arrays of a WeaponPrefData (StartDamagePoints and FullDamagePoints) or a
 * NewWeapon (startTargets and fullTargets) with integer grid offsets around a center. Run
 * dispatches on setter to one builder. The builders gather offsets from square rings
 * (MakeTopLayer), cube shells (MakeLayer, CubeLayer) or sphere shells (SphereLayer) and copy them
 * into arrays. The start arrays hold the inner offsets and the full arrays the outer ones. Because
 * the upgrade scripts append full entries by index, the array order decides the order in which
 * cells unlock.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scripts for generating weapon data, used for unity to fill weapon data
/// </summary>
[ExecuteInEditMode]
public class SetWeaponTargets : MonoBehaviour
{
    [SerializeField] //the weapon prefab data (used for digging weapons)
    private WeaponPrefData weaponPrefData;
    [SerializeField] //the new weapon (targeting weapons)
    private NewWeapon newWeapon;
    /// <summary>
    /// Outermost ring or shell. It is included by the ring and MakeLayer builders but excluded by
    /// CubeBomb and SphereBomb, whose end bound is exclusive.
    /// </summary>
    [SerializeField] //the maximum level
    private int number;
    /// <summary>
    /// Boundary between the start set and the full set; its exact inclusion also differs per
    /// builder, as noted at each one.
    /// </summary>
    [SerializeField] //the minimum level
    private int startLayer;
    [SerializeField] //downbomb bomb starts layer height
    private int downBombStartLength;
    [SerializeField] //downbomb bomb ends layer height
    private int downBombEndLength;
    [SerializeField] //downbomb bomb radius size
    private int downBombNumber;
    [SerializeField] //the type of weapon being edited
    private Set setter;
    public enum Set
    {
        /// <summary>
        /// Stored as an integer by Unity serialization, so reordering members changes what existing
        /// components run.
        /// </summary>
        FillBomb, StartBomb, StartDownBomb, FillDownBomb, FillTargets, FlatBombs
        , StartFlatBomb, CubeBomb, SphereBomb
    }

    [ContextMenu("Execute Run")]
    private void ManualRun()
    {
    }

    /// <summary>
    /// run the generator
    /// </summary>
    public void Run()
    {
        switch (setter)
        {
            case Set.FillBomb:
                MakeBombFull();
                break;
            case Set.StartBomb:
                MakeBombStart();
                break;
            case Set.StartDownBomb:
                MakeDownBombStart();
                break;
            case Set.FillDownBomb:
                MakeDownBombFull();
                break;
            case Set.FillTargets:
                MakeTargets();
                break;
            case Set.FlatBombs:
                FlatBomb();
                break;
            case Set.StartFlatBomb:
                StartFlatBomb();
                break;
            case Set.CubeBomb:
                RunCubeBomb();
                break;
            case Set.SphereBomb:
                RunSphereBomb();
                break;
            default:
                break;
        }
        
    }

    public void FlatBomb()
    {
        // Size is a square of side 2n+1 minus the inner start square of side 2s+1. With n = 2 and
        // s = 0, that is 25 - 1 = 24, matching ring 1 (8 cells) plus ring 2 (16 cells).
        weaponPrefData.FullDamagePoints = new Vector3Int[(number*2+1) * (number*2+1) - (startLayer*2+1)* (startLayer*2+1)];

        List<Vector2Int> vectors = new List<Vector2Int>();
        for (int i = 0; i < number + 1; i++)
        {
            if (i <= startLayer)
            {
                // Rings 0 through startLayer belong to StartFlatBomb, so the full set begins at
                // startLayer + 1.
                continue;
            }
            List<Vector2Int> layer = MakeTopLayer(i);
            Debug.Log(layer.Count);
            foreach (Vector2Int vector in layer)
            {
                vectors.Add(vector);
            }
        }
        int count = 0;
        foreach (Vector2Int vector in vectors)
        {
            // Grid (x, y) becomes the flat offset (x, 0, y) in the XZ plane. Rings are stored
            // inner to outer, so range upgrades widen the area one ring at a time.
            weaponPrefData.FullDamagePoints[count] = new Vector3Int(vector.x, 0, vector.y);
            count++;
        }
    }

    public void StartFlatBomb()
    {
        // Ring 0 is the single cell (0,0), so rings 0 through s fill a whole square: with s = 1, 1
        // + 8 = 9 cells.
        weaponPrefData.StartDamagePoints = new Vector3Int[(startLayer * 2 + 1) * (startLayer * 2 + 1)];
        List<Vector2Int> vectors = new List<Vector2Int>();
        for (int i = 0; i < startLayer + 1; i++)
        {
            List<Vector2Int> layer = MakeTopLayer(i);
            Debug.Log(layer.Count);
            foreach (Vector2Int vector in layer)
            {
                vectors.Add(vector);
            }
        }
        int count = 0;
        foreach (Vector2Int vector in vectors)
        {
            weaponPrefData.StartDamagePoints[count] = new Vector3Int(vector.x, 0, vector.y);
            count++;
        }
    }

    public void MakeTargets()
    {
        // The only start target is the center. The full list covers rings 1 through number, giving
        // (2n+1)² - 1 entries, which is 8 for n = 1.
        newWeapon.startTargets = new Vector2Int[1];
        newWeapon.startTargets[0] = Vector2Int.zero;
        newWeapon.fullTargets = new Vector2Int[(number * 2 + 1) * (number * 2 + 1) - 1];
        List<Vector2Int> vectors = new List<Vector2Int>();
        for (int i = 1; i < number + 1; i++)
        {
            List<Vector2Int> layer = MakeTopLayer(i);
            Debug.Log(layer.Count);
            foreach (Vector2Int vector in layer)
            {
                vectors.Add(vector);
            }
        }
        int count = 0;
        foreach (Vector2Int vector in vectors)
        {
            newWeapon.fullTargets[count] = vector;
            count++;
        }
    }

    public void MakeBombFull()
    {
        // Cube shells run from startLayer + 1 through number. Shell i has (2i+1)³ - (2i-1)³ cells:
        // 26 for i = 1 and 98 for i = 2. Order within a shell follows HashSet enumeration.
        List<Vector3Int> vectors = new List<Vector3Int>();
        for (int i = startLayer + 1; i < number + 1; i++)
        {
            foreach (Vector3Int vector in MakeLayer(i))
            {
                vectors.Add(vector);
            }
        }
        weaponPrefData.FullDamagePoints = new Vector3Int[vectors.Count];
        int count = 0;
        foreach (Vector3Int vector in vectors)
        {
            weaponPrefData.FullDamagePoints[count] = vector;
            count++;
        }
    }

    public void MakeBombStart()
    {
        // A solid cube of side 2s+1 without the center: 26 offsets for s = 1.
        HashSet<Vector3Int> vectors = new HashSet<Vector3Int>();
        for (int i = -startLayer; i < startLayer + 1; i++)
        {
            for (int j = -startLayer; j < startLayer + 1; j++)
            {
                for (int k = -startLayer; k < startLayer + 1; k++)
                {
                    if (i == 0 && j == 0 && k == 0)
                    {
                        continue;
                    }
                    vectors.Add(new Vector3Int(i, j, k));
                }
            }
        }
        
        weaponPrefData.StartDamagePoints = new Vector3Int[vectors.Count];
        int count = 0;
        foreach (Vector3Int vector in vectors)
        {
            weaponPrefData.StartDamagePoints[count] = vector;
            count++;
        }
    }

    public void MakeDownBombFull()
    {
        // Each cell of the square of radius downBombNumber becomes a column reaching
        // downBombEndLength cells down. The center column drops its top downBombStartLength cells.
        // With r = 1, end 5 and start 2, that is 9 × 5 - 2 = 43.
        weaponPrefData.FullDamagePoints = new Vector3Int[(downBombNumber * 2 + 1) * (downBombNumber * 2 + 1) 
            *downBombEndLength - downBombStartLength];
        List<Vector2Int> vectors = new List<Vector2Int>();
        for (int i = 0; i < downBombNumber + 1; i++)
        {
            foreach (Vector2Int vector in MakeTopLayer(i))
            {
                vectors.Add(vector);
            }
        }
        int count = 0;
        foreach (Vector2Int vector in vectors)
        {
            for (int i = 0; i < downBombEndLength; i++)
            {
                // The center column's first downBombStartLength depths belong to the start array,
                // so they are skipped here to avoid duplicates.
                if (vector.x == 0 && vector.y == 0 && i < downBombStartLength)
                {
                    continue;
                }
                // Depth i becomes y = -i. Columns are written ring by ring, each from top to
                // bottom.
                weaponPrefData.FullDamagePoints[count] = new Vector3Int(vector.x, -i, vector.y);
                count++;
            }           
        }     
    }

    public void MakeDownBombStart()
    {
        weaponPrefData.StartDamagePoints = new Vector3Int[downBombStartLength];
        // The loop starts at 1, so slot 0 keeps the default Vector3Int (0,0,0). With start 3 the
        // array is (0,0,0), (0,-1,0), (0,-2,0), which are the depths the full builder skips.
        for (int i = 1; i < downBombStartLength; i++)
        {
            weaponPrefData.StartDamagePoints[i] = new Vector3Int(0, -i, 0);
        }
    }


    /// <summary>
    /// creates a layer in a 2d grid for creating the start and full positions
    /// </summary>
    private List<Vector2Int> MakeTopLayer(int layer)
    {
        List<Vector2Int> vectors = new List<Vector2Int>();
        for (int i = -layer; i < layer + 1; i++)
        {
            for (int j = -layer; j < layer + 1; j++)
            {
                // Keeps only the border of the square of side 2L+1, which is 8L cells for L ≥ 1.
                // For L = 0 the single cell (0,0) passes, because i == layer holds.
                if (i == layer || j == layer || i == -layer || j == -layer)
                {
                    vectors.Add(new Vector2Int(i, j));
                }
            }
        }
        return vectors;
    }

    /// <summary>
    /// Creates a hashset of a 3d grid for creating the start and full positions
    /// </summary>
    private HashSet<Vector3Int> MakeLayer(int layer)
    {
        HashSet<Vector3Int> vectors = new HashSet<Vector3Int>();
        for (int i = -layer; i < layer + 1; i++)
        {
            for (int j = -layer; j < layer + 1; j++)
            {
                for (int k = -layer; k < layer + 1; k++)
                {
                    // Excluding the origin only matters for layer 0, which then yields an empty
                    // set; for layer 1 this gives the 26 surrounding cells.
                    if (!(i == 0 && j == 0 && k == 0))
                    {
                        if (i == layer || j == layer || k == layer || i == -layer || j == -layer || k == -layer)
                        {
                            vectors.Add(new Vector3Int(i, j, k));
                        }
                    }
                }
            }
        }
        return vectors;
    }

    public void RunCubeBomb()
    {
        // CubeBomb's end is exclusive. With startLayer 2 and number 4, the start set is shell 1
        // (26 cells) and the full set is shells 2 and 3 (98 + 218 = 316 cells).
        weaponPrefData.StartDamagePoints = CubeBomb(0, startLayer);
        weaponPrefData.FullDamagePoints = CubeBomb(startLayer, number);
    }

    public void RunSphereBomb()
    {
        // Sphere shells 1 through startLayer - 1 form the start set, and shells startLayer through
        // number - 1 form the full set.
        weaponPrefData.StartDamagePoints = SphereBomb(1, startLayer);
        weaponPrefData.FullDamagePoints = SphereBomb(startLayer, number);
    }

    /// <summary>
    /// Creates array for weapon to represent a cube design of an arbitrary size
    /// </summary>
    private Vector3Int[] CubeBomb(int startLayer, int endLayer)
    {
        HashSet<Vector3Int> vectors = new HashSet<Vector3Int>();
        for (int i = startLayer; i < endLayer; i++)
        {
            // CubeLayer(0) would return the center (0,0,0), so skipping it keeps the center out of
            // both sets.
            if (i == 0)
            {
                continue;
            }
            Vector3Int[] cube = CubeLayer(i);
            for (int j = 0; j < cube.Length; j++)
            {
                vectors.Add(cube[j]);
            }
        }
        return HashToArray(vectors);
    }

    private Vector3Int[] HashToArray(HashSet<Vector3Int> hash)
    {
        int count = 0;
        Vector3Int[] result = new Vector3Int[hash.Count];
        foreach (Vector3Int item in hash)
        {
            result[count] = item;
            count++;
        }
        return result;
    }

    /// <summary>
    /// gets the skin layer of the cube of an arbitrary size
    /// </summary>
    private Vector3Int[] CubeLayer(int cubeLength)
    {
        HashSet<Vector3Int> vectors = new HashSet<Vector3Int>();
        int length = 0;
        for (int i = -cubeLength; i < cubeLength+1; i++)
        {
            for (int j = -cubeLength; j < cubeLength + 1; j++)
            {
                for (int k = -cubeLength; k < cubeLength + 1; k++)
                {
                    // A cell is on the shell if any coordinate reaches ±cubeLength; this yields
                    // (2L+1)³ - (2L-1)³ cells for L ≥ 1 and the origin for L = 0.
                    if (i == cubeLength || i == -cubeLength || j == cubeLength || j == -cubeLength || k == cubeLength || 
                    k == -cubeLength )
                    {
                        vectors.Add(new Vector3Int(i, j, k));
                        length++;
                    }
                }
            }
        }
        Debug.Log(vectors.Count);
        return HashToArray(vectors);
    }

    /// <summary>
    /// gets the skin layer of the sphere of an arbitrary size
    /// </summary>
    private Vector3Int[] SphereLayer(int radius)
    {
        HashSet<Vector3Int> vectors = new HashSet<Vector3Int>();
        HashSet<Vector3Int> minusHash = new HashSet<Vector3Int>();
        // A shell keeps cells of the cube [-r, r]³ whose squared distance lies in [r², (r+1)²].
        // With r = 1, all 27 cells have d² ≤ 3 ≤ 4, and only the origin (d² = 0 < 1) is removed,
        // leaving 26.
        int innerRadiusSquared = radius * radius;
        int outerRadiusSquared = (radius + 1) * (radius + 1);
        for (int i = -radius; i < radius + 1; i++)
        {
            for (int j = -radius; j < radius + 1; j++)
            {
                for (int k = -radius; k < radius + 1; k++)
                {
                    int distanceSquared = (i * i + j * j + k * k);
                    if (distanceSquared <= outerRadiusSquared)
                    {
                        vectors.Add(new Vector3Int(i, j, k));
                    }
                }
            }
        }
        // The second pass collects the cells strictly inside radius r so they can be removed from
        // the first set.
        for (int i = -radius; i < radius + 1; i++)
        {
            for (int j = -radius; j < radius + 1; j++)
            {
                for (int k = -radius; k < radius + 1; k++)
                {
                    int distanceSquared = (i * i + j * j + k * k);
                    if (distanceSquared < innerRadiusSquared)
                    {
                        minusHash.Add(new Vector3Int(i, j, k));
                    }
                }
            }
        }
        foreach (Vector3Int vector in minusHash)
        {
            vectors.Remove(vector);
        }
        Debug.Log(vectors.Count);
        return HashToArray(vectors);
    }

    /// <summary>
    /// creates an array from a sphere bomb of a given size
    /// </summary>
    private Vector3Int[] SphereBomb(int startLayer, int endLayer)
    {
        HashSet<Vector3Int> vectors = new HashSet<Vector3Int>();
        // Neighboring shells can share cells whose squared distance equals (r+1)². For example,
        // (2,2,1) with d² = 9 is in shells 2 and 3, so collecting into a HashSet stores it once.
        for (int i = startLayer; i < endLayer; i++)
        {
            if (i == 0)
            {
                continue;
            }
            Vector3Int[] sphere = SphereLayer(i);
            for (int j = 0; j < sphere.Length; j++)
            {
                vectors.Add(sphere[j]);
            }
        }
        return HashToArray(vectors);
    }
}
