/*
 * Loads the scene chosen in the inspector through SceneChanger when ChangeScene is called.
 */
using UnityEngine;
using TMPro;
public class LoadMine : MonoBehaviour
{
    [SerializeField] private SceneChanger.Scene scene;
    public void ChangeScene(){
        SceneChanger.SceneLoader(scene);
    }
}
