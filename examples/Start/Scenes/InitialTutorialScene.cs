// The "InitialTutorial" scene, built in code the way its scene file would hold it: the privacy dialog, the intro
// timeline and the story bubble that speaks at its end. The story teller and the privacy dialog are the prefabs
// the menu places too.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;
using static SceneKit;

public static class InitialTutorialScene
{
    /// <summary>Seconds of the intro timeline; the story bubble appears when it ends.</summary>
    public const double IntroDuration = 8;

    public static void Build()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
        var canvas = UI("Canvas").transform;

        var intro = Add<PlayableDirector>("IntroTimeline");
        intro.playOnAwake = false;
        intro.duration = IntroDuration;

        // A new player sees the dialog first; once accepted it hides itself in Start.
        var tutorial = Add<InitialTutorial>("InitialTutorial");
        tutorial.initialTimeline = intro;
        tutorial.dialogGDPR = DialogGDPRPanel(canvas, true);

        var storyTellerManager = Add<StoryTellerManager>("StoryTellerManager", null, false);
        storyTellerManager.storyTeller = StoryTellerPanel(canvas);
        storyTellerManager.playableDirector = intro;
        // The intro's activation track: the bubble's timer starts with the intro.
        intro.played += _ => storyTellerManager.gameObject.SetActive(true);
    }

    /// <summary>The story bubble prefab: portrait, name, line, narrator box and the tap listener; hidden until a
    /// script shows it, unless the prefab itself is what a script shows.</summary>
    public static StoryTeller StoryTellerPanel(Transform parent, bool active = false)
    {
        var teller = AddUI<StoryTeller>("StoryTeller", parent, active);
        var panel = teller.transform;
        teller.gameObject.AddComponent<CanvasGroup>();
        teller.gameObject.AddComponent<Animator>();
        teller.characterImage = AddUI<Image>("CharacterImage", panel);
        teller.characterName = Text("CharacterName", panel);
        teller.texto = Text("Texto", panel);
        teller.narratorGO = UI("Narrator", panel, false);
        teller.narratorText = Text("NarratorText", teller.narratorGO.transform);
        teller.listenerGO = UI("Listener", panel, false);
        teller.listenerGO.AddComponent<EventTrigger>();
        return teller;
    }

    /// <summary>The privacy policy dialog prefab.</summary>
    public static DialogGDPR DialogGDPRPanel(Transform parent, bool active)
    {
        var dialog = AddUI<DialogGDPR>("DialogGDPR", parent, active);
        Text("Title", dialog.transform, "Privacy policy");
        Text("Description", dialog.transform, "We use your data to save your progress and to show ads. Accept to continue.");
        return dialog;
    }
}
