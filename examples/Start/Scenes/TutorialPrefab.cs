// The tutorial prefab (ModeController.tutorialGameObject), built in code the way its prefab file would hold it.
using UnityEngine;
using static SceneKit;

public static class TutorialPrefab
{
    public static GameObject Build(Transform prefabs)
    {
        var tutorial = Add<TutorialController>("Tutorial", prefabs);
        tutorial.storyTeller = InitialTutorialScene.StoryTellerPanel(UI("Canvas", tutorial.transform).transform);
        return tutorial.gameObject;
    }
}
