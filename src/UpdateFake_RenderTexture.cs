/*
 * Sends cam's output into tex and calls Render on it every 0.1 s through InvokeRepeating.
 */
using UnityEngine;

public class UpdateFake_RenderTexture : MonoBehaviour
{
    public Camera cam;
    public RenderTexture tex;
    void Start()
    {
        cam.targetTexture = tex;

        InvokeRepeating("fakeupdate",0.1f,0.1f);
    }

    public void fakeupdate()
    {
        cam.Render();
    }
    void Update()
    {
    }
}
