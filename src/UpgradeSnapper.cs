/*
 * In the editor only, snaps the object to whole units on each update, with z set to 0. For
 * example, (2.7, -0.3) becomes (2, -1).
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpgradeSnapper : MonoBehaviour
{
    [SerializeField] ListGameObj upgrades;

    bool added;

    // Update is called once per frame
    void Update()
    {
        if (Application.isPlaying)
            return;

        

        Vector2 pos = new Vector2(Mathf.Floor(transform.position.x), Mathf.Floor(transform.position.y));
        transform.position = pos;
    }
}
