// The tutorial prefab (ModeController.tutorialGameObject), built in code the way its prefab file would hold it.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

public static class TutorialPrefab
{
    public static GameObject Build(Transform prefabs)
    {
        var tutorial = Add<TutorialController>("Tutorial", prefabs);
        var canvas = UI("Canvas", tutorial.transform);
        var storyTeller = tutorial.storyTeller = AddUI<StoryTeller>("StoryTeller", canvas.transform, false);
        storyTeller.listenerGO = UI("Listener", storyTeller.transform, false);
        storyTeller.listenerGO.AddComponent<EventTrigger>();
        storyTeller.characterImage = AddUI<Image>("Character", storyTeller.transform);
        storyTeller.characterName = Text("Name", storyTeller.transform);
        storyTeller.texto = Text("Text", storyTeller.transform);
        storyTeller.phoneSprite = new Sprite { name = "Phone" };
        return tutorial.gameObject;
    }
}
