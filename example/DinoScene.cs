// The dino scene, as Unity's scene file would hold it.
using UnityEngine;

public static class DinoScene
{
    public static void Build()
    {
    }
}
