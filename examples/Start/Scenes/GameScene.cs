// The "Game" scene, built in code the way its scene file would hold it.
using UnityEngine;
using static SceneKit;

public static class GameScene
{
    public static void Build()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
    }
}
