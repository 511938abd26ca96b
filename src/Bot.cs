/*
 * Drives one navmesh character through a small state machine of run, stay, shoot and dead. Start
 * reads the NavMeshAgent and Animator and picks run or stay by whether a target point is set, and
 * subclasses such as Enemy call StateBehaviour each frame to move, turn and deal damage. SetState
 * runs the old state's exit actions, then the new state's entry actions, and only then stores it.
 * Losing all hp leads through Die to the dead state, which raises DieHandler and destroys the
 * object three seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
///     Base class for bot, terrorist, swat, hostages
/// </summary>
public class Bot : MonoBehaviour
{
    protected Animator animator;

    [Header("Cumtomize PARAM")]
    [SerializeField]
    private ParticleSystem shootParticle;

    [Header("Only for Viev ")]
    [SerializeField]
    protected State dt = State.run; //current state

    public Bot shootTarget; // shoot target
    public Transform targetPoint; // point for movement

    /// <summary>
    ///     enemy type
    /// </summary>
    public BotGenerator.BotType type;

    public bool
        Ishideout; // Huminity bool is there are enemys in hideout ( recomended to use botgetter instead of this bool)

    /// <summary>
    /// Set while this bot fires at a target and cleared on leaving shoot; IShootForYou answers fire
    /// only while it is false.
    /// </summary>
    private bool isTargetCaptured; // is shoot target assigned
    /// <summary>
    /// Becomes true the first time the bot leaves stay; after that, finishing a path in run no
    /// longer returns it to stay.
    /// </summary>
    private bool alreadyStayedHere;
    protected NavMeshAgent agent;

    //movement param
    protected bool moveForward;
    private float moveSpeed = 1;
    protected float turnSpeed = 6;
    protected float waypointReachDistance = .1f;

    //bot HP
    [SerializeField]
    protected float hp = 12;

    public event DieDelegate DieHandler;

    /// <summary>
    /// Handlers run first, and Destroy is delayed by three seconds, so the object and its death
    /// animation stay in the scene that long.
    /// </summary>
    protected void DieEvent()
    {
        DieHandler?.Invoke(this);
        Destroy(gameObject, 3);
    }

    /// <summary>
    /// Both checks default to false; subclasses return true to be picked as targets by the opposing
    /// side's lookup.
    /// </summary>
    public virtual bool isEnemyShouldTargetThisBot() { return false; }

    public virtual bool isSwatShouldTargetThisBot() { return false; }


    public virtual bool isAlive() { return hp > 0; }

    /// <summary>
    /// Hits are ignored once hp is at or below zero, so Die runs once: with hp 12, three hits of 5
    /// leave 7, then 2, then -3 and call Die.
    /// </summary>
    public virtual void DamageBot(float dmg, Bot bot = null)
    {
        if (hp > 0)
        {
            hp -= dmg;
            if (hp <= 0) Die();
        }
    }

    public virtual void StateBehaviour() //just nice basic state machine for bot
    {
        switch (dt)
        {
            case State.run:
                // With moveSpeed 1, an agent moving at 0.5 gives a speed parameter of 0.5.
                animator.SetFloat("speed", agent.velocity.magnitude / moveSpeed);
                if (pathComplete())
                    if (!alreadyStayedHere)
                        SetState(State.stay);

                break;
            case State.stay:
                break;
            case State.shoot:
                // Damage per frame equals the frame time, so steady fire removes 1 hp per second
                // and the default 12 hp lasts about 12 seconds.
                if (shootTarget.isAlive())
                {
                    var targetPos = shootTarget.transform.position - transform.position;
                    // Zeroing the height keeps the turn on the horizontal plane.
                    targetPos.y = 0;
                    var lookRotation = Quaternion.LookRotation(targetPos);
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * turnSpeed);
                    shootTarget.DamageBot(Time.deltaTime, this);
                }
                else if (targetPoint == null)
                {
                    SetState(State.stay);
                }
                else
                {
                    SetState(State.run);
                }

                break;
            case State.dead:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void Start()
    {
        // Both components must be read before any SetState, because leaving run uses the animator
        // and the agent.
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        if (targetPoint != null)
        {
            agent.SetDestination(targetPoint.position);
            SetState(State.run);
        }
        else SetState(State.stay);

        agent.speed = moveSpeed;
    }

    /// <summary>
    /// True when the bot is within the agent's stopping distance of the target point and the agent
    /// has no path or has stopped; targetPoint must be set.
    /// </summary>
    protected bool pathComplete()
    {
        if (Vector3.Distance(targetPoint.position, agent.transform.position) <= agent.stoppingDistance)
            if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f)
                return true;
        return false;
    }

    public void SetState(State state)
    {
        if (state == dt)
            return;
        //on leave anim setup
        switch (dt)
        {
            case State.run:
                animator.SetFloat("speed", 0);
                agent.Stop();
                break;
            case State.stay:
                alreadyStayedHere = true;

                break;
            case State.shoot:
                shootParticle.Stop();
                isTargetCaptured = false;
                break;
            case State.dead:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        //anim start setup 
        switch (state)
        {
            case State.run:
                if (agent != null)
                    if (targetPoint != null)
                    {
                        agent.SetDestination(targetPoint.position);
                        agent.Resume();
                    }

                break;
            case State.stay:
                break;
            case State.shoot:
                shootParticle.Play();

                break;
            case State.dead:
                animator.SetFloat("deathAnimation", UnityEngine.Random.Range(0f, 1f));
                animator.SetTrigger("Die");
                DieEvent();
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }

        // The new state is stored last, so DieDelegate handlers still see the previous state in
        // dt.
        dt = state;
    }

    /// <summary>
    /// shootTarget is set before the enemy is asked to fire back, which ends the exchange: A shoots
    /// B, B has no target, so B shoots A; B then finds A.shootTarget set and does not call back.
    /// </summary>
    public virtual void Shoot(Bot botEnemy)
    {
        shootTarget = botEnemy;
        if (botEnemy.shootTarget == null) botEnemy.IShootForYou(this);
        isTargetCaptured = true;
        SetState(State.shoot);
    }

    public virtual void IShootForYou(Bot enemy)
    {
        if (!isTargetCaptured)
            Shoot(enemy);
    }

    /// <summary>
    /// Forcing hp to zero makes isAlive false even when Die is called directly, as CheatWin does.
    /// </summary>
    public virtual void Die()
    {
        hp = 0;
        if (dt != State.dead)
            SetState(State.dead);
    }

    public enum State
    {
        run,
        stay,
        shoot,
        dead
    }

    public delegate void DieDelegate(Bot bot);
}
