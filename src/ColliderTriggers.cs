/*
 * Asset exposing two Collider callbacks, so add and remove events can go through one shared asset.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "ColliderTriggers", menuName = "Scriptable Objects/ColliderTriggers")]
public class ColliderTriggers : ScriptableObject
{
    public System.Action<Collider> RemoveTrigger;
    public System.Action<Collider> AddTrigger;
}
