/*
 * Sets the sprite's sorting order once, from the block position stored for this object.
 */
using UnityEngine;

public class SortYPos : MonoBehaviour
{
    [SerializeField] private BlockToPos blockToPos;
    private SpriteRenderer spriteRenderer;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Lower orders draw first. For example, y 2 and z 1 give -8 + -1000 = -1008, so z
        // outweighs y, and y orders sprites that share the same z.
        int order = Mathf.RoundToInt(blockToPos.Value[gameObject].y * -4) + (int)(blockToPos.Value[gameObject].z * -1000);
        spriteRenderer.sortingOrder = order;
    }
}
