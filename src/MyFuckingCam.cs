/*
 * A third-person camera runs in whichever of Update, FixedUpdate or LateUpdate updateMode picks.
 * In that callback it calls newUpdate, which trails target behind and above it with damped yaw,
 * height and position, or, when special is set, Special_Update, which glides toward a chosen
 * super_position object while looking at target. With use_super, Start gathers the Weapon-tagged
 * objects, and checkpos stores in pro, every 0.3 s, the one that easy.me.proche returns for the
 * target's position. A missing target is taken from easy.me.iam.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MyFuckingCam : MonoBehaviour
{

    public bool special;

    /// <summary>
    /// Picks the single callback that moves the camera; the other two return without acting.
    /// </summary>
    [System.Serializable]
    public enum UpdateMode
    {
        Update,
        FixedUpdate,
        LateUpdate,

    }

    public UpdateMode updateMode = UpdateMode.LateUpdate;
    [SerializeField]
    public Transform target;
    [SerializeField]
    private float distance = 10.0f; // distance de la cam
    [SerializeField]
    private float height = 5.0f; // hauteur de la cam
    /// <summary>
    /// Only Special_Update reads this, as the units per second MoveTowards may cover; at 0 the
    /// camera stays where it is.
    /// </summary>
    public float speed = 30; // quelle vitesse elle devient  (0 == instant)
    [SerializeField]
    private float rotationDamping; // damping du HMMMM?
    [SerializeField]
    private float heightDamping; // damping du un peu plus rapide?

    /// <summary>
    /// Index into super_position for Special_Update; it must be within the list's range.
    /// </summary>
    public int inpos;

    public bool onuse;//opti

    [System.Serializable]
    public class supercam
    {
        public float distance;
        public float height;
    }

    [SerializeField]
    public supercam[] cam;

    public Vector3 off; // on peux ajouter des pos en plus

    public Vector3 off_target;

    public Vector3 off_rotation; // on peux ajouter des rota en plus

    public float speed_look_at;

    public Vector3 fix_pos; // fix une pos (x,y,z) si 0 == pas fix bah sinon elle se fix

    public List<GameObject> super_position;

    public bool use_super;
    public Vector3 look_offset;
    public GameObject pro;
    //au debut
    protected virtual void Update()
    {
        if (updateMode == UpdateMode.Update)
        {
            if (special == true)
                Special_Update();
            else
                newUpdate();
        }
    }
    //apres
    protected virtual void FixedUpdate()
    {
        if (updateMode == UpdateMode.FixedUpdate)
        {
            if (special == true)
                Special_Update();
            else
                newUpdate();
        }
    }
    //lole si player
    protected virtual void LateUpdate()
    {
        if (updateMode == UpdateMode.LateUpdate)
        {
            if (special == true)
                Special_Update();
            else
                newUpdate();
        }
    }

    void Start()
    {
        if (use_super == true)
        {
            // Gathered once, so objects tagged Weapon later are not included.
            super_position = GameObject.FindGameObjectsWithTag("Weapon").ToList();
            InvokeRepeating("checkpos", 0, 0.3f);
        }
    }

    public void checkpos()
    {
        if (target != null)
            pro = easy.me.proche(super_position, target.transform.position);
    }

    public void Special_Update()
    {
        // Needs super_position filled, which happens only with use_super, and a target set.
        Vector3 p = super_position[inpos].transform.position;

        transform.position = Vector3.MoveTowards(transform.position, p, Time.deltaTime * speed);

        transform.LookAt(target.transform.position);
    }

    public void newUpdate()
    {
        // Without a target, one is picked from easy.me.iam but the frame is skipped either way, so
        // following starts on the next frame.
        if (!target)
        {

            if (easy.me.iam != null)
            {
                target = easy.me.iam.transform;
            }

            // Early out if we don't have a target
            return;
        }

        // Beyond 25 units the camera jumps to 3 units above the target instead of crawling across
        // the gap.
        if(Vector3.Distance(transform.position, target.transform.position) > 25)
        {
            
                transform.position = target.transform.position + new Vector3(0f, 3f, 0f);

           
            
        }


        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;


        // Fraction per frame is damping × deltaTime: rotationDamping 3 at 0.02 s closes 6% of the
        // angle gap.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Target plus off_target, moved distance back along the damped yaw; the horizontal move
        // also uses heightDamping.
        Vector3 wantedPosition = (target.position + off_target) - currentRotation * Vector3.forward * distance;
        transform.position = Vector3.Lerp(transform.position, wantedPosition, heightDamping * Time.deltaTime);


        // Height is replaced by the damped height and off is added before the fix_pos overrides.
        Vector3 pos = new Vector3(transform.position.x, currentHeight, transform.position.z)+off;


        if (fix_pos.x != 0)
            pos.x = fix_pos.x;

        if (fix_pos.y != 0)
            pos.y = fix_pos.y;

        if (fix_pos.z != 0)
            pos.z = fix_pos.z;
        transform.position = pos;

        // With speed_look_at at 0 the camera snaps to the target; otherwise it turns by
        // speed_look_at × deltaTime of the gap.
        if (speed_look_at == 0)
            transform.LookAt(target.transform.position + look_offset);
        else
        {
            var dir = target.transform.position + look_offset - transform.position;
            Quaternion rotation = Quaternion.LookRotation(dir);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, speed_look_at * Time.deltaTime);
        }

        // Added after aiming, so the camera looks off the target by this amount.
        if (off_rotation != Vector3.zero)
            transform.eulerAngles = transform.eulerAngles + off_rotation;
    }
}
