// The scenes of the build, in build order (scene 0 is the menu), each made in code as Unity's scene files would hold it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static readonly (string name, Action build)[] all =
    {
        ("Menu", MenuScene.Build),
        ("disk", DiskScene.Build),
        ("football", FootballScene.Build),
        ("volley", VolleyScene.Build),
        ("sport", SportScene.Build),
        ("jetski", JetskiScene.Build),
        ("builder", BuilderScene.Build),
        ("dino", DinoScene.Build),
        ("level", LevelScene.Build),
        ("arena", ArenaScene.Build),
        ("arena_mijump", ArenaScene.BuildMijump),
    };

    // Starts afresh and loads one scene, as the player does when the game opens on it.
    public static void Load(string name)
    {
        Engine.Reset();
        foreach (var s in all) SceneManager.Register(s.name, s.build);
        SceneManager.LoadScene(name);
    }
}
