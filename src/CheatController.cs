/*
 * Wires a cheat panel to three static events of zAIq9614NoKAM3744Q7000kzUzmYh: adding money,
 * clearing saved data and quitting, and winning by killing every Enemy. OnEnable and OnDisable
 * subscribe and unsubscribe in pairs, so the handlers run only while the component is enabled. The
 * cheat buttons start hidden and are shown only when that class's activeCheat flag is set.
 */
using UnityEngine;

public class CheatController : MonoBehaviour
{
    public GameObject btnOpen;
    public GameObject btnClose;

    public GameObject[] cheatButton;

    void OnEnable()
    {
        zAIq9614NoKAM3744Q7000kzUzmYh.OnAddMoney += AddMoney;
        zAIq9614NoKAM3744Q7000kzUzmYh.OnClearPrefs += DeleteSaves;
        zAIq9614NoKAM3744Q7000kzUzmYh.OnWinLevel += CheatWin;
    }

    void OnDisable()
    {
        zAIq9614NoKAM3744Q7000kzUzmYh.OnAddMoney -= AddMoney;
        zAIq9614NoKAM3744Q7000kzUzmYh.OnClearPrefs -= DeleteSaves;
        zAIq9614NoKAM3744Q7000kzUzmYh.OnWinLevel -= CheatWin;
    }

    // Use this for initialization
    void Awake()
    {
        CloseCheat();
    }

    private void AddMoney(int amount)
    {
        PoliceSniper.GameManager.instance.AddMoney(amount);
    }

    private void CheatWin()
    {
        // Calling Die on each found Enemy sets its hp to zero and moves it to the dead state.
        Enemy[] enemies = FindObjectsOfType<Enemy>();
        if (enemies != null)
        {
            foreach (var enemy in enemies)
            {
                enemy.Die();
            }
        }
    }

    private void DeleteSaves()
    {
        PlayerPrefs.DeleteAll(); 
        PlayerPrefs.Save();
        Application.Quit();
    }

    public void OpenCheat()
    {
        foreach (var cp in cheatButton)
        {
            cp.SetActive(zAIq9614NoKAM3744Q7000kzUzmYh.activeCheat);
        }

        btnOpen.SetActive(false);
        btnClose.SetActive(true);
    }

    public void CloseCheat()
    {
        foreach (var cp in cheatButton)
        {
            cp.SetActive(false);
        }

        btnOpen.SetActive(true);
        btnClose.SetActive(false);
    }

    public void CloseAll()
    {
        // турн офф все объекты. (Menu)
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < cheatButton.Length; i++)
            cheatButton[i].gameObject.SetActive(false);


        // все обнулить.
        zAIq9614NoKAM3744Q7000kzUzmYh.activeCheat = false;
        // Needs a zAIq9614NoKAM3744Q7000kzUzmYh component on this same object, or GetComponent
        // returns null here.
        GetComponent<zAIq9614NoKAM3744Q7000kzUzmYh>().countTrueClick = 0;
    }
}
