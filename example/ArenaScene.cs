// The arena scene, as Unity's scene file would hold it.
using UnityEngine;

public static class ArenaScene
{
    public static void Build()
    {
    }
}
