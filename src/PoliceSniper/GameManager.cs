/*
 * Holds the saved money total, the money earned during a mission and the screen state of the game,
 * as a scene singleton. Money lives in PlayerPrefs under "money" and is written on every change.
 * Mission earnings collected through EarnMoney are added to it only at a win or a loss, and only
 * when positive. SetGameState shows the panels matching the new state and reports it to analytics.
 * Win, lose and pause stop time, so each path back to play or to a scene load sets Time.timeScale
 * to 1 first.
 */
using System;
using Managers;
using UnityEngine;
using UnityEngine.UI;

namespace PoliceSniper
{
    public class GameManager : MonoBehaviour
    {
        public GameState state;
        public Panel[] panels;

        public static GameManager instance;

        [SerializeField] private int adsVerisonStartMoney;

        [SerializeField] private int amazonVersionStartMoney = 10000;

        [SerializeField] private int money;

        private int earnedMoney;

        [SerializeField] private Text[] earnedMoneyCountTexts;
        [SerializeField] private Text[] moneyTexts;
        private float startTime;

        void Awake()
        {
            startTime = Time.time;
            instance = this;
            // With no saved value, the starting money is adsVerisonStartMoney.
            money = PlayerPrefs.GetInt("money", adsVerisonStartMoney);
            RefreshMoneyTexts();
        }

        void Start()
        {
            // The flag that OpenShop stores makes the menu open on the shop, once.
            if (PlayerPrefs.GetInt("OpenShop", 0) == 1)
            {
                PlayerPrefs.SetInt("OpenShop", 0);
                SetGameState(GameState.Shop);
            }
        }

        public void AddMoney(int amount)
        {
            money += amount;
            PlayerPrefs.SetInt("money", money);
            RefreshMoneyTexts();
        }

        public void RewardMoney()
        {
            AddMoney((int)zop57233564n408BzCAXhd.GetDelay("reward1", false));
        }

        /// <summary>
        /// Penalties arrive as negative amounts. The total is not saved, so leaving the scene
        /// without a win or a loss drops it.
        /// </summary>
        public void EarnMoney(int amount)
        {
            earnedMoney += amount;
        }

        /// <summary>
        /// Only a test, since SpentMoney does not check the balance itself; money 100 and amount
        /// 100 give true.
        /// </summary>
        public bool CheckMoney(int amount)
        {
            return money >= amount;
        }

        public void SpentMoney(int amount)
        {
            money -= amount;
            PlayerPrefs.SetInt("money", money);
            RefreshMoneyTexts();
        }

        void RefreshMoneyTexts()
        {
            for (int i = 0; i < moneyTexts.Length; i++)
            {
                if (moneyTexts[i] != null) moneyTexts[i].text = money.ToString();
            }
        }

        void RefreshEarnedMoneyTexts()
        {
            for (int i = 0; i < earnedMoneyCountTexts.Length; i++)
            {
                if (earnedMoneyCountTexts[i] != null)
                {
                    // A net loss shows as 0, so earnings of -20 display "0".
                    if (earnedMoney > 0)
                    {
                        earnedMoneyCountTexts[i].text = earnedMoney.ToString();
                    }
                    else
                    {
                        earnedMoneyCountTexts[i].text = "0";
                    }
                }
            }
        }

        public void RestartLevel()
        {
            // Time.timeScale is global and outlives scene loads, so it is reset here after a
            // pause, win or loss has frozen it.
            Time.timeScale = 1f;
            LoadingManager.Instance.ReloadScene();
        }

        public void GenerateNewMission()
        {
            // In the tutorial, the next mission is set to difficulty 1.
            if (MissionController.instance.isTutorial())
            {
                PlayerPrefs.SetInt("SelectedDifficult", 1);
            }

            Time.timeScale = 1f;
            LoadingManager.Instance.ReloadScene();
        }

        public void MainMenu()
        {
            Time.timeScale = 1f;
            LoadingManager.Instance.LoadSceneAsync(0);
        }

        public void ResumeGame()
        {
            Time.timeScale = 1f;
            SetGameState(GameState.Game);
            
        }


