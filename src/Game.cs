/*
 * Holds the game-wide static state: the chosen tower and research type, the selected unit, gold,
 * stars, opening_level and per-tower research levels. Awake resets gold, builds the tower and
 * research key maps and then loads saved values, and that load depends on the maps. OnDisable
 * saves the values back. Number values are kept in memory only in BSF-encrypted form behind int
 * properties. Saved values go through PlayerPrefs with both key and value AES-encrypted, using the
 * plain key as the password.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using AssemblyCSharp.Scripts.Common;
using UnityEngine;

public class Game : MonoBehaviour 
{
	public static int main_scene = 0;
	public static int current_scene = 0; // сцена-карта, на которой мы находимся
	
	public static bool isBackFromMission = false;
	
	public static TypeTower current_tower = TypeTower.LAV;
	public static TypeReserch current_reserch = TypeReserch.ARMOR;
	
	/// <summary>
	/// Each research level adds this fraction to a stat, so level 3 multiplies it by 1.3 in
	/// TowerAI.
	/// </summary>
	public static float reserch_multipler = 0.1f; // множитель исследования
	public static int reserch_cost = 0; // цена исследования, которое исследуется в данный момент
	
	
	public GameObject prefabLAV;
	public GameObject prefabT90;
	public GameObject prefabMamont;
	public GameObject prefabMamontD;
	public GameObject prefabBuratino;
	public GameObject prefabPlatform;
	
	public static bool is_gold = false; // вид валюты
	
	public static GameObject selected_unit; // выбранный юнит(твой)
	
	static string _opening_level = string.Empty;
	
	public static Dictionary<TypeTower, string> tower_key;
	
	/// <summary>
	/// An instance map because the prefabs are Inspector fields, unlike the static key maps.
	/// </summary>
	public Dictionary<TypeTower, GameObject> tower_prefab;

	public static Dictionary<TypeReserch, string> reserch_key;
	
	public static List<research> researches;
	
	public static string key_selected_btn_reserch;
	public static int lvl_value_selected_btn_reserch;
	public static int button_reserch_level;
	
	const string keyOpenLvl = "OPENLVL";
	static string _stars = string.Empty;
	const string keyStars = "STARS";
	
	public const float starsMultipler = 3.415f;
	
	static string _stars_drive = string.Empty;
	const string keyStarsDrive = "STARSDRIVE";
	
	static string _gold = string.Empty;
	const string keyGolg = "GOLD";
	const int start_gold = 15000;
	/// <summary>
	/// Stored encrypted like gold; free_gold_pack reads it back as 7000.
	/// </summary>
	static string _free_gold_pack = BSF.Encrypt("7000", keyGolg);
	
	void Awake()
	{	
		// Gold always starts at start_gold; SaveParameters never stores it.
		gold = start_gold;
		
		tower_key = new Dictionary<TypeTower, string>()
		{
			{TypeTower.LAV, "LAV"},
			{TypeTower.T90, "T90"},
			{TypeTower.MAMONT, "MAMONT"},
			{TypeTower.MAMONT_D, "MAMONT_D"},
			{TypeTower.BURATINO, "BURATINO"}
		};		
		
		reserch_key = new Dictionary<TypeReserch, string>()
		{
			{TypeReserch.ARMOR, "ARMOR"},
			{TypeReserch.HEALTH, "HEALTH"},
			{TypeReserch.RADIUS, "RADIUS"},
			{TypeReserch.RATE, "RATE"},
			{TypeReserch.DAMAGE, "DAMAGE"},
			{TypeReserch.ALL5, "ALL5"}
		};
		
		tower_prefab = new Dictionary<TypeTower, GameObject>() 
		{
			{TypeTower.LAV, prefabLAV},
			{TypeTower.T90, prefabT90},
			{TypeTower.MAMONT, prefabMamont},
			{TypeTower.MAMONT_D, prefabMamontD},
			{TypeTower.BURATINO, prefabBuratino}
		};
		
		// Must come after the dictionaries are built, because ReadReserches iterates over them.
		LoadParameters();
	}
	
	void Start()
	{
	   Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void OnDisable()
	{
		SaveParameters();
	}
	
	void Update()
	{
		// LAV with RATE gives the key LAVRATE. The level of the matching entry is cached in
		// lvl_value_selected_btn_reserch, and with no match the old value stays.
		key_selected_btn_reserch = tower_key[current_tower] + reserch_key[current_reserch];
		foreach (var res in researches)
		{
			if (res.key == key_selected_btn_reserch)
			{
				lvl_value_selected_btn_reserch = res.val;
			}
		}
	}
	
	public static void LoadParameters()
	{
		gold = start_gold;
		opening_level = Load(keyOpenLvl, 0);
		stars = Load(keyStars, 10);
		stars_drive = Load(keyStarsDrive, 10);
		ReadReserches();
	}
	
	public static void SaveParameters()
	{
		Save(keyOpenLvl, opening_level.ToString());
		Save(keyStars, stars.ToString());
		Save(keyStarsDrive, stars_drive.ToString());
		SaveResearches();
		// Flushes PlayerPrefs once all the values are set.
		PlayerPrefs.Save();
	}
	
	public static void ReadReserches()
	{
		researches = new List<research>();
		
		// 5 towers times 6 research types give 30 entries, each loaded with a default of 0.
		foreach (var tower in tower_key)
		{
			foreach (var reserch in reserch_key)
			{
				string key = tower.Value + reserch.Value;
				int res = Load(key, 0);
				research r = new research(key, res);
				researches.Add(r);
			}
		}
	}
	
	static void SaveResearches()
	{
		foreach (var r in researches)
		{
			Save(r.key, r.val.ToString());
		}
	}
	
	public static int GetCurrentLvlFromResearchKey(string key)
	{
		foreach (var res in researches)
		{
			if (res.key == key)
			{
				return res.val;
			}
		}
		// An unknown key reads as level 0.
		return 0;
	}
	
	public static void SetCurrentLvlFromResearchKey(string key, int val)
	{
		foreach (var res in researches)
		{
			if (res.key == key)
			{
				// Every entry with this key is updated; an unknown key changes nothing.
				res.val = val;
			}
		}
	}
	
	public static int opening_level
	{
	    get
	    {
		    // Decrypts on each read and encrypts on each write, so the field never holds the plain
		    // number.
		    return System.Convert.ToInt32(BSF.Decrypt(_opening_level, keyOpenLvl));
	    }
	    set
	    {
		    _opening_level = BSF.Encrypt(value.ToString(), keyOpenLvl);
	    }
	}
	
	public static int stars
	{
	    get
	    {
		    return System.Convert.ToInt32(BSF.Decrypt(_stars, keyStars));
	    }
	    set
	    {
		    _stars = BSF.Encrypt(value.ToString(), keyStars);
	    }
	}
	
	public static int stars_drive
	{
	    get
	    {
		    return System.Convert.ToInt32(BSF.Decrypt(_stars_drive, keyStarsDrive));
	    }
	    set
	    {
		    _stars_drive = BSF.Encrypt(value.ToString(), keyStarsDrive);
	    }
	}
	
	public static int gold
	{
	    get
	    {
		    return System.Convert.ToInt32(BSF.Decrypt(_gold, keyGolg));
	    }
	    set
	    {
		    _gold = BSF.Encrypt(value.ToString(), keyGolg);
	    }
	}
	
	public static int free_gold_pack
	{
		get
		{
			return System.Convert.ToInt32(BSF.Decrypt(_free_gold_pack, keyGolg));
		}
	}
	
	public static string currentReserchKey
	{
		get
		{
			return reserch_key[current_reserch];
		}
	}
	
	public static string currentTowerKey
	{
		get
		{
			return tower_key[current_tower];
		}
	}
	
	public enum TypeReserch // тип исследования
	{
		ARMOR, // броня
		HEALTH, // здоровье
		RADIUS, // радиус
		RATE, // скорострельность
		DAMAGE, // урон
		ALL5 // все параметры
	}
	
	public static void Save(string key, string value)
	{
		// Load rebuilds the same PlayerPrefs key by encrypting the plain name with itself.
		string key_aes = AES.Encrypt(key, key);
		string value_aes = AES.Encrypt(value, key);
		PlayerPrefs.SetString(key_aes, value_aes);
	}
	
	public static string Load(string key)
	{
		string result = AES.Decrypt(PlayerPrefs.GetString(AES.Encrypt(key, key), string.Empty), key);
		if (result != null && result != string.Empty)
		{
			return result;
		}
		else
		{
			return string.Empty;
		}
	}
	
	public static int Load(string key, int defaulth_value)
	{
		string result = AES.Decrypt(PlayerPrefs.GetString(AES.Encrypt(key, key), string.Empty), key);
		try
		{
			return System.Convert.ToInt32(result);
		}
		catch
		{
			return defaulth_value;
		}	
	}
}
