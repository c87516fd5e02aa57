/*
 * Moves the slime by jumps. JumpTo sets the "Jump" trigger and stores the offset, StartJump turns
 * on the flags, SpawnPuddle lands it, and FinishJumping hands Update back to the state machine.
 * While jumping, Update runs only status effects and flight, not the states.
 */
using UnityEngine;

public class Slime : Enemy
{
    bool isJumping;
    bool _isInAir;
    Vector3 _jumpTarget;
    Vector3 _jumpVector;

    [SerializeField]
    private Element _element;

    private void Awake()
    {
        patrolState = new SlimePatrolState(this);
        attackState = new SlimeAttackState(this);
    }

    protected override BaseEnemyState GetInitialState()
    {
        return patrolState;
    }

    public override void Update()
    {
        if (isJumping)
        {
            ProcessStatusEffects();
            if (_isInAir)
            {
                // Covers the stored offset in 0.73333335 s at modifier 1; a 5 unit jump flies at
                // about 6.8 units per second.
                rb.velocity = (_jumpVector / 0.73333335f) * speedModifier;
            }
        }
        else
        {
            base.Update();
        }
    }

    public void JumpTo(Vector3 jumpTarget)
    {
        anim.SetTrigger("Jump");
        _jumpTarget = jumpTarget;
        _jumpVector = _jumpTarget - transform.position;
    }

    public void StartJump()
    {
        isJumping = true;
        _isInAir = true;
    }

    public void FinishJumping()
    {
        isJumping = false;
    }

    public void SpawnPuddle()
    {
        // Drops the element's area at the slime, lifted by 0 to 0.05 units, then stops flight;
        // isJumping stays set until FinishJumping.
        GameObject go = Instantiate(_element.elementalArea);
        go.transform.position = rb.transform.position;
        go.transform.position += new Vector3(0, Random.Range(0f, 0.05f), 0);
        go.GetComponent<ElementalArea>().statusEffect = _element.statusEffect;
        _isInAir = false;
        rb.velocity = new Vector3(0, 0, 0);
    }

    protected override void OnDeath()
    {
        _isInAir = false;
        isJumping = false;
        base.OnDeath();
    }

}
