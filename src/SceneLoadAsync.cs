using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadAsync : MonoBehaviour
{
    public int indexScene = 2;
	AsyncOperation loading;
	// Use this for initialization
	void Awake () {
		// Additive, so this scene stays loaded alongside the one at indexScene.
		loading = SceneManager.LoadSceneAsync(SceneUtility.GetScenePathByBuildIndex(indexScene), LoadSceneMode.Additive);
	}

    private IEnumerator Start()
    {
        // Once the load begun in Awake is done, makes the scene at indexScene the active scene.
        yield return loading;
        SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(indexScene));
    }
}
