// The jetski scene, as Unity's scene file would hold it.
using UnityEngine;

public static class JetskiScene
{
    public static void Build()
    {
    }
}
