/*
 * Lays upgrade buttons out on a whole-number grid and reveals them outward from unlocked ones.
 * Start snaps each button's position, registers it in the shared upgradePos set and posToUpgrade
 * map, then shows or hides the button from SaveManager.instance.upgrades or startUnlocked.
 * CheckForUpgrades draws a connecting line to each active neighbour one unit away.
 * UnlockNextUpgrade also activates hidden neighbours and plays unlockAnim. Lines are kept unique
 * by their midpoint in the shared linesHash set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssignHashVectors : MonoBehaviour
{
    [SerializeField]
    private HashVectors upgradePos;
    [SerializeField]
    private PosToObj posToUpgrade;
    [SerializeField]
    private bool startUnlocked;
    [SerializeField]
    private string unlockAnim;
    ButtonPrice price;
    [SerializeField]
    private GameObject line;
    [SerializeField]
    private GameObjectParent parent;
    [SerializeField]
    private HashVectors linesHash;
    /// <summary>
    /// Together with starting, keeps OnEnable from recording the position before Start has run, or
    /// recording it more than once.
    /// </summary>
    bool added;
    bool starting;
    [HideInInspector]
    public Vector2 pos;

    private void Awake()
    {
        upgradePos.Value.Clear();
        starting = true;
        price = GetComponent<ButtonPrice>();
    }

    private void OnEnable()
    {
        if (starting)
            return;
        if (added)
            return;

        // Once Start has run, a later enable of a hidden button, such as the one UnlockPos
        // performs, records it with zero upgrades bought.
        SaveManager.instance.upgrades.Add(pos, 0);
        added = true;

        CheckForUpgrades();
    }

    void Start()
    {
        Vector2 currentPos = transform.position;
        // Rounds to whole units so the position matches exactly as a set and map key, e.g. (2.4,
        // -0.6) becomes (2, -1).
        currentPos = Snap(currentPos);
        transform.position = currentPos;
        upgradePos.Value.Add(currentPos);
        posToUpgrade.Value[currentPos] = gameObject;
        pos = currentPos;
        linesHash.Value.Clear();

        //enable button based off savemanager info and assign price
        if (SaveManager.instance.upgrades.ContainsKey(pos))
        {
            gameObject.SetActive(true);
            // A saved button restores its bought count, and its line check is deferred through
            // Check.
            price.upgradesBought = SaveManager.instance.upgrades[pos];
            StartCoroutine(Check());
            added = true;
            starting = false;
        }
        else if (startUnlocked)
        {
            gameObject.SetActive(true);
            added = true;
            starting = false;
        }
        else
        {
            gameObject.SetActive(false);
            starting = false;
        }
    }

    IEnumerator Check()
    {
        // Waiting one frame lets the other buttons run Start and register or activate themselves
        // before their neighbours are checked.
        yield return null;
        CheckForUpgrades();

    }


    public void CheckForUpgrades()
    {

        CheckUnlocked(pos, pos + Vector2.right);
        CheckUnlocked(pos, pos + Vector2.left);
        CheckUnlocked(pos, pos + Vector2.up);
        CheckUnlocked(pos, pos + Vector2.down);
    }
    public void UnlockNextUpgrade()
    {
        UnlockPos(pos, pos + Vector2.right);
        UnlockPos(pos, pos + Vector2.left);
        UnlockPos(pos, pos + Vector2.up);
        UnlockPos(pos, pos + Vector2.down);
    }

    void UnlockPos(Vector2 basePos, Vector2 pos)
    {
        pos = Snap(pos);
        if (!upgradePos.Value.Contains(pos))
            return;

        CreateLine(basePos, pos);


        // A neighbour that is already active only gets the connecting line.
        if (posToUpgrade.Value[pos].activeInHierarchy)
            return;

        posToUpgrade.Value[pos].SetActive(true);
        posToUpgrade.Value[pos].GetComponent<Animator>().Play(unlockAnim);
    }

    void CheckUnlocked(Vector2 basePos, Vector2 pos)
    {
        Vector2 newPos = Snap(pos);
        if (!upgradePos.Value.Contains(newPos))
            return;

        if (!posToUpgrade.Value[newPos].activeInHierarchy)
            return;


        CreateLine(basePos, pos);
    }

    Vector2 Snap(Vector2 pos)
    {
        return new Vector2(Mathf.Round(pos.x), Mathf.Round(pos.y));
    }

    void CreateLine(Vector2 start, Vector2 end)
    {
        float zRot = 0;
        // The line sits halfway between the two cells: start (2,3) and end (3,3) give Snap(5,6)/2
        // = (2.5,3).
        Vector2 newPos = Snap(start + end) / 2;

        if (linesHash.Value.Contains(newPos))
            return;

        // Equal x means a vertical link, so the line is rotated 90 degrees, while equal y keeps it
        // at 0.
        if (start.x == end.x)
            zRot = 90;
        if (start.y == end.y)
            zRot = 0;

        Instantiate(line, newPos, Quaternion.Euler(0, 0, zRot), parent.Value.transform);
        linesHash.Value.Add(newPos);
    }
}
