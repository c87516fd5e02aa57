/*
 * Runs a boss as a small state machine on top of Character. Start takes the first state from
 * GetInitialState. Update runs status effects and then the state's logic, and LateUpdate runs the
 * state's physics step. Phases are state objects in phases, and SwitchPhase enters one and
 * broadcasts its number through the static onSwitchPhase event.
 */
using System;
using UnityEngine;

public class BaseBossState
{
    public string name;

    protected Boss stateMachine;

    public BaseBossState(string name, Boss stateMachine)
    {
        this.name = name;
        this.stateMachine = stateMachine;
    }

    public virtual void Enter() { }
    public virtual void UpdateLogic() { }
    public virtual void UpdatePhysics() { }
    public virtual void Exit() { }
}

public class Boss : Character
{
    protected BaseBossState currentState;

    [HideInInspector]
    public int currentPhase;

    [HideInInspector]
    public Transform playerTransform;

    [HideInInspector]
    public BaseBossState rest;

    [HideInInspector]
    public BaseBossState[] phases;

    public Animator anim;

    public static Action<int> onSwitchPhase;

    public override void Start()
    {
        base.Start();

        playerTransform = GameObject.Find("Player").GetComponent<Transform>();

        currentState = GetInitialState();
        if (currentState != null)
            currentState.Enter();
    }

    public void Init()
    {
        ProgressionEventSystem.Instance.enemiesLeft++;
        // TakeDamage shows the bar again on the first hit.
        healthBar.gameObject.SetActive(false); //Show healthBar only after fighting started
    }

    public override void Update()
    {
        base.Update();

        if (currentState != null)
            currentState.UpdateLogic();
    }

    private void LateUpdate()
    {
        if (currentState != null)
            currentState.UpdatePhysics();
    }

    /// <summary>
    /// Needs a current state, because Exit is called on it before the switch.
    /// </summary>
    public void ChangeState(BaseBossState newState)
    {
        currentState.Exit();
        currentState = newState;
        currentState.Enter();
    }

    protected virtual BaseBossState GetInitialState()
    {
        return null;
    }

    protected override void OnDeath()
    {
        base.OnDeath();
    }

    protected void SwitchPhase(int nextPhase)
    {
        currentPhase = nextPhase;
        
        ChangeState(phases[nextPhase]);
        
        // Invoked without a null check, so at least one listener must be subscribed; the platform
        // scripts subscribe in Start.
        onSwitchPhase(nextPhase);

        if (anim != null)
        {
            anim.SetInteger("Phase", nextPhase);
        }
        Debug.Log("Switched the phase to " + nextPhase);

    }

}
