/*
 * Loads scenes by build index through Play, advances game time with "wait" commands and calls
 * methods with "tap" commands naming a target, a method and any argument, then checks shown
 * objects, texts, PlayerPrefs, Time.timeScale and the Log. Some tests write PlayerPrefs directly
 * between steps to reach a state without playing to it.
 */
using System.Linq;
using AnalyticsPack;
using DigitalOpus.MB.Core;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;
using Type = BotGenerator.BotType;

public class GameTests
{
    [Fact]
    public void MissionStartsWithTheDifficultysBots()
    {
        Load(1, 2);
        // Terrorists reads killed over total (one death turns 0/3 into 1/3), while Swats reads
        // alive over total (one death turns 2/2 into 1/2).
        Assert.Equal("0/6\nTerrorist's", Text("Terrorists"));
        Assert.Equal("3/3\nSwat's", Text("Swats"));
        Assert.Equal(6, Bots(Type.terrorist).Length);
        Assert.Equal(6, All<Hostage>().Length);
        Assert.Equal(3, BotController.instance.GetBots(Bots(Type.terrorist)[0]).Count);
        Assert.Equal(1, PlayerPrefs.GetInt("StartMissionWithLevel2"));
        Assert.Contains("StartLevel(1, 3)", Log);
        Assert.False(Tutorial.instance.isTutorialAlreadyShowed(0));

        // Tutorial 0 is marked shown after Load(1, 0) but not after Load(1, 2), and this load
        // leaves StartMissionWithLevel0 at 0.
        Load(1, 0);
        Assert.True(Tutorial.instance.isTutorialAlreadyShowed(0));
        Assert.Equal(0, PlayerPrefs.GetInt("StartMissionWithLevel0"));
    }

