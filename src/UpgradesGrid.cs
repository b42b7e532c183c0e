/*
 * Empty component; ExecuteInEditMode would let its code run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpgradesGrid : MonoBehaviour
{
}
