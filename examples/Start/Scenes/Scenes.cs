// The game's three scenes, registered with the engine stand-in under the names the scripts load.
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        StandIn.RegisterScene("Menu", MenuScene.Build);
        StandIn.RegisterScene("InitialTutorial", InitialTutorialScene.Build);
        StandIn.RegisterScene("Game", GameScene.Build);
    }
}
