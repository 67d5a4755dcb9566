// The menu scene, as Unity's scene file would hold it.
using UnityEngine;

public static class MenuScene
{
    public static void Build()
    {
    }
}