    [Fact]
    public void TerroristsDownWinTheTutorial()
    {
        Load(1, 0);
        var terrorists = Bots(Type.terrorist);
        terrorists[0].Die();
        Assert.Equal("1/3\nTerrorist's", Text("Terrorists"));
        Assert.True(Shown("Tutorial1"));
        // The first terrorist dies a second time in this loop; the win window then appears about
        // three seconds after the last death, absent at 2.9 s and shown by 3.1 s.
        foreach (var terrorist in terrorists) terrorist.Die();
        Do("wait 2.9");
        Assert.False(Shown("Win"));
        Do("wait 0.2");
        Assert.True(Shown("Win") && !Shown("HUD"));
        Assert.Equal("400", Text("WinEarned"));
        Assert.Equal(900, PlayerPrefs.GetInt("money"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("completeLevelcount0"));
        Assert.Equal(1, PlayerPrefs.GetInt("tutorCompleted"));
        Assert.Contains("WinLevel(1) in WinWindow", Log);
    }

    [Fact]
    public void SwatDownCostsAndAllDownLoses()
    {
        Load(1);
        var swats = Bots(Type.swat);
        Bots(Type.terrorist)[0].Die();
        Bots(Type.terrorist)[1].Die();
        // A swat death shows a 50G notice that hides within 3.1 s; losing both swats loses the
        // mission even with every terrorist down.
        swats[0].Die();
        Assert.Equal("Swat died\nPenalty: 50G", Text("PenaltyText"));
        Assert.Equal("1/2\nSwat's", Text("Swats"));
        Do("wait 3.1");
        Assert.False(Shown("PenaltyText"));
        swats[1].Die();
        foreach (var terrorist in Bots(Type.terrorist)) terrorist.Die();
        Do("wait 3.1");
        Assert.True(Shown("Lose") && !Shown("Win"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(800, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void GameScreensSetStateAndTime()
    {
        Load(1);
        Do("tap GameManager PauseGame");
        // Pause stops time and records PauseWindow as the analytics menu; Resume sets timeScale
        // back to 1.
        Assert.True(Shown("Pause") && !Shown("HUD") && Time.timeScale == 0);
        Assert.Equal(Menu.PauseWindow, MonoSingleton<Analytics>.Instance.currentMenu);
        Do("tap GameManager ResumeGame");
        Assert.True(Shown("HUD") && !Shown("Pause") && Time.timeScale == 1);
        Do("tap GameManager BulletFollowScreen", "tap GameManager TryReturnToGame");
        Assert.True(Shown("HUD") && !Shown("BulletFollow"));
        Do("tap GameManager SmartBulletScreen");
        Assert.True(Shown("SmartBullet") && !Shown("HUD"));
        Do("tap GameManager OpenDifficultPanel");
        Assert.True(Shown("Difficult") && !Shown("SmartBullet"));
        // ClearPrefs resets SelectedDifficult and reloads the mission with three terrorists, not
        // the four that Load(1) gives.
        Do("tap GameManager ClearPrefs", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedDifficult", 0));
        Assert.Equal("0/3\nTerrorist's", Text("Terrorists"));
        Do("tap GameManager MainMenu", "wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void NewMissionAfterATutorialIsEasy()
    {
        Load(1, 0);
        // After the Load(1, 0) mission a new mission has four terrorists; a second one stores
        // SelectedDifficult 1, and a restart keeps four.
        Do("tap GameManager GenerateNewMission", "wait 0.1");
        Assert.Equal("0/4\nTerrorist's", Text("Terrorists"));
        Do("tap GameManager GenerateNewMission", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedDifficult"));
        Do("tap GameManager RestartLevel", "wait 0.1");
        Assert.Equal("0/4\nTerrorist's", Text("Terrorists"));
    }

    [Fact]
    public void RewardedVideoPaysTheRemoteReward()
    {
        Load(0);
        Do("tap RewardButton Press");
        Assert.Equal("600", Text("Money"));
        Assert.Contains("Reward(1)", Log);
        Assert.Contains("CompleteReward(1)", Log);
    }

    [Fact]
    public void CheatsWorkOnlyAfterTheSwitch()
    {
        var quit = false;
        // Application.quitting is static, so this handler stays attached after the test; it
        // records the Quit that CheatClear causes.
        Application.quitting += () => quit = true;
        Load(1);
        // Cheat buttons stay hidden until five TrueClick taps; then CheatMoney brings money to
        // 1500 and CheatWin marks all four terrorists down.
        Do("tap Cheats OpenCheat");
        Assert.False(Shown("CheatMoney"));
        for (var i = 0; i < 5; i++) Do("tap Cheats TrueClick");
        Do("tap Cheats OpenCheat", "tap CheatMoney Press");
        Assert.Equal(1500, PlayerPrefs.GetInt("money"));
        Do("tap CheatWin Press");
        Assert.Equal("4/4\nTerrorist's", Text("Terrorists"));
        Do("tap Cheats CloseCheat");
        Assert.False(Shown("CheatWin"));
        // CheatClear quits and wipes money; CloseAll switches cheats off again, so OpenCheat then
        // shows nothing.
        Do("tap Cheats OpenCheat", "tap CheatClear Press");
        Assert.True(quit);
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Do("tap Cheats CloseAll", "tap Cheats OpenCheat");
        Assert.False(zAIq9614NoKAM3744Q7000kzUzmYh.activeCheat || Shown("CheatOpen"));
    }

    [Fact]
    public void DifficultyPlatesOpenWithProgress()
    {
        Load(0);
        // One recorded completion uncovers plate 1 but not plate 2, whose text names the
        // completions it needs; pressing the covered plate keeps the Menu scene.
        PlayerPrefs.SetInt("completeLevelcount0", 1);
        Do("tap GameManager MainMenu", "wait 0.1");
        Assert.False(Shown("Cover1"));
        Assert.True(Shown("Cover2"));
        Assert.Equal("Complete previos level 1 times", Text("Need2"));
        Do("tap Plate2 Press", "wait 0.1");
        Assert.Equal("Menu", Scene);
        // Plate1 shows Loading at once and the Game scene a step later with SelectedDifficult 1;
        // after OpenLevel the menu shows no cover on plate 3.
        Do("tap Plate1 Press");
        Assert.True(Shown("Loading"));
        Do("wait 0.1");
        Assert.Equal("Game", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedDifficult"));
        Assert.Contains("TapPlayGame", Log);
        Do("tap MissionController OpenLevel", "tap GameManager MainMenu", "wait 0.1");
        Assert.False(Shown("Cover3"));
    }

    [Fact]
    public void ShopBuysUpgradesAndConsumables()
    {
        Load(0);
        // The shop needs 0.2 s to open on Classic; buying the next item leaves 200, hides Buy,
        // selects item 1 and moves ItemCamera.
        Do("tap GameManager OpenShop", "wait 0.2");
        Assert.Equal("Classic", Text("ItemName"));
        Do("tap Shop NextItem", "tap Shop BuyItem");
        Assert.Equal("200", Text("ShopMoney"));
        Assert.False(Shown("Buy"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedItem"));
        Assert.Equal(new Vector3(5, 0, -3.3f), GameObject.Find("ItemCamera").transform.localPosition);
        Do("tap Shop UpgradeLevelUp 0");
        Assert.Equal("1", Text("DamageLevel"));
        Assert.Equal("200", Text("DamagePrice"));
        // The medkit on tab 1 leaves 40 and hides Upgrades; reopening the shop still shows damage
        // level 1.
        Do("tap Tabs SelectPanel 1", "tap Shop BuyConsumable 1");
        Assert.Equal("1", Text("MedkitCount"));
        Assert.Equal("40", Text("Money"));
        Assert.False(Shown("Upgrades"));
        Do("wait 0.1", "tap GameManager OpenShop", "wait 0.2");
        Assert.Equal("1", Text("DamageLevel"));
    }

    [Fact]
    public void ShopRules()
    {
        Load(0);
        // PreviousItem from Classic wraps to Gold, the last item; buying item 2 without enough
        // money shows NoMoney and changes neither money nor ItemBuyed2.
        Do("tap GameManager OpenShop", "wait 0.2", "tap Shop PreviousItem");
        Assert.Equal("Gold", Text("ItemName"));
        Assert.False(Shown("Buy"));
        Do("tap Shop NextItem");
        Assert.Equal("Classic", Text("ItemName"));
        Do("tap Shop NextItem", "tap Shop NextItem", "tap Shop UpgradeLevelUp 0", "tap Shop UpgradeLevelUp 0");
        Assert.Equal("300", Text("DamagePrice"));
        Do("tap Shop BuyItem");
        Assert.True(Shown("NoMoney"));
        Assert.Equal("200", Text("ShopMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("ItemBuyed2"));
        Do("tap Shop ShowNoMoney false");
        Assert.False(Shown("NoMoney"));
    }

    [Fact]
    public void GunWearsTheSelectedSkin()
    {
        Load(1);
        PlayerPrefs.SetInt("selectedItem", 2);
        Do("tap GameManager RestartLevel", "wait 0.1");
        // Item 2 is the Gold skin, so a restart after setting selectedItem 2 puts its material on
        // the Rifle.
        Assert.Equal("Gold", GameObject.Find("Rifle").GetComponent<MeshRenderer>().materials[0].name);
    }

    [Fact]
    public void ScenesLoadByNameIndexAndInTurn()
    {
        Load(0);
        // Zeroing timeScale first shows that a LoadingManager load sets it back to 1; the old
        // MissionController then equals null as a destroyed object.
        Time.timeScale = 0;
        Do("tap LoadingManager LoadSceneAsync Game");
        Assert.True(Shown("Loading") && Time.timeScale == 1);
        Do("wait 0.1");
        var mission = MissionController.instance;
        Time.timeScale = 0;
        Do("tap LoadingManager ReloadScene", "wait 0.1");
        Assert.True(Scene == "Game" && mission == null && MissionController.instance != null && Time.timeScale == 1);
        // NextScene goes from Game to Menu with DataLoad shown, a second call hides DataLoad, and
        // LoadSceneAsync also takes an index as text.
        Do("tap Swaper NextScene", "wait 0.2");
        Assert.True(Shown("DataLoad") && Shown("MainMenu"));
        Assert.Equal("Menu", Scene);
        Do("tap Swaper NextScene", "wait 0.1");
        Assert.False(Shown("DataLoad"));
        Do("tap LoadingManager LoadSceneAsync 1", "wait 0.1");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void WindowsAreRecordedOnTheAnalytics()
    {
        Load(0);
        // No window exists until Instance is read, which creates it; Levels then records Levels as
        // the current menu.
        Assert.Null(Object.FindObjectOfType<AnalyticsWizardOpenWindow>());
        AnalyticsWizardOpenWindow.Instance.Levels();
        Assert.Same(Object.FindObjectOfType<AnalyticsWizardOpenWindow>(), AnalyticsWizardOpenWindow.Instance);
        Assert.Equal(Menu.Levels, MonoSingleton<Analytics>.Instance.currentMenu);
    }

    [Fact]
    public void MusicStartsWithTheMenu()
    {
        // Clearing music first makes the check see what the menu's load itself sets.
        AudioManager.music = null;
        Load(0);
        Assert.Equal(("music", 0.7f), (AudioManager.music, AudioManager.volume));
    }

    [Fact]
    public void DataLoadListsTheShippedSheet()
    {
        // Scene 2 shows DataLoading for about a second while Characters fills; Reward replaces the
        // text and Restart drops the DataLoad screen.
        Load(2);
        Do("wait 0.1");
        Assert.True(Shown("DataLoading"));
        Assert.Contains("Загружены данные из <b>файла</b>\n0 - Sniper (32) <color=red>100</color>\n1 - Swat", Text("Characters"));
        Do("wait 1");
        Assert.False(Shown("DataLoading"));
        Assert.EndsWith("Не загружены данные по Crosspromo и Youtube\n", Text("Characters"));
        Do("tap DataLoad Reward");
        Assert.Equal("Reward\n", Text("Characters"));
        Do("tap DataLoad Restart", "wait 0.1");
        Assert.False(Shown("DataLoad"));
    }

    [Fact]
    public void MeshesBakeInSlices()
    {
        Load(2);
        var baker = Object.FindObjectOfType<MB3_MultiMeshBaker>();
        // Baking runs in slices per step: two meshes with the second renderer off, then four with
        // BakeLoading shown, then five ending at Part4 with it hidden.
        Do("tap Baker Bake", "wait 0.1");
        Assert.Equal(2, baker.baked.Length);
        Assert.False(baker.baked[1].GetComponent<MeshRenderer>().enabled);
        Do("wait 0.1");
        Assert.Equal(4, baker.baked.Length);
        Assert.True(Shown("BakeLoading"));
        Do("wait 0.1");
        Assert.Equal("Part4", baker.baked[4].name);
        Assert.False(Shown("BakeLoading"));

        Load(2);
        Object.FindObjectOfType<RestoreMeshBaker>().separator = 8;
        Do("tap Baker Bake", "wait 0.5");
        Assert.Equal(5, Object.FindObjectOfType<MB3_MultiMeshBaker>().baked.Length);
        Assert.False(Shown("BakeLoading"));

        Load(1);
        // MakeCombineMesh turns off every child renderer of Building and gives Building one
        // combined mesh.
        Do("tap Building MakeCombineMesh");
        Assert.All(GameObject.Find("Building").GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
        Assert.NotNull(GameObject.Find("Building").GetComponent<MeshFilter>().mesh);
    }
}
