/*
 * Walking state: it reads the input axes in UpdateLogic and returns to idle when both are near
 * zero, and in UpdatePhysics it sets the horizontal velocity and the animator's facing angle.
 */
using UnityEngine;

public class Moving : BaseState
{
    private float _horizontalInput;
    private float _verticalInput;
    MovementSM _SM;

    public Moving(MovementSM stateMachine) : base("Moving", stateMachine)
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

        if(Mathf.Abs(_horizontalInput) < Mathf.Epsilon && Mathf.Abs(_verticalInput) < Mathf.Epsilon)
        {
            stateMachine.ChangeState(_SM.idleState);
            _SM.anim.SetBool("Idle", true);
        }
    }

    public override void UpdatePhysics()
    {
        base.UpdatePhysics();

        Vector3 velocity = _SM.rb.velocity;

        Vector3 direction = new Vector3(_horizontalInput, 0f, _verticalInput);
        direction.Normalize();

        // Each axis is scaled by the normalized direction's component times the raw input, which
        // caps diagonals: full input (1, 1) gives 0.707 per axis rather than 1, while (0.5, 0)
        // gives 0.5, and both are then multiplied by baseSpeed and speedModifier.
        direction = new Vector3(Mathf.Abs(direction.x) * _horizontalInput, 0, Mathf.Abs(direction.z) * _verticalInput) * _SM.baseSpeed * _SM.speedModifier;

        if(new Vector2(direction.x, direction.z) != Vector2.zero)
        {
            // Signed angle in degrees from the move direction to +Z, fed to the animator.
            _SM.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(direction.x, direction.z), new Vector2(0, 1)));
        }

        // Only x and z are replaced, so vertical velocity such as falling is kept.
        velocity.x = direction.x;
        velocity.z = direction.z;

        _SM.rb.velocity = velocity;
    }
}
