/*
 * After each frame's movement, puts this object at worldObject's position plus offset; with no
 * worldObject it stays where it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldPositionUI : MonoBehaviour
{
    public GameObject worldObject;
    public Vector3 offset;
    public Text txt_star;
    public Text txt_life;
    public Text txt_def;

    void LateUpdate()
    {
        if (worldObject != null) transform.position = worldObject.transform.position + offset;
    }
}
