/*
 * A Character whose health bar is hidden once the base Start has run.
 */
using UnityEngine;

public class Prop : Character
{
    public override void Start()
    {
        base.Start();
        healthBar.gameObject.SetActive(false);
    }
}
