/*
 * A rocket shell that multiplies its damage by dmg_mult_heavy_armor against any armored target. On
 * a brick it detonates, plays the debris effect and sound at the brick, and removes both the brick
 * and itself.
 */
using UnityEngine;

public class RocketAI : AmmoAI, IAmmoAI
{
	public ParticleSystem brickDestroy;
	public float dmg_mult_heavy_armor = 2f;
	public AudioClip clipDetonate;
	Tools tools;
	
	protected override void Awake()
	{
		base.Awake();
		tools = gameObject.AddComponent<Tools>();
	}
	
	public void CalculateDamageForArmor(AI ai_target)
	{
		float d = ai_target.current_armor / 100f;
		// Armor 10 with the default multiplier turns 50 damage into 100; zero armor leaves the
		// damage unchanged.
		if (d > 0f) // если у цели есть броня, то урон увеличивается
		{
			damage *= dmg_mult_heavy_armor;
			return;
		}
		// иначе вычитаем процент брони
		damage -= damage * d;
	}
	
	public void HitToObject()
	{
		if (r_hit.collider.gameObject.tag == brick_tag)
		{
			DetonateAmmo();
			// The brick and the rocket are removed only when brickDestroy is assigned.
			if(r_hit.collider.gameObject && brickDestroy)
			{
				if (clipDetonate)
				{
					var audioSource = tools.CreateAudioSource("detonate_brick", 20f, 1f, clipDetonate, false, true, true);
					// Detached from the rocket so the sound outlives it, and it is removed after
					// one second.
					audioSource.gameObject.transform.parent = null;
					Destroy(audioSource.gameObject, 1f);
				}
				brickDestroy.transform.parent = null;
				brickDestroy.transform.position = r_hit.collider.gameObject.transform.position;
				Destroy(r_hit.collider.gameObject);
				brickDestroy.Play();
				Destroy(brickDestroy.gameObject, 0.5f);
				Destroy(gameObject);
			}
		}
	}
}
