using UnityEngine;

public class ObjectPoolsLoad : MonoBehaviour
{
    // Start is called before the first frame update
    [SerializeField] 
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
