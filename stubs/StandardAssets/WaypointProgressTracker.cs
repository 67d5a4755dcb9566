// Stand-in for the WaypointProgressTracker component (no member is used).
using UnityEngine;

public class WaypointProgressTracker : MonoBehaviour
{
}
