/*
 * Moves a CharacterController each frame. Bots walk on the flat toward Target_move, or toward
 * Target when Target_move is null, and a human steers with the Horizontal and Vertical axes.
 * Nothing moves once easy.me reports the game finished. Set_Boost doubles the speed for two
 * seconds, and lookme turns the character to face a target on the horizontal plane.
 */
using UnityEngine;

public class Basic_anim : MonoBehaviour
{
    public int team;
    public bool bot;
    public GameObject Target;
    public GameObject Target_move;
    public bool can_move = true;
    public bool OnGroud;
    public CharacterController car;
    public float speed = 5;
    float boost_end;

    void Awake()
    {
        if (car == null) car = GetComponent<CharacterController>();
    }

    void Update()
    {
        if (car == null || easy.me.isfinish) return;
        if (can_move)
        {
            Vector3 dir;
            if (bot)
            {
                GameObject goal = Target_move != null ? Target_move : Target;
                dir = goal != null ? goal.transform.position - transform.position : Vector3.zero;
                dir.y = 0;
                // Within 0.5 m the bot stops, and reaching Target_move clears it, so from the next
                // frame it heads for Target instead.
                if (dir.magnitude < 0.5f)
                {
                    if (goal == Target_move) Target_move = null;
                    dir = Vector3.zero;
                }
                else dir = dir.normalized;
            }
            else
            {
                // The clamp keeps diagonal input at length 1: (1, 0, 1) becomes about (0.71, 0,
                // 0.71) rather than moving faster than straight input.
                dir = Vector3.ClampMagnitude(new Vector3(Axis("Horizontal"), 0, Axis("Vertical")), 1);
            }
            if (dir.sqrMagnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(dir);
            Vector3 move = dir * speed * (Time.time < boost_end ? 2 : 1);
            // The downward term is a constant 9.81 per second and does not build up like real
            // falling, but it keeps the controller pressed to the ground so isGrounded can report
            // it.
            move.y = -9.81f;
            car.Move(move * Time.deltaTime);
        }
        OnGroud = car.isGrounded;
    }

    static float Axis(string name)
    {
        float v = ETCInput.GetAxis(name);
        // The ETC axis wins; the Input axis is read only when the ETC value is exactly 0.
        return v != 0 ? v : Input.GetAxis(name);
    }

    public void lookme(GameObject target)
    {
        if (target == null) return;
        Vector3 d = target.transform.position - transform.position;
        d.y = 0;
        if (d.sqrMagnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(d);
    }

    public void Set_Boost()
    {
        boost_end = Time.time + 2;
    }
}
