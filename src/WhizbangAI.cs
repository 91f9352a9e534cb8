/*
 * A shell that subtracts the target's armor percentage from its damage. On a brick it detonates,
 * plays the debris effect and sound there, and removes the brick and itself.
 */
using UnityEngine;

public class WhizbangAI : AmmoAI, IAmmoAI
{
	public ParticleSystem brickDestroy;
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
		// Armor 20 turns 50 damage into 40.
		damage -= damage * d;
	}
	
	public void HitToObject()
	{
		if (r_hit.collider.gameObject.tag == brick_tag)
		{
			DetonateAmmo();
			// The brick and the shell are removed only when brickDestroy is assigned.
			if(r_hit.collider.gameObject && brickDestroy)
			{
				if (clipDetonate)
				{
					var audioSource = tools.CreateAudioSource("detonate_brick", 20f, 1f, clipDetonate, false, true, true);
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
