// The menu scene, as Unity's scene file would hold it.
using UnityEngine;

public static partial class MenuScene
{
    public static void Build()
    {
    }
}
