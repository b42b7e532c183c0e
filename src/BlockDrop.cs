/*
 * Holds the ore a block carries, or none. Create stores it and shows its sprite, and OnKilled adds
 * ore.oreDrop to the ore's value and, while the ore is still locked, unlocks it and its
 * unlockables.
 */
using UnityEngine;
using UnityEngine.Events;

public class BlockDrop : MonoBehaviour
{
    FloatHolder ore;

    [SerializeField]
    SpriteRenderer sprite;
    [SerializeField]
    private SupportBlockScript supportBlockScript;
    [SerializeField]
    FloatHolder gold;

    public void Create(FloatHolder ore)
    {
        // A null ore clears and hides the sprite, which makes OnKilled do nothing.
        if(ore == null)
        {
            this.ore = null;
            sprite.sprite = null;
            sprite.gameObject.SetActive(false);
            return;
        }

        this.ore = ore;
        sprite.sprite = ore.blockSprite;
        sprite.gameObject.SetActive(true);
    }

    public void OnKilled()
    {
        if (ore == null)
            return;

        ore.ChangeValue(ore.oreDrop);

        if(!ore.unlocked)
        {
            ore.UnlockItem();
            ore.UnlockUnlockables();

        }

    }

    public FloatHolder ReturnOre()
    {
        return ore;
    }




}
