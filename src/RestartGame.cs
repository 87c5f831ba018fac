/*
 * Reloads the scene at build index 0, resetting all scene state, when restartGame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartGame : MonoBehaviour {

    public void restartGame(){
        SceneManager.LoadScene(0);
    }
}
