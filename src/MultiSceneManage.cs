/*
 * Shared instance that loads scenes additively, keeping the scenes already open instead of
 * replacing them.
 */
using UnityEngine.SceneManagement;

public class MultiSceneManage
{
    private static readonly MultiSceneManage single = new MultiSceneManage();

    public static MultiSceneManage GetSingle()
    {
        return single;
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }
}
