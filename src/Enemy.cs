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
     

        // The whole bot state machine is driven from this per-frame call.
        StateBehaviour();
    }

    /// <summary>
    /// Swat bots target enemies. Targeting by enemies keeps the base false.
    /// </summary>
    public override bool isSwatShouldTargetThisBot() { return true; }
}
