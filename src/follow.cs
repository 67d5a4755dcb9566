/*
 * Each late update eases its own offset toward offset, then eases its position toward the target
 * plus that offset, raised to at least min on each axis, and turns to face the target.
 */
using UnityEngine;

public class follow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;
    public Vector3 move_offset;
    public Vector3 min = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);

    void LateUpdate()
    {
        if (target == null) return;
        move_offset = Vector3.Lerp(move_offset, offset, 5 * Time.deltaTime);
        Vector3 goal = Vector3.Max(target.transform.position + move_offset, min);
        transform.position = Vector3.Lerp(transform.position, goal, 5 * Time.deltaTime);
        transform.LookAt(target.transform.position);
    }
}
