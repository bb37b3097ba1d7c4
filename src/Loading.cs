using UnityEngine;
using UnityEngine.SceneManagement;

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
