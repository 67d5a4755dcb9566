// The volley scene, as Unity's scene file would hold it.
using UnityEngine;

public static class VolleyScene
{
    public static void Build()
    {
    }
}
