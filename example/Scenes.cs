// The build list of scenes: each method creates its scene's objects and sets their serialized
// fields and the buttons' calls, as a Unity scene file would.
using System;
using System.Linq;
using System.Reflection;
using DigitalOpus.MB.Core;
using Managers;
using PoliceSniper;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using State = PoliceSniper.GameManager.GameState;

public static class Scenes
{
    /// <summary>
    /// Menu and Game each pass this value to their GameManager as adsVerisonStartMoney, so both
    /// scenes get the same amount.
    /// </summary>
    const int StartMoney = 500;
    /// <summary>
    /// One index means the same item everywhere: Menu builds shop items priced 0, 300 and 600 and
    /// camera points at x 0, 5 and 10 from it, and Game builds one gun skin per name, so the three
    /// lists stay the same length and order.
    /// </summary>
    static readonly string[] items = { "Classic", "Desert", "Gold" };

    public static void Register()
    {
        // A second call adds nothing, so the list never holds a scene twice.
        if (Host.Scenes.Count > 0) return;
        // The order here is the build order: Menu, then Game, then DataLoad.
        Host.Scenes.Add(("Menu", Menu));
        Host.Scenes.Add(("Game", Game));
        Host.Scenes.Add(("DataLoad", DataLoad));
    }

    static void Menu()
    {
        var mainMenu = Go("MainMenu");
        // DifficultScreen returns its screen hidden; Menu shows it at once to match the
        // DifficultSelect state below, while Game leaves it hidden.
        var difficult = DifficultScreen();
        difficult.SetActive(true);
        // The shop is hidden before its children and components are added, so AddComponent sends
        // them no Awake or OnEnable until the shop is shown, by which time their fields are set.
        var shop = Hide(Go("Shop"));
        // Menu has no win or lose screen, so earnedMoneyCountTexts is an empty array rather than
        // null; panels pairs each state with the object it shows.
        var gm = Add<GameManager>(Go("GameManager"), "state", State.DifficultSelect, "adsVerisonStartMoney", StartMoney, "earnedMoneyCountTexts", new Text[0],
            "moneyTexts", new[] { Txt("Money", mainMenu), Txt("ShopMoney", shop) },
            "panels", new[] { Panel(State.DifficultSelect, difficult), Panel(State.Shop, shop) });

        var upgrades = Go("Upgrades", shop);
        var consumables = Go("Consumables", shop);
        var tabs = Go("Tabs", shop);
        // buttonsImages and panels are given in the same order, so tab 0 goes with Upgrades and
        // tab 1 with Consumables.
        Add<ShopTopPanelSwitcher>(tabs, "buttonsImages", new[] { Add<Image>(Go("UpgradesTab", tabs)), Add<Image>(Go("ConsumablesTab", tabs)) },
            "panels", new[] { upgrades, consumables }, "activatedImage", new Sprite { name = "on" }, "notActivatedImage", new Sprite { name = "off" });
        // maxItems is taken from items.Length so that it agrees with the items array; prices come
        // from i * 300, so Classic is 0, Desert 300 and Gold 600.
        Add<ShopManager>(shop, "maximumUpgradeLvl", 3, "maxItems", items.Length,
            "items", items.Select((n, i) => new ShopManager.Item { name = n, price = i * 300, Texture = new Texture() }).ToArray(),
            "upgradeBars", new[] { Upgrade(upgrades, "Damage", 100, 200, 300), Upgrade(upgrades, "Zoom", 50, 100, 150) },
            "consumables", new[] { Consumable(consumables, "Grenade", 40), Consumable(consumables, "Medkit", 60) },
            "itemCameraController", Add<ItemCameraController>(Go("ItemCamera", shop), "itemsPoints", items.Select((n, i) => new Vector3(i * 5, 0, 0)).ToArray()),
            "itemName", Txt("ItemName", shop), "itemPrice", Txt("ItemPrice", shop), "buyButton", Go("Buy", shop), "closeButton", Go("Locked", shop),
            "noMoney", Hide(Txt("NoMoney", shop, "Not enough money").gameObject));

        var rewardButton = Go("RewardButton");
        // Tapping the button calls the reward's Show, which raises onShow, which calls
        // gm.RewardMoney; gm has to exist before that listener is added.
        var reward = Add<StandInReward>(rewardButton);
        Add<Button>(rewardButton).onClick.AddListener(reward.Show);
        reward.onShow.AddListener(gm.RewardMoney);
        Add<AnalyticsWizardReward>(rewardButton);
        Add<MusicToggler>(Go("Music"));
        Common();
    }

