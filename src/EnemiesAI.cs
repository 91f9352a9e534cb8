/*
 * An enemy unit that follows the waypoints of an assigned Waypoints object and attacks objects
 * tagged tower. Update keeps it moving forward along its local up axis. Meanwhile MoveToPoint
 * turns it toward the current waypoint and snaps it onto each point once it comes within
 * distance_to_change_waypoints. After the last waypoint it removes itself and damages the object
 * tagged headquaters. Only being destroyed in combat pays cost_destroy gold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemiesAI : AI
{
	List<Transform> waypointList;
	int index_current_waypoint;
	public float distance_to_change_waypoints = 0.2f;
	Transform current_waypoint;
	public GameObject waypoints;
	public float speed_rotation_body = 10f;
	public float speed_move = 1.5f;
	GameObject headquaters;
	public float damage_to_hq = 500f;
	
	public int cost_destroy = 50;
	
	protected override void Start()
	{
		// Set before base.Start, which begins the target search with this tag.
		enemy_tag = "tower";
		headquaters = GameObject.FindGameObjectWithTag("headquaters");
		waypointList = new List<Transform>();
		var arr_wp = waypoints.GetComponent<Waypoints>().waypoints;
		for (int i = 0; i < arr_wp.Length; i ++)
		{
			waypointList.Add(arr_wp[i]);
		}
		if (waypointList.Count > 0)
		{
			index_current_waypoint = 0;
			current_waypoint = waypointList[index_current_waypoint];
			StartCoroutine(MoveToPoint());
		}
		else
		{
			Debug.Log("Отсутствует маршрут движения");
		}
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
		transform.Translate(Vector2.up * speed_move * Time.deltaTime);
	}
	
	protected override void DestroyThisUnit()
	{
		Game.gold += cost_destroy;
		base.DestroyThisUnit();
	}
	
	IEnumerator MoveToPoint() // реализует достижение каждой следующей точки маршрута
	{
		while (true)
		{
			if (index_current_waypoint < waypointList.Count)
			{
				if (Vector2.Distance(transform.position, current_waypoint.position) <= distance_to_change_waypoints)
				{
					// Snapping puts the unit exactly on the point before it turns toward the next
					// one.
					transform.position = current_waypoint.position;
					index_current_waypoint += 1;
					if (index_current_waypoint != waypointList.Count)
					{
						current_waypoint = waypointList[index_current_waypoint]; // обновляем маршрут движения
					}
					else
					{
						StartCoroutine(DamageHeadquarters());
						// Breaking out here makes DamageHeadquarters start only once for the final
						// waypoint.
						yield break;
					}
				}
				RotationToTarget(transform, current_waypoint);
			}
			else
			{
				StartCoroutine(DamageHeadquarters()); // достигли штаб-квартиры
			}
			yield return new WaitForSeconds(0.001f);
		}
	}
	
	IEnumerator DamageHeadquarters()
	{
		base.DestroyThisUnit(); // уничтожаем сами себя
		// The base DestroyThisUnit is called, so reaching the headquarters pays no cost_destroy.
		headquaters.GetComponent<HeadquatersAI>().SetDamage(damage_to_hq); // наносим повреждения
		yield return new WaitForSeconds(Time.fixedDeltaTime);
	}
}
