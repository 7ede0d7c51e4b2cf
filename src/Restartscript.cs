/*
 * Reloads the currently loaded scene when Restart is called, restarting the game.
 */
using UnityEngine;

public class Restartscript : MonoBehaviour {

    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
