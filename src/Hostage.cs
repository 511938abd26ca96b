/*
 * A bot that may panic and run: while walking or standing it rolls each frame to switch to the run
 * state, and once running it becomes a target for enemies. SetState does the exit work for the old
 * state, then the entry work for the new one, and only then stores it. Damage is split among the
 * distinct bots that have shot it. Death is recorded as the dead state after the base Bot
 * handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

public class Hostage : Bot {
    public enum State {
        walk,
        stay,
        run,
        dead
    }

    private State myState;
    private const int runAwayChance = 5;
    public bool isRunningAway;

    private void Update() {
        StateBehaviour();
    }

    private void StateBehaviour() {
        if (myState == State.walk || myState == State.stay) {
            CheckForRun();
        }
    }

    public void SetState(State state) {
        // Leaving walk sets the animator speed to 0; an unknown stored state throws.
        switch (myState) {
            case State.walk:
                animator.SetFloat("speed", 0);
                break;
            case State.stay:
                break;
            case State.dead:
                break;
            case State.run:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        switch (state) {
            case State.walk:
                break;
            case State.stay:
                break;
            case State.dead:
                // base.Die has already fired the Die trigger and DieEvent through Bot.SetState.
                break;
            case State.run:
                // Tutorial step 2 shows the first time a hostage runs in a tutorial mission.
                if (MissionController.instance.isTutorial() && !Tutorial.instance.isTutorialAlreadyShowed(2)) {
                    Tutorial.instance.ShowTutorial(2);
                }

                isRunningAway = true;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }

        myState = state;
    }

    private bool CheckForRun() {
        if (!isRunningAway) {
            // Range(0, 100) returns 0 to 99, so six values pass, about a 6 in 100 chance each
            // frame.
            int rndVal = Random.Range(0, 100);

            if (rndVal <= runAwayChance) {
                SetState(State.run);
                return true;
            }
        }

        return false;
    }

    public override bool isEnemyShouldTargetThisBot() {
        return isRunningAway;
    }

    public override void Die() {
        // base.Die fires the Die trigger and DieEvent once; this only records the hostage's own state.
        base.Die();
        if (myState != State.dead) {
            SetState(State.dead);
        }
    }

    public List<Bot> countOfShooters = new List<Bot>();

    public override void DamageBot(float dmg, Bot bot = null) {
        if (bot != null) {
            if (!countOfShooters.Exists(item => item == bot)) {
                countOfShooters.Add(bot);
            }
        }

        if (hp > 0) {
            // Example: with two distinct shooters, a hit of 10 removes 5 hp. The hp check means
            // only the hit that crosses zero reaches Die.
            hp -= dmg / countOfShooters.Count;
            if (hp <= 0) {
                Die();
            }
        }
    }
}
