/*
 * Loads scenes by the name of an enum member, and the play button goes to the upgrades scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneChanger
{
    public enum Scene { StartScene, BlockScene, UpgradesScene}
    public static void SceneLoader(Scene scene)
    {
        // Each enum member's name must match a scene name in the build exactly, because ToString
        // supplies the name that is loaded.
        SceneManager.LoadScene(scene.ToString());
    }
}
public class SceneLoader : MonoBehaviour
{
    public void PlayButton()
    {
        SceneChanger.SceneLoader(SceneChanger.Scene.UpgradesScene);
    }
}
