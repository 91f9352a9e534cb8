/*
 * One unit type's share of a wave. Spawn instantiates count copies of that type's prefab at the
 * manager's spawn point and hands each the manager's waypoints, spaced evenly across the wave's
 * spawn time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct SpawnUnitsGroup{

    public SpawnManager.TypeUnit type_unit;
    public int count;
    float time_spawn;

    SpawnManager sm;

    public SpawnUnitsGroup(SpawnManager.TypeUnit type_unit, int count, float time_spawn, SpawnManager sm)
    {
        this.type_unit = type_unit;
        this.count = count;        
        // Per-unit interval: 10 seconds for 4 units gives 2.5 seconds between spawns.
        this.time_spawn = time_spawn / count;
        this.sm = sm;
    }

    public IEnumerator Spawn()
    {
        while (count > 0)
        {
            GameObject unit = MonoBehaviour.Instantiate(sm.unitPrefabs[type_unit],
                                                        sm.spawnPoint.position,
                                                        sm.spawnPoint.rotation);
            unit.GetComponent<EnemiesAI>().waypoints = sm.waypoints;
            // An iterator in a struct works on a copy of it, so this decrement does not change the
            // count stored in the wave's list.
            count--;
            yield return new WaitForSeconds(time_spawn);
        }
        yield return new WaitForSeconds(0.1f);
    }
}
