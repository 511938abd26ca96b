/*
 * Loads scenes asynchronously by name, by build index or by reloading the active scene, each time
 * resetting Time.timeScale to 1 and showing an optional loading panel.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

namespace Managers
{
    public class LoadingManager : MonoBehaviour
    {
        private static LoadingManager instance;
        public static LoadingManager Instance
        {
            // Found lazily in the open scenes; OnDestroy clears it, so the next access searches
            // again instead of keeping a destroyed object.
            get { if (instance == null) { instance = FindObjectOfType<LoadingManager>(); } return instance; }
        }

        [SerializeField] private GameObject loadingPanel;

        private void OnDestroy()
        {
            instance = null;
        }

        public void LoadSceneAsync(string scene_name)
        {
            // Time.timeScale is global and survives scene loads, so a paused game would stay
            // paused otherwise.
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync(scene_name, LoadSceneMode.Single);
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }

        public void LoadSceneAsync(int buildIndex)
        {
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync(buildIndex, LoadSceneMode.Single);
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }

		public void ReloadScene()
		{
			// Reloads the current scene by its build index, with the time scale reset as above.
			Time.timeScale = 1;
			SceneManager.LoadSceneAsync (SceneManager.GetActiveScene ().buildIndex, LoadSceneMode.Single);
			if (loadingPanel != null)
			{
				loadingPanel.SetActive(true);
			}
		}
    }
}
