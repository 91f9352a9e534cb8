/*
 * Drives enemy waves in order. Awake maps each unit type to its prefab. The Spawn coroutine then,
 * for each wave object, opens the spawn point's portal, waits the wave's timeWait, closes it, and
 * waits for that wave's own Spawn coroutine before moving on. After the last wave it waits three
 * more seconds and sets endSpawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour {

    public GameObject waypoints;
    public GameObject prefJeepMG, prefJeepRocket, prefTankKrestovik, prefTankMamontT1, prefTankMamontT3, prefTankISV, prefAPC, prefHelicopter,
        prefBOSS, prefBoatGun, prefBoatMissile;

    /// <summary>
    /// SpawnUnitsGroup reads this through its indexer at spawn time, so every TypeUnit a wave uses
    /// needs an entry here.
    /// </summary>
    public Dictionary<TypeUnit, GameObject> unitPrefabs;

    public Transform spawnPoint;
    public bool endSpawn;

    public GameObject[] waves;
    public int index_current_wave;
    public SpawnWave wave;

    void Awake()
    {
        unitPrefabs = new Dictionary<TypeUnit, GameObject>();
        unitPrefabs.Add(TypeUnit.JEEP_MG, prefJeepMG);
        unitPrefabs.Add(TypeUnit.JEEP_ROCKET, prefJeepRocket);
        unitPrefabs.Add(TypeUnit.TANK_KRESTOVIK, prefTankKrestovik);
        unitPrefabs.Add(TypeUnit.TANK_MAMONT_T1, prefTankMamontT1);
        unitPrefabs.Add(TypeUnit.TANK_MAMONT_T3, prefTankMamontT3);
        unitPrefabs.Add(TypeUnit.TANK_ISV, prefTankISV);
        unitPrefabs.Add(TypeUnit.APC, prefAPC);
        unitPrefabs.Add(TypeUnit.HELICOPTER, prefHelicopter);
        unitPrefabs.Add(TypeUnit.TANK_BOSS, prefBOSS);
        unitPrefabs.Add(TypeUnit.BOAT_GUN, prefBoatGun);
        unitPrefabs.Add(TypeUnit.BOAT_MISSILE, prefBoatMissile);

        if (!spawnPoint)
            Debug.LogError("Не установлена точка спауна юнитов");
    }

    void Start () {
       StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        while (index_current_wave < waves.Length)
        {
            wave = waves[index_current_wave].GetComponent<SpawnWave>();
            var spm = spawnPoint.GetComponent<SpawnPointManager>();
            spm.ActivatePortal(wave.timeWait);

            yield return new WaitForSeconds(wave.timeWait);    

            spm.DeactivatePortal();
            // Yielding the nested coroutine pauses this loop until the wave's Spawn finishes. That
            // takes the wave's timeSpawn seconds, not until all its units exist.
            yield return StartCoroutine(wave.Spawn());
            index_current_wave++;
        }
        yield return new WaitForSeconds(3);
        endSpawn = true;
    }

    public enum TypeUnit
    {
        JEEP_MG, JEEP_ROCKET, TANK_KRESTOVIK, TANK_MAMONT_T1, TANK_MAMONT_T3, TANK_ISV,
        APC, HELICOPTER, TANK_BOSS, BOAT_GUN, BOAT_MISSILE
    }
}
