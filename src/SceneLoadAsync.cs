using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadAsync : MonoBehaviour
{
    public int indexScene = 2;
	// Use this for initialization
	void Awake () {
		// Additive, so this scene stays loaded alongside the one at indexScene.
		SceneManager.LoadSceneAsync(SceneUtility.GetScenePathByBuildIndex(indexScene), LoadSceneMode.Additive);
	}

    private void Start()
    {
        // Makes the scene at indexScene the active scene.
        SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(indexScene));
    }
}