    static void Game()
    {
        var hud = Go("HUD");
        var win = Hide(Go("Win"));
        var lose = Hide(Go("Lose"));
        // Unlike Menu, no state field is set here. Each State appears once in panels, and the win
        // and lose screens each get one earned text and one money text.
        Add<GameManager>(Go("GameManager"), "adsVerisonStartMoney", StartMoney,
            "earnedMoneyCountTexts", new[] { Txt("WinEarned", win), Txt("LoseEarned", lose) }, "moneyTexts", new[] { Txt("WinMoney", win), Txt("LoseMoney", lose) },
            "panels", new[] { Panel(State.Game, hud), Panel(State.Pause, Hide(Go("Pause"))), Panel(State.Shop, Hide(Go("ShopPanel"))),
                Panel(State.DifficultSelect, DifficultScreen()), Panel(State.Win, win), Panel(State.Lose, lose),
                Panel(State.BulletFollow, Hide(Go("BulletFollow"))), Panel(State.SmartBullet, Hide(Go("SmartBullet"))) });

        var tutorial = Go("Tutorial");
        // The three step texts, Tutorial0 to Tutorial2, start hidden; Tutorial.ShowTutorial then
        // shows only the one at the step's index.
        Add<MissionController>(Go("MissionController"), "terroristAliveText", Txt("Terrorists", hud), "swatAliveText", Txt("Swats", hud), "timeWinLose", 3f,
            "tutorial", Add<Tutorial>(tutorial, "steps", Enumerable.Range(0, 3).Select(i => Hide(Txt("Tutorial" + i, tutorial, "Tutorial step " + i).gameObject)).ToArray()));

        var level = Go("Level");
        // Each x, z pair makes one point under Level at y 0; Points("TerroristStart", 0, 10, 2,
        // 10, 4, 10) gives TerroristStart0 at (0, 0, 10), TerroristStart1 at (2, 0, 10) and
        // TerroristStart2 at (4, 0, 10); with an odd count the last value is dropped.
        Transform[] Points(string name, params float[] xz) =>
            Enumerable.Range(0, xz.Length / 2).Select(i => At(name + i, level, xz[2 * i], xz[2 * i + 1])).ToArray();
        // Lists that a bot type does not use are empty arrays, not null: swat has no start points,
        // and hostages have no generate or target points.
        Add<BotGenerator>(Go("BotGenerator"), "spawnPoints", new[]
        {
            new BotGenerator.SpawnPoint { bottype = BotGenerator.BotType.terrorist, startPoint = Points("TerroristStart", 0, 10, 2, 10, 4, 10),
                generatePoint = Points("TerroristGenerate", 2, 16), targetPoint = Points("TerroristTarget", 2, 12), botTypePrefabs = new[] { Bot<Enemy>("Terrorist") } },
            new BotGenerator.SpawnPoint { bottype = BotGenerator.BotType.swat, startPoint = new Transform[0],
                generatePoint = Points("SwatGenerate", 0, 4, 4, 4), targetPoint = Points("SwatTarget", 1, 7, 3, 7), botTypePrefabs = new[] { Bot<Enemy>("Swat") } },
            new BotGenerator.SpawnPoint { bottype = BotGenerator.BotType.hostages, startPoint = Points("HostageStart", 1, 11, 3, 11),
                generatePoint = new Transform[0], targetPoint = new Transform[0], botTypePrefabs = new[] { Bot<Hostage>("Hostage") } },
        });
        var penalty = Go("PenaltyPanel");
        var panel = Go("Penalty", penalty);
        // The PenaltyPanel component sits on PenaltyPanel, and its panel field is the child named
        // Penalty.
        Add<BotController>(Go("BotController"), "rewardForTerrorist", 100,
            "penaltyPanel", Add<PenaltyPanel>(penalty, "penaltyText", Txt("PenaltyText", panel), "panel", panel));

        var rifle = Go("Rifle");
        // One skin per item name, in items order, each with a single material named after its
        // item.
        Add<GunSkinChanger>(rifle, "meshrenderer", rifle.AddComponent<MeshRenderer>(),
            "skins", items.Select(n => new GunSkinChanger.Skin { materials = new[] { new Material { name = n } } }).ToArray());
        var building = Go("Building");
        // The building and both floors get their mesh components before Building is added, so
        // anything Building does on waking already finds them.
        foreach (var part in new[] { building, Go("Floor0", building), Go("Floor1", building) })
        {
            part.AddComponent<MeshFilter>();
            part.AddComponent<MeshRenderer>();
        }
        Add<Building>(building);
        Add<SceneSwaper>(Go("Swaper"));
        Common();
    }

