using UnityEngine;
using UnityEngine.SceneManagement;

public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}

/// <summary>The loading scene's script: loads the scene that Loading.LoadScene asked for.</summary>
public class Loading : MonoBehaviour
{
    static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        SceneManager.LoadScene(loadingScene);
    }

    void Start()
    {
        SceneManager.LoadScene(nextScene);
    }
}

public static class ChangeScene
{
    public static void StartChange(string scene, int effect)
    {
        SceneManager.LoadScene(scene);
    }
}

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
