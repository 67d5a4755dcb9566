// The sport scene, as Unity's scene file would hold it.
using UnityEngine;

public static class SportScene
{
    public static void Build()
    {
    }
}
