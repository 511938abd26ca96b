/*
 * Reads the active scene's build index in Awake, then loads the next build scene, wrapping to
 * index 0 after the last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour {

    int curScene;

    void Awake ()
    {
        curScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void NextScene ()
    {
        // With three scenes, index 2 wraps to 0.
        if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1)
        {             
            SceneManager.LoadScene(curScene + 1);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
}
