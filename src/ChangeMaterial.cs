/*
 * Applies tex as the main texture once at Start, through r.material, which gives this renderer its
 * own material copy.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{
    [SerializeField]
    private Renderer r;

    [SerializeField]
    private Texture tex;

    private void Start()
    {
        r.material.SetTexture("_MainTex", tex);
    }
}
