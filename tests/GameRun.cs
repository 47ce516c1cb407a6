using System;
using System.IO;
using System.Linq;
using CloudOnce;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// A player past the tutorial who starts runs of the Game scene from the menu, the way the start does:
/// the save set up first, then the player's input lines. The game's random rolls are seeded, and what the
/// stand-ins print (ads shown, leaderboard submits) is kept in <see cref="Output"/>.
/// </summary>
public abstract class GameRun : GameTest, IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameRun()
    {
        // A new start of the game: its clock at zero and its random rolls seeded.
        Time.time = Time.unscaledTime = 0;
        Time.frameCount = 0;
        UnityEngine.Random.InitState(7);
        Console.SetOut(output);
        foreach (var board in new[] { Leaderboards.MaxAreaReached, Leaderboards.MaxHistoryLevelReached, Leaderboards.MaxScoreArea,
                     Leaderboards.MaxScoreHistory, Leaderboards.TotalAdvance, Leaderboards.TotalEnemiesKilled,
                     Leaderboards.TotalGoldEarned, Leaderboards.TotalUpgradePoints })
            board.BestScore = 0;
        PlayerPrefs.SetInt("tutorialEcho", 3);
    }

    public new void Dispose()
    {
        Console.SetOut(console);
        base.Dispose();
    }

    protected string Output => output.ToString();

    /// <summary>How many lines the stand-ins printed that start with the given text.</summary>
    protected int Printed(string start) => Output.Split('\n').Count(l => l.StartsWith(start));

    protected static GameController Game => Get<GameController>();
    protected static PlayerController Fleet => Get<PlayerController>();

    /// <summary>The saved fleet slots, e.g. "0|1|2|3|4".</summary>
    protected static void SaveFleet(string slots) => PlayerPrefs.SetString("CloudOnce_PosicionNaves", slots);

    /// <summary>From the menu, plays area mode and runs the 3 s intro and a second and a half of play.</summary>
    protected static void StartAreaRun()
    {
        StandIn.LoadScene("Menu");
        Run("call MenuManager.PlayAreaMode", "frames 300");
    }

    /// <summary>From the menu, plays a story level: the scene loads and its first dialogue line shows.</summary>
    protected static void StartStoryRun(int level)
    {
        StandIn.LoadScene("Menu");
        Run("call MenuManager.PlayHistoryMode " + level, "frames 40");
    }

    /// <summary>Plays a story level past its opening lines and intro (a tap waits out each line's 1 s guard).</summary>
    protected static void StartStoryPlay(int level)
    {
        StartStoryRun(level);
        Run("frames 70", "call StoryTeller.ListenerClick", "call StoryTeller.ListenerClick", "frames 270", "call StoryTeller.ListenerClick");
        Assert.Null(Get<StoryTeller>());
    }

    /// <summary>Runs up to <paramref name="max"/> frames, 30 at a time, until the condition holds.</summary>
    protected static void RunUntil(Func<bool> condition, int max)
    {
        for (int i = 0; i < max && !condition(); i += 30) Run("frames 30");
        Assert.True(condition(), "not reached in " + max + " frames");
    }

    /// <summary>Flies the fleet up the field into the enemies' way until it loses its last ship (the revive offer
    /// pauses the game); a special attack taken on the way is let run.</summary>
    protected static void LoseFleet()
    {
        for (int frames = 0; Fleet.navesVivas > 0; frames += 30)
        {
            Assert.True(frames < 9000, "the fleet is not lost");
            if (Get<QuitSATutorial>() != null) Run("call QuitSATutorial.QuitTutorial");
            if (!Get<SpecialAttackController>().isActive) Run("tap 0 30");
            Run("frames 30");
        }
    }

    /// <summary>A special attack's drop, placed in front of the fleet with the drop controller's own test drop (where
    /// one falls is up to the kills), then taken: its intro plays with time stopped, then its first-use overlay shows.</summary>
    protected static void TakeSpecialAttackDrop()
    {
        Get<DropController>().TestDropSpecialAttackp();
        Object.FindObjectsOfType<Drop>().Single().transform.position = new Vector3(0, 0, -4);
        Run("tap 0 -4");
        RunUntil(() => Get<SpecialAttackController>().isActive, 120);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get<SpecialAttackController>().specialAttackUI.activeInHierarchy); // the banner with the attack's name
        RunUntil(() => Get<QuitSATutorial>() != null, 300);
    }

    /// <summary>Presses the active button of that name (the scene's buttons and the popup's), a frame after it
    /// shows at the earliest: the popup wires its buttons in its Start.</summary>
    protected static void Press(string name)
    {
        Run("frames 1");
        var button = Object.FindObjectsOfType<UnityEngine.UI.Button>().First(b => b.name == name);
        ((UnityEngine.EventSystems.IPointerClickHandler)button).OnPointerClick(null);
        Run("frames 1");
    }
}
