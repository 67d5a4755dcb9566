// The level scene, as Unity's scene file would hold it.
using UnityEngine;

public static class LevelScene
{
    public static void Build()
    {
    }
}
