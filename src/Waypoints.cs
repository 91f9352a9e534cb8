/*
 * Inspector-set array of Transform points, with no behavior of its own.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour {

    public Transform[] waypoints;
}
