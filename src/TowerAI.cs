/*
 * A player tower that targets objects tagged enemy. After base Start it scales armor, health,
 * range, fire rate and damage by this tower type's research levels. Each stat is multiplied by 1 +
 * level × 0.1, and the shot interval is then recomputed from the new rate. When destroyed, it
 * leaves a platform prefab at its position.
 */
using UnityEngine;

public class TowerAI : AI
{
	public TypeTower type_tower;
	public int cost;
	Game g;
	
	protected override void Start()
	{
		enemy_tag = "enemy";
		base.Start();
		g = FindObjectOfType<Game>();
		UpdateSetings(ref current_armor, GetReserchLevel(Game.TypeReserch.ARMOR));
		UpdateSetings(ref current_health, GetReserchLevel(Game.TypeReserch.HEALTH));
		UpdateSetings(ref max_attack_distance, GetReserchLevel(Game.TypeReserch.RADIUS));
		UpdateSetings(ref shots_per_minute, GetReserchLevel(Game.TypeReserch.RATE));
		// Level 2 on a rate of 10 gives 12 shots per minute, which is 5 seconds between shots.
		time_between_shots = 60 / shots_per_minute;
		UpdateSetings(ref damage, GetReserchLevel(Game.TypeReserch.DAMAGE));
	}
	
	protected override void DestroyThisUnit()
	{
		GameObject obj = Instantiate(g.prefabPlatform, transform.position, transform.rotation);
		obj.SetActive(false);
		base.DestroyThisUnit();
		obj.SetActive(true);
	}
	
	int GetReserchLevel(Game.TypeReserch type_reserch)
	{
		return Game.GetCurrentLvlFromResearchKey(Game.tower_key[type_tower] + Game.reserch_key[type_reserch]);
	}
	
	void UpdateSetings(ref float param, int reserch_level)
	{
		param *= 1 + reserch_level*Game.reserch_multipler;
	}
}
