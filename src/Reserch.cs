/*
 * Stores research levels and shows their effect on the selected tower. research keeps a key and an
 * integer level only in Encode form and decodes them on every read. Each frame, the Reserch panel
 * takes the tower prefab's TowerAI base stats and scales them by the stored level for each key. It
 * also previews the level chosen through a ReserchButton or ReserchAll5Button, which write
 * Game.button_reserch_level, current_reserch and reserch_cost. Upgrade spends stars to store that
 * level, and ResetClick zeroes every level and refunds part of the stars earned.
 */
using UnityEngine.UI;
using UnityEngine;
using AssemblyCSharp.Scripts.Common;

public class research
{
	/// <summary>
	/// Both fields hold encoded text; the properties are the only way to read or write plain
	/// values.
	/// </summary>
	private string _key;
	private string _val;

	public string key 
	{ 
		get {
			return _key.Decode();
		} 
		set {
			_key = value.Encode();
		}
	}
	public int val 
	{ 
		get {
			// Convert.ToInt32 throws if the decoded text is not an integer.
			return System.Convert.ToInt32( _val.Decode());
		} 
		set {
			_val = value.ToString().Encode();
		}
	}
	public research(string key, int val)
	{
		this.key = key;
		this.val = val;
	}
}

public class Reserch : MonoBehaviour {

	public Text armor,health,radius,rate,damage; // title values
	public Image lav25,t90,mamont,mamont_d,buratino;
	public Text stars,reserch_cost;
	public GameObject panelResetReserch;

	private Game g;

	void Awake()
	{
		g = FindObjectOfType<Game> ();

		panelResetReserch.gameObject.SetActive (false);
	}

	void Update() 
	{
		stars.text = Game.stars.ToString ();

		reserch_cost.text = Game.reserch_cost.ToString ();

		UpdateReserchInfo();
	}

	public void Upgrade()
	{
		// Only the level directly after Game.lvl_value_selected_btn_reserch can be bought. If that
		// value is 2, only a level-3 button passes.
		if (Game.button_reserch_level != Game.lvl_value_selected_btn_reserch + 1)  
		{
			return;
		}

		// With too few stars, the no-stars panel opens and nothing changes.
		if (Game.stars < Game.reserch_cost) 
		{
			FindObjectOfType<MainMenuUI>().ClickNoStars(true);
			return;
		}

		if (Game.button_reserch_level != Game.lvl_value_selected_btn_reserch + 1)  
		{
			return;
		}

		// For ALL5, the chosen level is written to every research key of the current tower, then
		// to the selected key below, while the cost is charged once.
		if (Game.current_reserch == Game.TypeReserch.ALL5) 
		{
			foreach(var res in Game.reserch_key)
			{
				Game.SetCurrentLvlFromResearchKey(Game.tower_key[Game.current_tower] + Game.reserch_key[res.Key],  Game.button_reserch_level);
			}
		}

		Game.SetCurrentLvlFromResearchKey( Game.key_selected_btn_reserch, Game.button_reserch_level);
		// Stars are deducted after the levels are stored.
		Game.stars -= Game.reserch_cost;
	}
		
