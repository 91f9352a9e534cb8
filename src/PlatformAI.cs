/*
 * Tints its sprite green while it is Game.selected_unit and white otherwise; clicking it makes it
 * the selected unit.
 */
using UnityEngine;

public class PlatformAI : MonoBehaviour 
{	
	SpriteRenderer s_render;
	
	void Start()
	{
		s_render = GetComponent<SpriteRenderer>();
	}
	
	void Update()
	{		
		if (gameObject == Game.selected_unit)
		{
			s_render.color = Color.green;
		}
		else
		{
			s_render.color = Color.white;
		}
	}
	
	void OnMouseDown()
	{
		Game.selected_unit = this.gameObject;
	}
}
