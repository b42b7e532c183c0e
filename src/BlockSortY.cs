/*
 * Sets a sprite's draw order from the block's position in blockToPos: order = round(y * -4) +
 * (int)(z * -1000). For example, y = 2 and z = 1 give -8 - 1000 = -1008, so higher blocks and
 * those further along z sort behind.
 */
using UnityEngine;

public class BlockSortY : MonoBehaviour
{
    [SerializeField]
    private BlockToPos blockToPos;
    SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        int order = Mathf.RoundToInt(blockToPos.Value[gameObject].y * -4) + (int)(blockToPos.Value[gameObject].z * -1000);
        spriteRenderer.sortingOrder = order;
    }

}