        public void LoseGame()
        {
            // A negative total is dropped, not charged: a reward of 30 and a hostage penalty of 50
            // give -20, and money stays as it was.
            if (earnedMoney > 0)
            {
                AddMoney(earnedMoney);
            }

            Time.timeScale = 0f;
            SetGameState(GameState.Lose);
            // The analytics level is the difficulty plus 1. With no stored difficulty the mission is
            // the tutorial, which reports 1.
            AnalyticsWizard.Instance.LoseLevel(PlayerPrefs.GetInt("SelectedDifficult", 0) + 1);
        }

        /// <summary>
        /// The stored flag survives the load of scene 0, whose GameManager.Start reads and clears
        /// it.
        /// </summary>
        public void OpenShop()
        {
            PlayerPrefs.SetInt("OpenShop", 1); 
            MainMenu();
        }
        
        public void OpenDifficultPanel()
        {
           
            SetGameState(GameState.DifficultSelect);
        }

        public void ClearPrefs()
        {
            // This also removes the saved money, so after the reload Awake starts again from
            // adsVerisonStartMoney.
            PlayerPrefs.DeleteAll(); 
            LoadingManager.Instance.ReloadScene();
            
        }

        public void TryReturnToGame()
        {
            // Only the bullet camera states return to Game and restart time. In any other listed
            // state the call does nothing, and a value outside the enum throws.
            switch (state)
            {
                case GameState.Game:
                    break;
                case GameState.Pause:
                    break;
                case GameState.Shop:
                    break;
                case GameState.Win:
                    break;
                case GameState.Lose:
                    break;
                case GameState.BulletFollow:
                    SetGameState(GameState.Game);
                    Time.timeScale = 1;
                    break;
                case GameState.SmartBullet:
                    SetGameState(GameState.Game);
                    Time.timeScale = 1;
                    break;
                case GameState.DifficultSelect:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void WinGame()
        {
            // The earned text is filled before the money is credited.
            RefreshEarnedMoneyTexts();
            if (earnedMoney > 0)
            {
                AddMoney(earnedMoney);
            }

            Time.timeScale = 0f;
            SetGameState(GameState.Win);
            AnalyticsWizard.Instance.WinLevel(PlayerPrefs.GetInt("SelectedDifficult", 0) + 1);
        }

        public void SmartBulletScreen()
        {
            SetGameState(GameState.SmartBullet);
        }

        public void BulletFollowScreen()
        {
            SetGameState(GameState.BulletFollow);
        }


        public void PauseGame()
        {
            Time.timeScale = 0f;
            SetGameState(GameState.Pause);
        }

        /// <summary>
        /// An object listed in several panels ends with the setting of the last such panel in the
        /// array. DifficultSelect, BulletFollow and SmartBullet send no window event.
        /// </summary>
        public void SetGameState(GameState _state)
        {
            state = _state;

            foreach (var panel in panels)
            {
                foreach (var panelObject in panel.gameObjects)
                {
                    if (panelObject != null) panelObject.SetActive(panel.state == state);
                }
            }

            switch (_state)
            {
                case GameState.Game:
                    AnalyticsWizardOpenWindow.Instance.GameWindow();
                    break;
                case GameState.Lose:
                    AnalyticsWizardOpenWindow.Instance.LoseWindow();
                    break;
                case GameState.Pause:
                    AnalyticsWizardOpenWindow.Instance.PauseWindow();
                    break;
                case GameState.Shop:
                    AnalyticsWizardOpenWindow.Instance.ShopWindow();
                    break;
                case GameState.Win:
                    AnalyticsWizardOpenWindow.Instance.WinWindow();
                    break;
            }
        }

        [Serializable]
        public class Panel
        {
            public GameState state;
            public GameObject[] gameObjects;
            public Vector2 initialSize;
        }

        public enum GameState
        {
            Game,
            Pause,
            Shop,
            DifficultSelect,
            Win,
            Lose,
            BulletFollow,
            SmartBullet
        }
    }
}
