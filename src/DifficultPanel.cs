/*
 * Unlocks each difficulty button from a saved completion count of the difficulty below it, and
 * starts the game scene with the chosen difficulty.
 */
using Managers;
using UnityEngine;
using UnityEngine.UI;

public class DifficultPanel : MonoBehaviour
{
    [System.Serializable]
    public class DifficultPlate
    {
        public Button selectButtons;
        public GameObject CoverDifficultButtons;
        public int needToOpen;
        public Text currenttNeedToOpenText;
        public MissionController.Difficult diff;
    }

    [SerializeField]
    private DifficultPlate[] difficultPlates;

    void OnEnable()
    {
        LoadPrefs();
    }

    void LoadPrefs()
    {
        foreach (var plate in difficultPlates)
        {
            // The key uses the difficulty value minus one. With needToOpen 3 and a stored count of
            // 1, openTo is 2, so the button stays disabled behind its cover and the text asks for
            // 2 more completions.
            int lvl = PlayerPrefs.GetInt("completeLevelcount" + ((int) plate.diff-1), 0);
            var openTo = plate.needToOpen - lvl;
            plate.selectButtons.interactable = openTo <= 0;
            plate.CoverDifficultButtons.SetActive(!plate.selectButtons.interactable);
            plate.currenttNeedToOpenText.text = "Complete previos level " + openTo + " times";
        }
    }

    public void PlayDifficult(int dif)
    {
        PlayerPrefs.SetInt("SelectedDifficult", dif);
        LoadingManager.Instance.LoadSceneAsync("Game");
        AnalyticsWizardOpenWindow.Instance.Levels();
        AnalyticsWizard.Instance.TapPlayGame();
        AnalyticsWizardOpenWindow.Instance.GameWindow();
    }
}
