using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public static Tutorial instance;

    [SerializeField]
    private GameObject[] steps;

    private List<int> showedSteps = new List<int>();

    private void Awake() { instance = this; }

    /// <summary>
    /// Shows the panel of this step only, and remembers the step as shown.
    /// </summary>
    public void ShowTutorial(int step)
    {
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].SetActive(i == step);
        }

        showedSteps.Add(step);
    }

    public bool isTutorialAlreadyShowed(int step)
    {
        return showedSteps.Contains(step);
    }
}
