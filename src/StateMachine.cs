/*
 * Base for characters driven by one current state: Start picks it from GetInitialState, then
 * Update runs its logic and LateUpdate its physics step each frame.
 */
using UnityEngine;

public class StateMachine : Character
{
    private BaseState currentState;

    public override void Start()
    {
        base.Start();
        currentState = GetInitialState();
    }

    public override void Update()
    {
        if(currentState != null)
        {
            currentState.UpdateLogic();
        }
    }

    private void LateUpdate()
    {
        if(currentState != null)
        {
            currentState.UpdatePhysics();
        }
    }

    public void ChangeState(BaseState newState)
    {
        // Requires a current state; the old one exits before the new one enters.
        currentState.Exit();
        currentState = newState;
        currentState.Enter();
    }

    protected virtual BaseState GetInitialState()
    {
        return null;
    }
}
