/*
 * Reloads the currently loaded scene when ClickRestart is called, restarting the game.
 */
using UnityEngine;

public class Restart : MonoBehaviour {

    public void ClickRestart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
