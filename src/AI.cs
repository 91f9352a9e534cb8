/*
 * Holds the combat logic that towers and enemies share. A coroutine polls for objects carrying
 * enemy_tag, picks the nearest one within max_attack_distance, turns the turret toward it and
 * starts an attack coroutine that spawns ammo at the barrel end. Subclasses must set enemy_tag
 * before calling base Start, because the search starts there. Hits arrive through SetDamage, which
 * clamps health, plays smoke at thresholds and calls the overridable DestroyThisUnit at zero.
 * Clicking a unit that has a range sprite makes it Game.selected_unit and shows its attack radius
 * for a short time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour
{
	protected string enemy_tag = string.Empty;
	float nearest_distance = float.MaxValue; // дистанция до ближайшей цели

	public float health = 1000f; // здоровье
	[SerializeField] protected float current_health; // текущее здоровье
	public float armor = 10f; // броня
	[HideInInspector] public float current_armor;
	public float damage = 50f; // урон
	public float max_attack_distance = 2f; // максимальная дистанция для атаки ближайших целей
	public GameObject turret; // поворотный механизм
	public GameObject ammo; // снаряд
	public float shots_per_minute = 10f; // сколько выстелов в минуту = 10
	List<GameObject> targets;
	GameObject current_target; // текущая цель	
	public LayerMask target_mask;
	public GameObject gun_berel_end; // конец ствола для реализации эффекта пламени
	public ParticleSystem smog_nuclear;
	public ParticleSystem smog_white;
	public int length_firing_line = 3; // длина очереди
	protected float time_between_shots;
	bool isFiring;
	
	public GameObject destroy_sprite;	
	float radius_scale = .5f;
	public GameObject radius_range;
	float radius_time = 1f;
	float radius_timer;
	Tools tools;
	public AudioClip shotClip;
	
	protected virtual void Start()
	{
		current_health = health;
		destroy_sprite.SetActive(false);
		current_armor = armor;
		tools = gameObject.AddComponent<Tools>();
		// With 10 shots per minute this gives 6 seconds between shots.
		time_between_shots = 60 / shots_per_minute;
		StartCoroutine(SearchNearestTarget());
	}
	
	protected virtual void Update()
	{
		if (radius_range)
		{
			if (Game.selected_unit == this.gameObject)
			{
				if (radius_timer > 0f)
				{
					// The range sprite is scaled by half the attack distance, so a distance of 2
					// gives a scale of 1. It shows only while this unit is selected and the
					// one-second timer set by a click is running.
					float d = radius_scale * max_attack_distance;
					Vector2 scale = new Vector2(d, d);
					radius_range.transform.localScale = scale;				
					radius_range.SetActive(true);					
					radius_timer -= Time.deltaTime;				
				}
				else
				{
					radius_range.SetActive(false);
				}
			}
			else
			{
				radius_range.SetActive(false);
			}
		}
	}
	
	void OnMouseDown()
	{
		if (radius_range)
		{
			radius_timer = radius_time;
			Game.selected_unit = this.gameObject;
		}
	}
	
	IEnumerator SearchNearestTarget()
	{
		while (true)
		{
			if (current_target)
			{
				// A target that has left range is dropped before the full scan below picks again.
				if (Vector2.Distance(transform.position, current_target.transform.position) > max_attack_distance || !TargetInSight())
				{
					current_target = null;
				}
			}			
			GameObject nearest = null;
			nearest_distance = float.MaxValue;
			// The list is rebuilt from the tagged objects on every pass, so destroyed objects drop
			// out.
			targets = new List<GameObject>(GameObject.FindGameObjectsWithTag(enemy_tag));
			foreach (var obj_target in targets)
			{
				float distance = Vector2.Distance(transform.position, obj_target.transform.position);
				if (distance < nearest_distance)
				{
					// Only candidates within range can become the nearest, so current_target ends
					// up null when nothing is in range.
					if (distance <= max_attack_distance)
					{
						nearest_distance = distance;
						nearest = obj_target;
					}
				}
			}
			current_target = nearest;
						
			if (current_target && nearest_distance <= max_attack_distance)
			{
				RotationToTarget(turret.transform, current_target.transform);
				// isFiring keeps only one AttackTarget running at a time; that coroutine clears
				// the flag when it finishes.
				if (!isFiring)
				{
					if (TargetInSight())
					{
						isFiring = true;
						StartCoroutine(AttackTarget());
					}
				}
			}
			// Waits about one frame between scans.
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
	
	IEnumerator AttackTarget()
	{
		if(isFiring)
		{
			if (current_target)
			{
				// Under one second between shots (over 60 per minute), the unit fires a burst of
				// length_firing_line shots and then pauses 1 to 2 seconds. Otherwise it fires one
				// shot and waits the full interval.
				if (time_between_shots < 1f)
				{
					for (int i = 0; i < length_firing_line; i++)
					{					
						yield return StartCoroutine(Shot());
						yield return new WaitForSeconds(time_between_shots);
					}
					yield return new WaitForSeconds(Random.Range(1f, 2f));
					isFiring = false;
				}
				else
				{
					yield return StartCoroutine(Shot());
					yield return new WaitForSeconds(time_between_shots);
					isFiring = false;
				}
			}
			else
			{
				yield return new WaitForSeconds(0.1f);
				isFiring = false;
			}
		}	
	}
	
	IEnumerator Shot()
	{
		AmmoAI ammo_obj = 
			Instantiate(ammo, gun_berel_end.transform.position, gun_berel_end.transform.rotation).GetComponent<AmmoAI>();
		ammo_obj.SetDamage(damage);
		if (current_target)
		{
			ammo_obj.target_tag = current_target.tag;
			ammo_obj.target_mask = target_mask;
		}
		if (shotClip)
		{
			tools.CreateAudioSource("shotClip", 20f, 1f, shotClip, false, true, true);
		}
		yield return new WaitForSeconds(0.01f);
	}
	
	public void SetDamage(float dmg)
	{
		// Returning at zero health keeps a dead unit from being destroyed twice.
		if (current_health <= 0f)
		{
			return;
		}
		if (dmg > current_health)
		{
			current_health = 0;
		}
		else
		{
			current_health -= dmg;
		}
		if (current_health <= 0f)
		{
			// Destroy takes effect at the end of the frame, so the smoke checks below still run.
			DestroyThisUnit();
		}
		
		// For example, 300 of 1000 health gives 0.3, which is below both thresholds, so both
		// smokes play.
		float cur_val = current_health / health;
		if (cur_val < 0.66f) // если здоровье меньше 2/3
		{
			if (smog_white)
			{
				if (!smog_white.isPlaying)
				{
					smog_white.Play();
				}
			}
		}
		if (cur_val < 0.33f) // если здоровье меньше 1/3
		{			
			if (smog_nuclear)
			{
				if (!smog_nuclear.isPlaying)
				{
					smog_nuclear.Play();
				}
			}
		}
	}
	
	protected virtual void DestroyThisUnit()
	{
		// The wreck sprite is detached so it outlives the unit, and it is removed after one
		// second.
		destroy_sprite.transform.parent = null;
		destroy_sprite.SetActive(true);
		Destroy(gameObject);
		Destroy(destroy_sprite, 1f);
	}
	
	protected void RotationToTarget(Transform obj, Transform target) 
    {
        Vector3 diference = target.position - obj.position;
        if (diference != Vector3.zero)
        {
            // Atan2(-x, y) measures the angle from the up axis. A target straight to the right
            // gives -90 degrees, which turns the object's up side toward it.
            float rotation = Mathf.Atan2(-diference.x, diference.y) * Mathf.Rad2Deg;
            obj.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
        }
    }
	
	bool TargetInSight()
	{
		// Sight here only checks that the target still exists.
		if (!current_target)
		{
			return false;
		}
		return true;
	}
}
