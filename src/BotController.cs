/*
 * Keeps live lists of terrorists, hostages and swat, filled by BotGenerator through the Add
 * methods, and each Add subscribes to the bot's DieHandler. A death removes the bot from its list,
 * adds a reward or penalty to the mission earnings and tells MissionController.
 */
using System.Collections.Generic;
using UnityEngine;

public class BotController : MonoBehaviour
{
    public static BotController instance;


    [SerializeField]
    private int rewardForTerrorist;

    [SerializeField] private int penaltyForSwat = 50;

    [SerializeField] private int penaltyForHostage = 50;

    [SerializeField] private PenaltyPanel penaltyPanel;

    private List<Bot> terrorist = new List<Bot>();
    private List<Bot> hostages = new List<Bot>();
    private List<Bot> swats = new List<Bot>();

    private void Awake() { instance = this; }

    public void AddTerrorist(Bot bot)
    {
        terrorist.Add(bot);
        bot.DieHandler += SomeTerroristDie;
    }

    public void AddHostage(Bot bot)
    {
        hostages.Add(bot);
        bot.DieHandler += SomeHostageDie;
    }

    /// <summary>
    /// Returns the opposing list itself, not a copy: swat get terrorists, terrorists get swat, and
    /// any other type, such as hostages, gets terrorists.
    /// </summary>
    public List<Bot> GetBots(Bot bot)
    {
        switch (bot.type)
        {
            case BotGenerator.BotType.swat:
                return terrorist;
            case BotGenerator.BotType.terrorist:
                return swats;
        }

        return terrorist;
    }

    public void AddSwat(Bot bot)
    {
        swats.Add(bot);
        bot.DieHandler += SomeSwatDie;
        
    }


    /// <summary>
    /// The reward goes only to GameManager's mission earnings, which reach the saved money on a win
    /// or a loss.
    /// </summary>
    private void SomeTerroristDie(Bot bot)
    {
        terrorist.Remove(bot);
        PoliceSniper.GameManager.instance.EarnMoney(rewardForTerrorist);
        MissionController.instance.OnTerroristDown();
    }

    private void SomeHostageDie(Bot bot)
    {
        hostages.Remove(bot);
        penaltyPanel.ShowPenalty("Hostage");
        PoliceSniper.GameManager.instance.EarnMoney(-penaltyForHostage);
        MissionController.instance.OnHostageDown();
    }

    private void SomeSwatDie(Bot bot)
    {
        swats.Remove(bot);
        penaltyPanel.ShowPenalty("Swat");
        PoliceSniper.GameManager.instance.EarnMoney(-penaltyForSwat);
        MissionController.instance.OnSwatDown();
    }
}
