using UnityEngine;

public class move_cam : MonoBehaviour
{
    Camera cam;
    public Vector2 maxx = new Vector2(-100, 100); // le planch X 
    public Vector2 Fields_clamp = new Vector2(40, 60);
    public float speed_Fields = 5;
    public float Fields = 50; // le fild 
    public float speed = 5; // le speed

    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        // maj des fields 
        Fields = Mathf.Clamp(Fields + easy.me.Drag_vector.y * Time.deltaTime * speed_Fields, Fields_clamp.x, Fields_clamp.y); // clamp son field 

        cam.fieldOfView = Fields; // maj direct 

        //maj de la pos de la cam
        float cam_pos = transform.position.x; // on enregistre la position de la cam
        cam_pos = Mathf.Clamp(cam_pos + easy.me.Drag_vector.x * Time.deltaTime * speed, maxx.x, maxx.y); // clamp le Cam pos

        Vector3 pos = transform.position;
        pos.x = cam_pos;
        transform.position = pos;// on maj
    }

   
}
