/*
 * Shows a timed notice that a bot of the given type died, with a fixed 50G penalty. Awake hides
 * it, ShowPenalty sets the text and the close time, and Update hides it once Time.time passes that
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PenaltyPanel : MonoBehaviour {
    float timeWhenClose;
    [SerializeField] Text penaltyText;
    [SerializeField] GameObject panel;
    [SerializeField] float showDuration = 3;

    private void Awake() {
        panel.SetActive(false);
    }
    public void ShowPenalty(string botType) {
        penaltyText.text = botType + " died" + "\nPenalty: " + "50" +"G";
        timeWhenClose = Time.time + showDuration;
        panel.SetActive(true);
    }

    private void Update() {
        if(Time.time > timeWhenClose) {
            panel.SetActive(false);
        }
    }
}
