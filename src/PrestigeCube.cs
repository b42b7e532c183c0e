using UnityEngine;

//gives the miner a cube
public class PrestigeCube : MonoBehaviour
{
    [SerializeField] private FactoryData minerData;

    public void AssignCube()
    {
    }

    public void DeAssignCube()
    {

    }
}
