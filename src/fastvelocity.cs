/*
 * Each physics step translates and rotates the transform by value_transform and value_rotation per
 * second in the chosen space, and, when a Rigidbody is present, sets its velocity to velocity.
 * With grow set, Start runs a timed script that steps the vertical translation rate down while
 * switching the follow component mono off and back on. During that mode, FixedUpdate also keeps
 * mono.min.x at this object's x.
 */
using UnityEngine;
using System.Collections;

public class fastvelocity : MonoBehaviour
{
    public Vector3              velocity = new Vector3(0, 0, 0);
    private Rigidbody           rig;
    public  Space               space = Space.Self;
    public  Vector3             value_transform;
    public  Vector3             value_rotation;
    public  bool                ignoreTimescale;
    /// <summary>
    /// Real-time stamp of the previous step, read only when ignoreTimescale is set.
    /// </summary>
    private float               m_LastRealTime;
    public  bool                grow = false;
    public follow               mono;

    // Use this for initialization
    IEnumerator Start()
    {
        // Seeding the stamp here makes the first unscaled step measure from Start instead of from
        // zero.
        m_LastRealTime = Time.realtimeSinceStartup;
        rig = GetComponent<Rigidbody>();
        if (grow)
        {
            // No vertical motion for the first 12 seconds (2 + 10). Each later stage disables
            // mono, sets a lower y rate (-4.5, -5.5, -6.5, -7.5, then -8.5), and re-enables mono
            // after a pause.
            value_transform.y = 0;
            yield return new WaitForSeconds(2f);
            yield return new WaitForSeconds(10f);
            mono.enabled      = false;
            value_transform.y = -4.5f;
            yield return new WaitForSeconds(5f);
            mono.enabled      = true;
            yield return new WaitForSeconds(10f);
            mono.enabled      = false;
            value_transform.y = -5.5f;
            yield return new WaitForSeconds(3f);
            mono.enabled      = true;
            yield return new WaitForSeconds(10f);
            mono.enabled      = false;
            value_transform.y = -6.5f;
            yield return new WaitForSeconds(3f);
            mono.enabled      = true;
            yield return new WaitForSeconds(10f);
            mono.enabled      = false;
            value_transform.y = -7.5f;
            yield return new WaitForSeconds(3f);
            mono.enabled      = true;
            yield return new WaitForSeconds(20f);
            mono.enabled      = false;
            value_transform.y = -8.5f;
            yield return new WaitForSeconds(20f);
        }

        yield return new WaitForSeconds(2f);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        float d = Time.deltaTime;
        if (ignoreTimescale)
        {
            // Wall-clock delta that ignores Time.timeScale, so motion continues even when the
            // timescale is 0.
            d = (Time.realtimeSinceStartup - m_LastRealTime);
            m_LastRealTime = Time.realtimeSinceStartup;
        }

        // Scaling by d makes the values per second; for example, y = -4.5 over a 0.02 second step
        // moves the object down 0.09.
        transform.Translate(value_transform * d, space);
        transform.Rotate(value_rotation * d, space);

        // The velocity is assigned on every step, so other forces on the body don't build up
        // between steps.
        if (rig != null)          { rig.velocity = velocity; }
        if (this.grow) {

            // In grow mode this reads mono, so mono must be assigned whenever grow is set.
            mono.min.x = transform.position.x;
        }
    }

    public void OnColliderEnter(Collision other)
    {   
    }
}
