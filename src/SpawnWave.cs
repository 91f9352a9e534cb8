/*
 * Holds a wave's composition, set per unit type in the inspector. Awake turns the counts into one
 * SpawnUnitsGroup per type. Spawn runs the non-empty groups side by side, each spreading its units
 * over timeSpawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnWave : MonoBehaviour {

    public bool endWave;

    public float timeWait = 5;//время ожидания, перед спауном волны
    public float timeSpawn = 10;//время спауна всей волны

    //количество юнитов
    public int amountJeepMG = 0, amountJeepRocket = 0, amountTankKrestovik = 0,
        amountTankMamontT1 = 0, amountTankMamontT3 = 0, amountTankIsv = 0,
        amountAPC = 0, amountHelicopter = 0, amountTankBoss = 0,
        amountBoatGun = 0, amountBoatMissile = 0;

    List<SpawnUnitsGroup> unitGroups;
    SpawnManager sm;

    void Awake()
    {
        // GetComponentInParent checks this object first, then its parents. The manager found here
        // supplies the prefabs, spawn point and waypoints.
        sm = gameObject.GetComponentInParent<SpawnManager>();

        // Counts are read once here, so changing the amounts after Awake does not affect the
        // groups.
        unitGroups = new List<SpawnUnitsGroup>()
        {
            new SpawnUnitsGroup(SpawnManager.TypeUnit.JEEP_MG,         amountJeepMG,         timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.JEEP_ROCKET,     amountJeepRocket,     timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_KRESTOVIK,  amountTankKrestovik,  timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_MAMONT_T1,  amountTankMamontT1,   timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_MAMONT_T3,  amountTankMamontT3,   timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_ISV,        amountTankIsv,        timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.APC,             amountAPC,            timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.HELICOPTER,      amountHelicopter,     timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_BOSS,       amountTankBoss,       timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.BOAT_GUN,        amountBoatGun,        timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.BOAT_MISSILE,    amountBoatMissile,    timeSpawn, sm)
        };
    }

    public IEnumerator Spawn()
    {        
        foreach (SpawnUnitsGroup ug in unitGroups)
        {
            if (ug.count > 0)
            {
                // Groups run together as coroutines on this object and are not awaited here.
                StartCoroutine(ug.Spawn());
            }
        }
        
        // SpawnManager sees the wave as lasting timeSpawn. With 4 jeeps and 2 APCs over 10
        // seconds, jeeps appear at 0, 2.5, 5 and 7.5, APCs at 0 and 5, and this returns at 10.
        yield return new WaitForSeconds(timeSpawn);
    }
}
