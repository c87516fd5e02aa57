/*
 * Base for anything that fights. It holds hit points and a health bar, keeps a list of timed
 * status effects that is processed every frame, and plays a short emissive flash. Start passes the
 * bar the same effect and immunity list objects, so later changes to those lists reach the bar.
 * Damage calls OnDeath once hit points reach zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour
{
    [Header("Health")]
	public float baseHP;
	protected float _hp;
	public HealthBar healthBar;

    [SerializeField]
    protected List<string> immunities = new List<string>();

	[Header("Animation and position")]
	public SpriteRenderer spriteRenderer;

	[Header("Speed")]
	public float baseSpeed = 1f;
	[HideInInspector]
	public float speedModifier = 1f;

	protected List<StatusEffect> statusEffects = new List<StatusEffect>();	

	public virtual void Start()
    { 
		_hp = baseHP;
		healthBar.SetMaxHealth(baseHP);
		healthBar.SetHealth(_hp);

		healthBar.SetStatusEffectList(statusEffects);
		healthBar.SetImmunities(immunities);
    }


	public virtual void Update()
    {
		ProcessStatusEffects();
    }


	public virtual void ApplyStatusEffect(StatusEffect statusEffect)
	{
        // Immunities are matched against the effect's name by exact string, so an immune character
        // ignores the effect entirely.
        foreach (string immunity in immunities)
        {
			if (immunity == statusEffect.name) return;
        }

		// An effect already present is replaced by what Copy returns, which restarts it instead of
		// adding a second entry; the display catches up at the next per-frame refresh.
		for (int i = 0; i < statusEffects.Count; i++)
		{
			if (statusEffects[i].name == statusEffect.name)
			{
				statusEffects[i] = statusEffect.Copy();
				return;
			}
		}

		statusEffects.Add(statusEffect.Copy());
		healthBar.RefreshStatusDisplay();
	}


	protected virtual void OnDeath()
	{
		gameObject.SetActive(false);
	}
	
	public void Flash()
	{
		if (spriteRenderer != null)
        {
			Material characterMaterial = spriteRenderer.material;
			characterMaterial.EnableKeyword("_EMISSION");
			// Emission goes from black to white in 0.05 s, then back to black in 0.1 s.
			LeanTween.value(
						spriteRenderer.gameObject,
						val => characterMaterial.SetColor("_EmissionColor", val),
						Color.black,
						Color.white,
						0.05f
						).setEaseOutExpo().setOnComplete(() =>
						{
							LeanTween.value(
							spriteRenderer.gameObject,
							val => characterMaterial.SetColor("_EmissionColor", val),
							Color.white,
							Color.black,
							0.1f
							).setEaseInExpo();
						}
			);
        }
	}

	
	public virtual void TakeDamage(float damage)
    {
		_hp -= damage;

        if (_hp <= 0)
        {
            OnDeath();
        }

		healthBar.gameObject.SetActive(true);
		healthBar.SetHealth(_hp);	
	}


	protected void ProcessStatusEffects()
    {
        // Reset every frame, so a speed change lasts only while an effect keeps applying it in
        // Process.
        speedModifier = 1f;
	    
		// Walks backwards so that RemoveAt does not shift entries not yet visited.
		for (int i = statusEffects.Count-1; i >= 0; i--)
		{
			if (statusEffects[i] != null) 
			{
				statusEffects[i].Process(this);
				if (statusEffects[i].length <= 0)
				{
					statusEffects.RemoveAt(i);
					healthBar.SetStatusEffectList(statusEffects);
				}
			}
		}

		healthBar.RefreshStatusDisplay();
	}


	public StatusEffect[] GetStatusEffects()
    {
        return statusEffects.ToArray();
    }

	
	public void SetHPToMax()
    {
		_hp = baseHP;
    }
}
