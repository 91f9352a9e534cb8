/*
 * Moves a shell forward along its local up axis on each physics step and checks ahead with a short
 * ray. A hit on an object carrying target_tag applies armor-reduced damage through AI.SetDamage,
 * and a rock hit only detonates. Subclasses that implement IAmmoAI supply their own armor formula
 * and their brick handling through HitToObject. The shooter sets damage, tag and mask right after
 * spawning the shell.
 */
using UnityEngine;

public class AmmoAI : MonoBehaviour 
{	
	public float speed_move = 2;
	protected float damage = 50;
	public GameObject smallExplosion;
	public LayerMask target_mask;
	public string target_tag;	
	protected RaycastHit2D r_hit;
	
	protected const string brick_tag = "brick";
	protected const string rock_tag = "rock";
	
	public bool onGismo = false;	
	IAmmoAI iAmmo;

	protected virtual void Awake()
	{
		smallExplosion.SetActive(false);
	}
	
	void Start()
	{
		// Cast once so that FixedUpdate can tell whether the concrete shell has its own rules.
		iAmmo = this as IAmmoAI;
	}
	
	protected virtual void FixedUpdate()
	{
		gameObject.transform.Translate(Vector2.up * speed_move * Time.fixedDeltaTime);
		// A short 0.1 ray along the shell's heading is cast after each move to detect contact ahead
		// of the shell.
		r_hit = Physics2D.Raycast(gameObject.transform.position, gameObject.transform.TransformDirection(Vector2.up), 0.1f, target_mask);
		if (r_hit)
		{
			if (r_hit.collider.gameObject.tag == target_tag)
			{
				AI ai = r_hit.collider.gameObject.GetComponent<AI>();
				if (iAmmo != null)
				{
					iAmmo.CalculateDamageForArmor(ai);
				}
				else
				{
					// The default rule subtracts the armor percentage, so armor 10 turns 50 damage
					// into 45.
					float i = ai.current_armor / 100f;
					damage -= damage * i;
				}
				ai.SetDamage(damage);
				DetonateAmmo();
				Destroy(gameObject);
			}
			if (r_hit.collider.gameObject.tag == rock_tag)
			{
				DetonateAmmo();
				Destroy(gameObject);
			}
			// Runs for any ray hit, after the tag checks, so a subclass also sees bricks.
			if(iAmmo != null)
			{
				iAmmo.HitToObject();
			}
		}		
	}
	
	protected virtual void DetonateAmmo()
	{
		if (smallExplosion)
		{
			// Detached so the explosion outlives the shell, and it is removed after one second.
			smallExplosion.transform.parent = null;
			smallExplosion.SetActive(true);
			Destroy(smallExplosion, 1f);
		}
	}
	
	public void SetDamage(float damage)
	{
		this.damage = damage;
	}
	
	void OnDrawGizmos()
	{
		if (onGismo)
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawRay(transform.position, transform.TransformDirection(Vector2.up) * 0.1f);
		}
	}
}
