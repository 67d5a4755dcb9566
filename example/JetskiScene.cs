// The jetski scene, as Unity's scene file would hold it: the ocean, the jet ski on it, the camera and the touch buttons.
using FastOcean;
using UnityEngine;
using UnityEngine.UI;

public static class JetskiScene
{
    /// <summary>
    /// The position is set after parenting, so it is local to the parent: the buoyancy points, stem
    /// and trail keep their offsets from the jet ski as it moves.
    /// </summary>
    static GameObject Child(string name, Transform parent, Vector3 at)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = at;
        return go;
    }

    public static void Build()
    {
        var ocean = new GameObject("Ocean").AddComponent<FOcean>();
        Child("OceanGrid", ocean.transform, Vector3.zero).AddComponent<FOceanGrid>().bSimulateReady = true;

        var go = new GameObject("JetSki");
        var rig = go.AddComponent<Rigidbody>();
        rig.drag = 1;
        rig.angularDrag = 2;
        var body = go.AddComponent<FBuoyancyBody>();
        // Four buoyancy parts sit at the hull's corners, x at ±0.6 and z at ±1.2, each with
        // buoyancy 10 and damping 3.
        foreach (var c in new[] { new Vector3(-0.6f, 0, 1.2f), new Vector3(0.6f, 0, 1.2f), new Vector3(-0.6f, 0, -1.2f), new Vector3(0.6f, 0, -1.2f) })
        {
            var part = Child("buoyancy", go.transform, c).AddComponent<FBuoyancyPart>();
            part.buoyancy = 10;
            part.damping = 3;
        }
        var ski = go.AddComponent<JetSki>();
        ski.stem = Child("stem", go.transform, new Vector3(0, -0.4f, 1.2f));
        ski.stem.AddComponent<ParticleSystem>();
        // The trail sits 1.2 m behind the centre, and the stem 1.2 m ahead and 0.4 m down.
        ski.trail = Child("trail", go.transform, new Vector3(0, 0, -1.2f));
        ski.trail.AddComponent<ParticleSystem>();
        // The ocean's trailer and the jet ski's trail are one and the same transform.
        ocean.envParam.trailer = ski.trail.transform;
        ski.Target = new GameObject("Target").transform;
        ski.body = body;
        ski.boost = new Vector3(10, 1, 3);
        ski.augular_max = 1.5f;
        ski.augular_min = 0.5f;
        ski.gui = new GameObject("jetski").AddComponent<Text>();

        var cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 3, -8);
        MenuScene.Manager();
        new GameObject("easy").AddComponent<easy>();
        // Each of the four ETC buttons gets a buttonName equal to its object's name.
        foreach (var b in new[] { "haut", "bas", "droite", "gauche" }) new GameObject(b).AddComponent<ETCButton>().buttonName = b;
    }
}