    static void DataLoad()
    {
        var screen = Go("DataLoad");
        // bookId is set to the string balance.
        Add<DataLoadTest>(screen, "loadingPanel", Go("DataLoading"), "charText", Txt("Characters", screen), "bookId", "balance");
        var loaders = Go("Loaders");
        Add<AdsDataLoader>(loaders);
        Add<SheetsReader>(loaders);
        Add<SceneSwaper>(Go("Swaper"));
        var bakers = Go("Bakers");
        // Part0 to Part4 are made under Bakers; the next line reads the list back from the
        // component to give each part a MeshRenderer.
        Add<MB3_TextureBaker>(bakers, "objsToMesh", Enumerable.Range(0, 5).Select(i => Go("Part" + i, bakers)).ToList());
        foreach (var part in bakers.GetComponent<MB3_TextureBaker>().objsToMesh) part.AddComponent<MeshRenderer>();
        Add<MB3_MultiMeshBaker>(Go("MultiBaker", bakers));
        // go points at the Bakers parent, not at the Baker object itself.
        Add<RestoreMeshBaker>(Go("Baker"), "go", bakers, "canvasLoading", Go("BakeLoading"), "separator", 2);
        // indexScene 0 is the first scene Register adds, Menu.
        Add<SceneLoadAsync>(Go("SceneLoad"), "indexScene", 0);
    }

    /// <summary>What the Menu and Game scenes share: the loading manager and the cheats.</summary>
    static void Common()
    {
        Add<LoadingManager>(Go("LoadingManager"), "loadingPanel", Hide(Go("Loading")));
        var cheats = Go("Cheats");
        // Each cheat button calls one method of this switch, and each method raises one static
        // event; the money button passes 1000.
        var cheatSwitch = Add<zAIq9614NoKAM3744Q7000kzUzmYh>(cheats);
        Add<CheatController>(cheats, "btnOpen", Go("CheatOpen", cheats), "btnClose", Go("CheatClose", cheats), "cheatButton", new[]
        {
            Cheat(cheats, "CheatMoney", () => cheatSwitch.AddMoney(1000)), Cheat(cheats, "CheatWin", cheatSwitch.WinLevel), Cheat(cheats, "CheatClear", cheatSwitch.ClearPrefs),
        });
    }

