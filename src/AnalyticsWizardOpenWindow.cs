/*
 * Lets UI code report which screen is open: each public method writes one Menu value into
 * currentMenu on the shared Analytics singleton, and the static Instance property finds or creates
 * the one component these calls can go through.
 */
using AnalyticsPack;
using UnityEngine;

public class AnalyticsWizardOpenWindow : MonoBehaviour
{
    private static AnalyticsWizardOpenWindow _instance;

    public static AnalyticsWizardOpenWindow Instance
    {
        get
        {
            // Unity's overloaded null check is also true for a destroyed component, so the cached
            // reference is looked up again after the old object goes away.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AnalyticsWizardOpenWindow>();
                // Only when no such component exists anywhere in the scene is a new GameObject
                // created to host one.
                if (_instance == null)
                {
                    _instance = new GameObject("_AUTO_AnalyticsWizardOpenWindow").AddComponent<AnalyticsWizardOpenWindow>();
                }
            }

            return _instance;
        }
    }

    [SerializeField]
    public Menu menu;

    public void MainMenu()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.MainMenu;
    }

    public void PauseWindow()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.PauseWindow;
    }

    public void WinWindow()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.WinWindow;
    }

    public void LoseWindow()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.LoseWindow;
    }

    public void ShopWindow()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.ShopWindow;
    }

    public void GameWindow()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.GameWindow;
    }

    public void NoMoneyWindow()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.NoMoneyWindow;
    }

    public void Levels()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.Levels;
    }

    public void SettingsWindow()
    {
        MonoSingleton<Analytics>.Instance.currentMenu = Menu.SettingsWindow;
    }
}
