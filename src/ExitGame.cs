/*
 * Handles an exit prompt: Yes quits the application, No destroys the prompt object, and a third
 * button opens the more-games panel.
 */
using UnityEngine;
using WelbeVel.Common;
using WelbeVel.MoreGames;
using WelbeVel.TMS;

public class ExitGame : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}

    public void Yes()
    {
        UnityEngine.Application.Quit();
        Debug.Log ("Application.Quit ();");
    }

    public void No()
    {
        Destroy(gameObject);
    }

    public void ShowMoreGame()
    {
        MoreGamesManager.GetInstance().Show();
    }
}
