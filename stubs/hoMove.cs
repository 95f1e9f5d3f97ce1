// Stand-in for hoMove, the path mover of a waypoint asset from the engine's asset store: the scripts
// only switch it on and off through enabled.
using UnityEngine;

public class hoMove : MonoBehaviour {
}
