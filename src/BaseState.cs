/*
 * Base for states of a StateMachine: holds a name and the owning machine, with empty virtual hooks
 * so each state overrides only the ones it needs.
 */
using UnityEngine;

public class BaseState
{
    public string name;

    protected StateMachine stateMachine;

    public BaseState(string name, StateMachine stateMachine) 
    {
        this.name = name;
        this.stateMachine = stateMachine;
    }

    public virtual void Enter() { }

    public virtual void UpdateLogic() { }

    public virtual void UpdatePhysics() { }

    public virtual void Exit() { }

}
