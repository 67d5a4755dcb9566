// The builder scene, as Unity's scene file would hold it.
using UnityEngine;

public static class BuilderScene
{
    public static void Build()
    {
    }
}
