// Stand-in for the hidden cheat switch (kept under its given name): its secret taps turn the
// cheats on, and each cheat button raises one event.
using System;
using UnityEngine;

public class zAIq9614NoKAM3744Q7000kzUzmYh : MonoBehaviour
{
    public static bool activeCheat;
    public static event Action<int> OnAddMoney;
    public static event Action OnClearPrefs;
    public static event Action OnWinLevel;

    public int countTrueClick;
    [SerializeField] private int clicksToOpen = 5;

    public void TrueClick()
    {
        if (++countTrueClick >= clicksToOpen) activeCheat = true;
    }

    public void AddMoney(int amount) => OnAddMoney?.Invoke(amount);
    public void ClearPrefs() => OnClearPrefs?.Invoke();
    public void WinLevel() => OnWinLevel?.Invoke();
}
