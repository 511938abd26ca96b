using AnalyticsPack;
using UnityEngine;

public class AnalyticsWizard : MonoBehaviour
{
    private static AnalyticsWizard _instance;

    /// <summary>
    /// Found in the scene or made on first use, as AnalyticsWizardOpenWindow.Instance is.
    /// </summary>
    public static AnalyticsWizard Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AnalyticsWizard>();
                if (_instance == null)
                {
                    _instance = new GameObject("_AUTO_AnalyticsWizard").AddComponent<AnalyticsWizard>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Each event goes out with its values and the window that is current on the Analytics singleton.
    /// </summary>
    private void Send(string eventName, params object[] values)
    {
        MonoSingleton<Analytics>.Instance.SendEvent(eventName, MonoSingleton<Analytics>.Instance.currentMenu, values);
    }

    public void StartLevel(int mode, int level) { Send("StartLevel", mode, level); }

    public void WinLevel(int level) { Send("WinLevel", level); }

    public void LoseLevel(int level) { Send("LoseLevel", level); }

    public void TapPlayGame() { Send("TapPlayGame"); }

    public void TapShop() { Send("TapShop"); }

    public void NoMoney() { Send("NoMoney"); }

    public void BuyItem(int type, int id) { Send("BuyItem", type, id); }

    public void BuyUpgrade(int type, int id, float progress) { Send("BuyUpgrade", type, id, progress); }

    public void Reward(int type) { Send("Reward", type); }

    public void CompleteReward(int type) { Send("CompleteReward", type); }
}
