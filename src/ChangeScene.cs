/*
 * Loads the named scene at once; the effect argument is ignored.
 */
using UnityEngine.SceneManagement;

public static class ChangeScene
{
    public static void StartChange(string scene, int effect)
    {
        SceneManager.LoadScene(scene);
    }
}
