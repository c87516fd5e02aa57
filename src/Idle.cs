/*
 * Standing state of the movement state machine: it zeroes the body's velocity every frame and
 * hands over to the moving state once either input axis leaves zero.
 */
using UnityEngine;

public class Idle : BaseState
{
    private float _horizontalInput;
    private float _verticalInput;
    MovementSM _SM;

    public Idle(MovementSM stateMachine) : base("Idle", stateMachine)
    {
        _SM = stateMachine;
    }

    public override void Enter()
    {
        base.Enter();
        _horizontalInput = 0;
        _verticalInput = 0;
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();

        _horizontalInput = Input.GetAxis("Horizontal");
        _verticalInput = Input.GetAxis("Vertical");

        if(Mathf.Abs(_horizontalInput) > Mathf.Epsilon || Mathf.Abs(_verticalInput) > Mathf.Epsilon)
        {
            stateMachine.ChangeState(_SM.movingState);
            _SM.anim.SetBool("Idle", false);
        }

        // This also runs on the frame that switches to moving, so that frame ends at rest until
        // the moving state's physics step sets x and z.
        _SM.rb.velocity = new Vector3(0, 0, 0);
    }
}
