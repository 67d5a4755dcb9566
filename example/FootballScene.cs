// The football scene, as Unity's scene file would hold it.
using UnityEngine;

public static class FootballScene
{
    public static void Build()
    {
    }
}
