/*
 * Each LateUpdate turns this object toward a target, which is the main camera or easy.me.iam: it
 * blends toward the target's forward direction, or, with iny set, faces the target's position on a
 * level plane.
 */
using UnityEngine;

public class fastlook : MonoBehaviour
{
    public bool use_cam;
    public Transform player;
    public float Speed;
    public bool iny=false;
    public Vector3 last;

    public Vector3 offset;
    // Use this for initialization
    void Start()
    {        
        if (use_cam)
            player = Camera.main.transform;

        else
            player = easy.me.iam.transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (iny == false)
        {
            // Speed*deltaTime is the blend fraction for each frame, so a larger Speed lines up
            // faster.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(player.forward), Time.deltaTime * Speed);
        }
        else
        {
            // Keeping this object's own y makes the look direction horizontal, so only yaw
            // changes.
            Vector3 pos = new Vector3(player.position.x, transform.position.y, player.position.z);
            transform.LookAt(pos);
            last = pos;
        }
    }
}
