// Stand-in for the analytics service (AnalyticsPack), which can't be had here: it keeps the
// current window and writes each event to the log.
using UnityEngine;

namespace AnalyticsPack
{
    public enum Menu { MainMenu, PauseWindow, WinWindow, LoseWindow, ShopWindow, GameWindow, NoMoneyWindow, Levels, SettingsWindow }

    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        static T instance;

        /// <summary>Found in the scene, or made on a new GameObject that outlasts scene loads, on first use.</summary>
        public static T Instance
        {
            get
            {
                if (!instance) instance = FindObjectOfType<T>();
                if (!instance) DontDestroyOnLoad(instance = new GameObject(typeof(T).Name).AddComponent<T>());
                return instance;
            }
        }
    }

    public class Analytics : MonoSingleton<Analytics>
    {
        public Menu currentMenu;

        public void SendEvent(string name, Menu window, params object[] values) =>
            Debug.Log("Analytics: " + name + "(" + string.Join(", ", values) + ") in " + window);
    }
}
