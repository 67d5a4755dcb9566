// The arena scene, as Unity's scene file would hold it.
using UnityEngine;

public static partial class ArenaScene
{
    public static void Build()
    {
        Interface();
    }
}
