using UnityEngine;

/// <summary>
/// Holds the pick time and animator references assigned in the Inspector.
/// </summary>
public class PickAnim : MonoBehaviour
{
    [SerializeField] FloatHolder pickTime;
    [SerializeField] Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
