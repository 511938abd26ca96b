using UnityEngine;
using UnityEngine.AI;


/// <summary>
/// Enemy bot
/// </summary>
public class Enemy : Bot
{
    
    private bool isAgressive;
    [SerializeField] private float stayMinTime;

    [SerializeField] private float stayMaxTime; // its param for stay is former defanded

    [SerializeField] private float curStayTimer; // its param for stay is former defanded
    const int stayChance = 50;



    private void Update()
    {
        // A staying bot shoots the first opponent it should target: swat ask isSwatShouldTargetThisBot,
        // the others isEnemyShouldTargetThisBot.
        if (dt == State.stay)
        {
            Bot target = BotController.instance.GetBots(this).Find(b => type == BotGenerator.BotType.swat ? b.isSwatShouldTargetThisBot() : b.isEnemyShouldTargetThisBot());
            if (target != null) Shoot(target);
        }

        // The whole bot state machine is driven from this per-frame call.
        StateBehaviour();
    }

    /// <summary>
    /// Swat bots target enemies. Targeting by enemies keeps the base false.
    /// </summary>
    public override bool isSwatShouldTargetThisBot() { return true; }
}
