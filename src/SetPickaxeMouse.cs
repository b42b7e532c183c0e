/*
 * Moves this object to the mouse's screen position every frame with the system cursor hidden, and
 * shows the cursor again when the object is destroyed.
 */
using UnityEngine;

public class SetPickaxeMouse : MonoBehaviour
{
    void Update()
    {
        Vector3 position = Input.mousePosition;
        Cursor.visible = false;

        transform.position = position;
    }

    private void OnDestroy()
    {
        Cursor.visible = true;
    }
}
