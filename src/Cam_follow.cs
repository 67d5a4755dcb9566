using UnityEngine;
public class Cam_follow : MonoBehaviour
{
    public Transform target;

    public float distance = 10.0f;

    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;



    void LateUpdate()
    {
        // Early out if there is no player
        if (easy.me.iam == null)
            return;

        if (target == null)
        {
            target = easy.me.iam.transform;
        }
        
    // Calculate the current rotation angles.  We lock the X angle to zero because we don't want
    // the camera to tilt when the character is on a slope.
       
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.smoothDeltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.smoothDeltaTime);

        // Convert the angle into a rotation, by which we then reposition the camera
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        Vector3 pos = transform.position;
        pos.y = currentHeight;

        transform.position = pos;

        // Always look at the target
        transform.LookAt(target);
    }

    void OnCollisionEnter(Collision other)
    {
        Debug.Log("cam hit");
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    
}