	private void UpdateReserchInfo()
	{
		TowerAI tAI = g.tower_prefab [Game.current_tower].GetComponent<TowerAI>();

		lav25.gameObject.SetActive (Game.current_tower == TypeTower.LAV);
		t90.gameObject.SetActive (Game.current_tower == TypeTower.T90);
		mamont.gameObject.SetActive (Game.current_tower ==  TypeTower.MAMONT);
		mamont_d.gameObject.SetActive (Game.current_tower ==  TypeTower.MAMONT_D);
		buratino.gameObject.SetActive (Game.current_tower ==  TypeTower.BURATINO);

		string key_armor	= Game.currentTowerKey  + Game.reserch_key[Game.TypeReserch.ARMOR];
		string key_health	= Game.currentTowerKey +  Game.reserch_key[Game.TypeReserch.HEALTH];
		string key_radius	= Game.currentTowerKey  + Game.reserch_key[Game.TypeReserch.RADIUS];
		string key_rate		= Game.currentTowerKey +  Game.reserch_key[Game.TypeReserch.RATE];
		string key_damage	= Game.currentTowerKey +  Game.reserch_key[Game.TypeReserch.DAMAGE];

		float current_armor		= CalculateCurrentParameter (tAI.armor, key_armor);
		float current_health	= CalculateCurrentParameter (tAI.health, key_health);
		float current_radius 	= CalculateCurrentParameter (tAI.max_attack_distance, key_radius);
		// Rate is shown as seconds between shots, 60 divided by the scaled shots per minute. For
		// example, 30 shots a minute at level 0 gives 2.00.
		float current_rate 		= 60 / CalculateCurrentParameter(tAI.shots_per_minute, key_rate);
		float current_damage 	= CalculateCurrentParameter(tAI.damage , key_damage);

		armor.text = string.Format("{0}", current_armor.ToString());
		health.text = string.Format("{0}", current_health.ToString());
		radius.text = string.Format("{0}", current_radius.ToString("0.00"));
		rate.text = string.Format("{0}", current_rate.ToString("0.00"));
		damage.text = string.Format("{0}", current_damage.ToString());

		float updated_parameter = 0;
		// Appends a preview in brackets for the chosen research. The preview never shows a value
		// worse than the current one, so a level already passed just repeats the current value.
		switch (Game.current_reserch) 
		{
		case Game.TypeReserch.ARMOR:
			{
				updated_parameter = CalculateUpdatedParameter(tAI.armor);
				armor.text = string.Format( "{0} ({1})", current_armor.ToString (), (current_armor >= updated_parameter ? current_armor.ToString() : updated_parameter.ToString()));
				break;
			}
		case Game.TypeReserch.HEALTH:
			{
				updated_parameter = CalculateUpdatedParameter(tAI.health);
				health.text = string.Format( "{0} ({1})", current_health.ToString (), (current_health >= updated_parameter ? current_health.ToString() : updated_parameter.ToString()));
				break;
			}
		case Game.TypeReserch.RADIUS:
			{
				updated_parameter = CalculateUpdatedParameter(tAI.max_attack_distance);
				radius.text = string.Format( "{0} ({1})", current_radius.ToString ("0.00"), (current_radius >= updated_parameter ? current_radius.ToString("0.00") : updated_parameter.ToString("0.00")));
				break;			
			}
		case Game.TypeReserch.RATE:
			{
				updated_parameter = 60 / CalculateUpdatedParameter(tAI.shots_per_minute);
				// For rate, a lower interval is better, so the comparison is reversed.
				rate.text = string.Format( "{0} ({1})", current_rate.ToString ("0.00"), (current_rate <= updated_parameter ? current_rate.ToString("0.00") : updated_parameter.ToString("0.00")));
				break;			
			}
		case Game.TypeReserch.DAMAGE:
			{
				updated_parameter = CalculateUpdatedParameter(tAI.damage);
				damage.text = string.Format( "{0} ({1})", current_damage.ToString (), (current_damage >= updated_parameter ? current_damage.ToString() : updated_parameter.ToString()));
				break;
			}
		case Game.TypeReserch.ALL5:
			{
				updated_parameter = CalculateUpdatedParameter(tAI.armor);
				armor.text = string.Format( "{0} ({1})", current_armor.ToString (), (current_armor >= updated_parameter ? current_armor.ToString() : updated_parameter.ToString()));

				updated_parameter = CalculateUpdatedParameter(tAI.health);
				health.text = string.Format( "{0} ({1})", current_health.ToString (), (current_health >= updated_parameter ? current_health.ToString() : updated_parameter.ToString()));

				updated_parameter = CalculateUpdatedParameter(tAI.max_attack_distance);
				radius.text = string.Format( "{0} ({1})", current_radius.ToString ("0.00"), (current_radius >= updated_parameter ? current_radius.ToString("0.00") : updated_parameter.ToString("0.00")));

				updated_parameter = 60 / CalculateUpdatedParameter(tAI.shots_per_minute);
				rate.text = string.Format( "{0} ({1})", current_rate.ToString ("0.00"), (current_rate <= updated_parameter ? current_rate.ToString("0.00") : updated_parameter.ToString("0.00")));

				updated_parameter = CalculateUpdatedParameter(tAI.damage);
				damage.text = string.Format( "{0} ({1})", current_damage.ToString (), (current_damage >= updated_parameter ? current_damage.ToString() : updated_parameter.ToString()));
				break;
			}
		default:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Scales a base stat linearly by the stored level of the matching key. For example, a base of
	/// 100 at level 2 with a multiplier of 0.1 gives 120. It returns 0 when no research entry has
	/// that key.
	/// </summary>
	private float CalculateCurrentParameter(float val, string key)
	{
		foreach (var res in Game.researches) 
		{
			if (res.key == key) 
			{
				return val * (1.0f + res.val * Game.reserch_multipler);
			}
		}

		return 0;
	}

	private float CalculateUpdatedParameter(float val)
	{
		// Uses the level of the clicked button instead of the stored level, which gives the value
		// the upgrade would produce.
		return val * (1.0f + Game.button_reserch_level * Game.reserch_multipler);
	}

	public void ResetClick()
	{
		foreach (var res in Game.researches) 
		{
			res.val = 0;
		}

		Game.stars = 0;
		// Unspent stars are dropped, and the player gets 80% of all stars ever earned, truncated.
		// For example, a stars_drive of 25 gives 20.
		Game.stars += (int)(0.8f * Game.stars_drive);
		panelResetReserch.gameObject.SetActive (false);
	}
}
