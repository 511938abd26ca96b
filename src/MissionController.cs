/*
 * Runs one mission: reads the chosen difficulty from PlayerPrefs, spawns terrorists, SWAT and
 * hostages through BotGenerator in counts set per difficulty, and tracks kills as bots report them
 * through the On...Down methods. Other code reaches it through the static instance set in Awake.
 * Killing all terrorists, or losing all SWAT or all hostages, starts a countdown of timeWinLose
 * seconds. When it ends, Update pays the reward and reports a win to GameManager if isWin is set,
 * and reports a loss otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PoliceSniper;

public class MissionController : MonoBehaviour {
	public static MissionController instance;

	[SerializeField] private Text terroristAliveText;
	[SerializeField] private Text swatAliveText;

	private BotGenerator botGenerator;

	[SerializeField] private Tutorial tutorial;
#region Instance values

	public int terroristCount;
	public int terroristsKilled;
	public int hostagesCount;
	public int hostagesKilled;
	public int swatCount;
	public int swatKilled;

	private bool isWin;

	public float timeWinLose;
	private float timerWinLose;

	public enum Difficult {
		tutorial,
		easy,
		medium,
		hard,
	}

	public Difficult curMissionDifficult = Difficult.easy;
#endregion

#region rewards &difficults

	[SerializeField]
	private int[] rewardsForDifficult = new int[4] { 100, 100, 200 , 300 };

    [SerializeField]
    private int[] terroristsCountPerDifficult = new int[4] { 3, 4, 6, 8 };

    [SerializeField]
    private int[] hostagesCountPerDifficult = new int[4] { 3, 4, 6, 8 };

    [SerializeField]
    private int[] swatCountPerDifficult = new int[4] { 1, 2, 3, 4 };
#endregion

    private void Awake()
    {
		instance = this;
    }

    private void Start()
    {
        // LoadPrefs must run before SpawnMission, which indexes the per-difficulty arrays by the
        // difficulty it sets, and BotGenerator must be found before spawning.
        LoadPrefs();
        botGenerator = FindObjectOfType<BotGenerator>();
        SpawnMission();
		AnalyticsWizard.Instance.StartLevel(1, PlayerPrefs.GetInt("SelectedDifficult", 0) + 1);
    }

    private void LoadPrefs()
    {
        // A stored value outside 0 to 3 leaves curMissionDifficult unchanged.
        switch (PlayerPrefs.GetInt("SelectedDifficult", 0))
        {
			case 0:
				curMissionDifficult = Difficult.tutorial;
			break;

			case 1:
                curMissionDifficult = Difficult.easy;
                break;
            case 2:
                curMissionDifficult = Difficult.medium;
                break;
            case 3:
                curMissionDifficult = Difficult.hard;
                break;
        }
    }

    public void SpawnMission() {
        terroristCount = terroristsCountPerDifficult[(int)curMissionDifficult];
        hostagesCount = hostagesCountPerDifficult[(int)curMissionDifficult];
        swatCount = swatCountPerDifficult[(int)curMissionDifficult];

        // Example: medium gives 6 terrorists, and Range(0, 4) returns 0 to 3, so 3 to 6 are placed
        // as start spawns and the rest as later spawns.
        int terroristAdds = UnityEngine.Random.Range(0, (terroristCount / 2) + 1); //Сразу игрок не видит всех террористов в здании. +1 на округление 
        botGenerator.SpawnBotsInBuilding(terroristCount - terroristAdds, BotGenerator.BotType.terrorist,BotGenerator.SpawnType.startSpawn); //Терроористы, которые видны игроку на началу
        botGenerator.SpawnBotsInBuilding(terroristAdds, BotGenerator.BotType.terrorist, BotGenerator.SpawnType.addSpawn);
        botGenerator.SpawnBotsInBuilding(swatCount, BotGenerator.BotType.swat, BotGenerator.SpawnType.addSpawn);
        botGenerator.SpawnBotsInBuilding(hostagesCount, BotGenerator.BotType.hostages, BotGenerator.SpawnType.startSpawn);
			
		if (isTutorial() == false) {
			botGenerator.SetSwatMax (swatCountPerDifficult [(int)curMissionDifficult]);
		} else {
			// The tutorial sets a SWAT limit of 0 and shows tutorial step 0 at once.
			botGenerator.SetSwatMax (0);
			Tutorial.instance.ShowTutorial (0);
		}

		// The terrorist label counts kills up, and the SWAT label counts survivors down.
		terroristAliveText.text = (terroristsKilled).ToString() + "/" + terroristCount.ToString() + "\nTerrorist's";
		swatAliveText.text = (swatCount - swatKilled).ToString() + "/" + swatCount.ToString() + "\nSwat's";

        // Marks once for each non-tutorial difficulty that a mission at that level has been
        // started.
        if (curMissionDifficult != Difficult.tutorial && PlayerPrefs.GetInt("StartMissionWithLevel" + (int)curMissionDifficult, 0) == 0)
        {
            PlayerPrefs.SetInt("StartMissionWithLevel" + (int)curMissionDifficult, 1);
        }
    }

    public void OnSwatDown()
    {
		swatKilled++;
		swatAliveText.text = (swatCount - swatKilled).ToString() + "/" + swatCount.ToString() + "\nSwat's";
		// Reaching zero survivors starts the countdown, and isWin decides the result when it runs
		// out.
		if ((swatCount - swatKilled) == 0) {
			timerWinLose = timeWinLose;
			Debug.Log ("Проиграл,все сваты убиты");

		}
    }

	public void OnTerroristDown()
    {
        // Step 1 appears only on the first kill, because the check runs before the increment.
        if (isTutorial() && terroristsKilled == 0)
        {
            tutorial.ShowTutorial(1);
        }

		terroristsKilled++;
		terroristAliveText.text = (terroristsKilled).ToString() + "/" + terroristCount.ToString() + "\nTerrorist's";

        // A loss countdown already running is not turned into a win.
        if ((terroristCount - terroristsKilled) == 0 && timerWinLose <= 0) {
			timerWinLose = timeWinLose;
			isWin = true;
		}
    }

    private void Update()
    {
        // timeWinLose must be above zero for this to run; the inner block runs once, on the frame
        // the timer crosses zero.
        if (timerWinLose > 0)
        {
            timerWinLose -= Time.deltaTime;
            if (timerWinLose <= 0)
            {
                if (isWin)
                {
                    // Example: a medium win pays rewardsForDifficult[2], which is 200, and adds
                    // one to completeLevelcount2.
                    GameManager.instance.EarnMoney(rewardsForDifficult[(int)curMissionDifficult]);
                    GameManager.instance.WinGame();
                    if (isTutorial())
                    {
                        PlayerPrefs.SetInt("tutorCompleted", 1);
                    }
                    
                    var levelCompleteCount = PlayerPrefs.GetInt("completeLevelcount" + ((int)curMissionDifficult).ToString(),0);
                    PlayerPrefs.SetInt("completeLevelcount" + ((int)curMissionDifficult).ToString(),levelCompleteCount + 1);
                }
                else
                {
                    GameManager.instance.LoseGame();
                }
            }
        }
    }

    public void OpenLevel() {
        // Sets the completion count of all four difficulties to 10.
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetInt("completeLevelcount" + i.ToString(), 10);
        }
    }

    public void OnHostageDown()
    {
        hostagesKilled++;

        // Losing the last hostage starts the same countdown as OnSwatDown.
        if ((hostagesCount - hostagesKilled) == 0) {
            timerWinLose = timeWinLose;
            Debug.Log ("Проиграл,все заложники убиты");
        }
    }

    public bool isTutorial()
    {
        return curMissionDifficult == Difficult.tutorial;
    }
}
