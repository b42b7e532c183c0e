/*
 * Keeps the camera position and zoom across scenes through SaveManager: Start restores both
 * values, and OnDestroy writes them back. A static instance is set only when none exists yet.
 */
using UnityEngine;

public class CameraSaveScript : MonoBehaviour
{
    [SerializeField] private Transform camTrans;
    [SerializeField] private Camera cam;
    public static CameraSaveScript instance;
    void Start()
    {
       if(instance == null)
       {
        instance = this;
       }
        ArrangeCam();
    }

    /// <summary>
    /// Public so other code can restore the saved view again after Start.
    /// </summary>
    public void ArrangeCam()
    {
        camTrans.position = SaveManager.instance.cameraSave;
        cam.orthographicSize = SaveManager.instance.cameraZoom;

    }

    void OnDestroy()
    {
        // Saving here means the stored view is whatever the camera showed when it was torn down.
        SaveManager.instance.cameraSave = camTrans.position;
        SaveManager.instance.cameraZoom = cam.orthographicSize;
        // The instance is cleared even when this object was not the registered one.
        if(instance != null)
        {
            instance = null;
        }

    }
}