    static GameObject DifficultScreen()
    {
        var screen = Hide(Go("Difficult"));
        // Plate 0 needs 0 to open and the others 1; diff is cast from the index, so plate i goes
        // with the i-th value of MissionController.Difficult.
        var plates = Enumerable.Range(0, 4).Select(i => new DifficultPanel.DifficultPlate
        {
            selectButtons = Add<Button>(Go("Plate" + i, screen)), CoverDifficultButtons = Go("Cover" + i, screen), needToOpen = i == 0 ? 0 : 1,
            currenttNeedToOpenText = Txt("Need" + i, screen), diff = (MissionController.Difficult)i,
        }).ToArray();
        var panel = Add<DifficultPanel>(screen, "difficultPlates", plates);
        for (var i = 0; i < plates.Length; i++)
        {
            // The index is copied first because every lambda would otherwise capture the same loop
            // variable i and see 4 once the loop ends.
            var difficult = i;
            plates[i].selectButtons.onClick.AddListener(() => panel.PlayDifficult(difficult));
        }
        return screen;
    }

    /// <summary>
    /// One price per level: Damage 100, 200 and 300 gives three levels, matching maximumUpgradeLvl
    /// 3. The texts are named after the upgrade, as in DamageLevel.
    /// </summary>
    static ShopManager.UpgradeBars Upgrade(GameObject parent, string name, params int[] prices)
    {
        var go = Go(name, parent);
        return new ShopManager.UpgradeBars
        {
            name = name, upgradePrices = prices, slot = Add<UpgradeSlot>(go, "levelText", Txt(name + "Level", go), "upgradeName", Txt(name + "Name", go),
                "priceText", Txt(name + "Price", go), "upgradeButton", Go(name + "Up", go)),
        };
    }

    static ShopManager.Consumable Consumable(GameObject parent, string name, int price)
    {
        var go = Go(name, parent);
        return new ShopManager.Consumable
        {
            name = name, price = price,
            slot = Add<ConsumableSlot>(go, "countText", Txt(name + "Count", go), "consumableName", Txt(name + "Name", go), "priceText", Txt(name + "Price", go)),
        };
    }

    /// <summary>
    /// The prefab is a template, so AddComponent wakes nothing on it; only its clones get messages,
    /// by which time shootParticle is set.
    /// </summary>
    static GameObject Bot<T>(string name) where T : Bot, new()
    {
        var go = Host.Prefab(name);
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        Add<T>(go, "shootParticle", go.AddComponent<ParticleSystem>());
        return go;
    }

    /// <summary>
    /// The button's click calls call directly.
    /// </summary>
    static GameObject Cheat(GameObject parent, string name, UnityAction call)
    {
        var go = Go(name, parent);
        Add<Button>(go).onClick.AddListener(call);
        return go;
    }

    /// <summary>
    /// Each state shows exactly one object.
    /// </summary>
    static GameManager.Panel Panel(State state, GameObject go) => new GameManager.Panel { state = state, gameObjects = new[] { go } };

    /// <summary>
    /// The position is set after parenting and is a world position; with Level at the origin it
    /// matches the local offset.
    /// </summary>
    static Transform At(string name, GameObject parent, float x, float z)
    {
        var go = Go(name, parent);
        go.transform.position = new Vector3(x, 0, z);
        return go.transform;
    }

    static Text Txt(string name, GameObject parent, string text = "") => Add<Text>(Go(name, parent), "text", text);

    /// <summary>
    /// With no parent, SetParent(null) leaves the object at the root.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        return go;
    }

    /// <summary>
    /// Returns the same object, so it can be used inside an expression.
    /// </summary>
    static GameObject Hide(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>Adds the component and sets its serialized fields, given as name, value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        // On an active object, AddComponent sends Awake and OnEnable before the loop below sets
        // the fields.
        var component = go.AddComponent<T>();
        // Values come in name, value pairs. An odd count throws on the missing value, and a value
        // of the wrong type makes SetValue throw.
        for (var i = 0; i < fields.Length; i += 2) Field(typeof(T), (string)fields[i]).SetValue(component, fields[i + 1]);
        return component;
    }

    /// <summary>
    /// Looks in the type first and then in each base type, private fields included; a name that no
    /// type in the chain declares reaches a null type, and the call on it throws.
    /// </summary>
    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);
}
