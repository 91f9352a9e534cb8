/*
 * Tracks headquarters health, which enemies reduce through SetDamage when they finish their route.
 * Each frame it writes the remaining percentage to the GameUI text. Damage below 80% and 45% of
 * health starts two smoke effects. Reaching zero starts a coroutine that plays the detonation
 * three times, then shows the defeat panel and pauses the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HeadquatersAI : MonoBehaviour
{
	public float health = 10000f;
	[HideInInspector] public float current_health;
	public ParticleSystem smallSmoke;
	public ParticleSystem nuclearSmoke;
	public ParticleSystem detonation;
	
	int crash_index;
	
	GameUI gui;
	
	void Start()
	{
		current_health = health;
		gui = FindObjectOfType<GameUI>();
	}
	
	void Update()
	{
		// 7500 of 10000 gives 75, which N0 formatting shows as "hq: 75%".
		float result = current_health / health * 100f;
		gui.base_health.text = string.Format("hq: {0}%", result.ToString("N0"));
	}
	
	public void SetDamage(float damage)
	{
		// This guard stops later hits from starting the crash coroutine again.
		if (current_health <= 0)
		{
			return;
		}
		if (current_health < damage)
		{
			current_health = 0;
		}
		else
		{
			current_health -= damage;
		}
		
		// если мы достигли определенного порога здоровья, то включаем систему частиц, которая имитирует дым
		if (current_health < 0.8*health && !smallSmoke.isPlaying)
		{	
			smallSmoke.Play();
		}
		if (current_health < 0.45*health && !nuclearSmoke.isPlaying)
		{
			nuclearSmoke.Play();
		}
		
		if(current_health <= 0)
		{
			current_health = 0;
			StartCoroutine(CrashHeadquaters());
		}
	}
	
	IEnumerator CrashHeadquaters()
	{
		while (crash_index < 3)
		{					
			detonation.Play();
			yield return new WaitForSeconds(detonation.main.duration + 0.2f);
			crash_index += 1;			
		}
		yield return new WaitForSeconds(3f);
		Debug.Log("Упс... Вы проиграли.");
		gui.panelWinLose.SetActive(true);
		gui.win_lose_text.text = "DEFEAT";
		gui.win_lose_text.color = Color.red;
		gui.reward_stars.text = string.Empty;
		// Set last because WaitForSeconds counts scaled time, which stops once timeScale is 0.
		Time.timeScale = 0;
	}	
}
