/*
 * Remembers the object's position and rotation at Awake. Replace puts it back there and, when a
 * Rigidbody is present, zeroes its linear and angular velocity so it does not keep moving.
 */
using UnityEngine;

public class Fast_Replace : MonoBehaviour
{
    Vector3 pos;
    Quaternion rot;

    void Awake()
    {
        pos = transform.position;
        rot = transform.rotation;
    }

    public void Replace()
    {
        transform.position = pos;
        transform.rotation = rot;
        Rigidbody r = GetComponent<Rigidbody>();
        if (r != null)
        {
            r.velocity = Vector3.zero;
            r.angularVelocity = Vector3.zero;
        }
    }
}
