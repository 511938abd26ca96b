/*
 * Drives level scenes through Play's Load and Do commands and checks targeting, the removal and
 * destruction of the dead, swat reinforcement limits, shared hostage damage and the last shop
 * upgrade.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Type = BotGenerator.BotType;

public class FightTests
{
    [Fact]
    public void SwatAndTerroristShootUntilOneDies()
    {
        Load(1);
        // Held for the whole fight: later asserts expect the dead terrorist to vanish from this
        // same list, so the list GetBots returns is kept current.
        var terrorists = BotController.instance.GetBots(Bots(Type.swat)[0]);
        var first = terrorists[0];
        Do("wait 6");
        // After six seconds the first terrorist and a swat target each other, and the swat fires
        // while standing at speed 0.
        var swat = first.shootTarget;
        Assert.True(swat.type == Type.swat && swat.shootTarget == first);
        Assert.True(swat.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(0, swat.GetComponent<Animator>().GetFloat("speed"));
        // 200 steps of 0.1 s cap the fight at 20 game seconds, so a fight that never ends fails
        // the next assert instead of hanging.
        for (var i = 0; i < 200 && first.isAlive(); i++) Do("wait 0.1");
        Assert.False(first.isAlive());
        Assert.Equal("Die", first.GetComponent<Animator>().trigger);
        Assert.DoesNotContain(first, terrorists);
        // Unity's overloaded == makes a destroyed object equal null: the body still exists right
        // after death and is gone three seconds later.
        Assert.True(first != null);
        Do("wait 3");
        Assert.True(first == null);
    }

    [Fact]
    public void SwatReinforcementsComeUpToTheMax()
    {
        Load(1);
        var mission = MissionController.instance;
        var swats = BotController.instance.GetBots(Bots(Type.terrorist)[0]);
        Do("wait 9.8");
        // Living plus killed swats count every swat that has entered: two by 9.8 s, at most four
        // however long the wait, and only one with Load(1, 0).
        Assert.Equal(2, swats.Count + mission.swatKilled);
        Do("wait 300");
        Assert.Equal(4, swats.Count + mission.swatKilled);

        Load(1, 0);
        Do("wait 300");
        Assert.Single(Bots(Type.swat));
    }

    [Fact]
    public void HostageDamageIsSharedAndItsDeathCountsOnce()
    {
        Load(1, 0);
        var hostage = All<Hostage>()[0];
        // Two terrorists, skipping the first, shoot one hostage: it survives six seconds, dies by
        // thirteen, and hostagesKilled still ends at 1.
        var shooters = Bots(Type.terrorist).Skip(1).ToArray();
        shooters[0].Shoot(hostage);
        shooters[1].Shoot(hostage);
        Do("wait 6");
        Assert.True(hostage.isAlive());
        Assert.True(Tutorial.instance.isTutorialAlreadyShowed(2) && All<Hostage>().Any(h => h.isEnemyShouldTargetThisBot()));
        Do("wait 7");
        Assert.False(hostage.isAlive());
        Assert.Equal("Hostage died\nPenalty: 50G", Text("PenaltyText"));
        Assert.Equal(1, MissionController.instance.hostagesKilled);
        Do("tap Cheats TrueClick", "tap Cheats TrueClick", "tap Cheats TrueClick", "tap Cheats TrueClick", "tap Cheats TrueClick");
        Do("tap Cheats OpenCheat", "tap CheatWin Press", "wait 3.1");
        Assert.Equal("300", Text("WinEarned"));
    }

    [Fact]
    public void MenuOpensOnTheShopAfterOpenShop()
    {
        Load(1);
        Do("tap GameManager OpenShop", "wait 0.1");
        Assert.True(Shown("Shop"));
        Assert.Equal(0, PlayerPrefs.GetInt("OpenShop"));
        Do("tap GameManager MainMenu", "wait 0.1");
        Assert.False(Shown("Shop"));
    }

    [Fact]
    public void LastUpgradeShowsItsPriceAndMaxHidesTheButton()
    {
        Load(0);
        PoliceSniper.GameManager.instance.AddMoney(500);
        // Two upgrades make the third cost 300; buying it reaches level 3 with 400 left and hides
        // DamageUp, so level 3 is the top.
        Do("tap GameManager OpenShop", "wait 0.2", "tap Shop UpgradeLevelUp 0", "tap Shop UpgradeLevelUp 0");
        Assert.Equal("300", Text("DamagePrice"));
        Assert.True(Shown("DamageUp"));
        Do("tap Shop UpgradeLevelUp 0");
        Assert.Equal("3", Text("DamageLevel"));
        Assert.Equal("400", Text("ShopMoney"));
        Assert.False(Shown("DamageUp"));
    }
}
