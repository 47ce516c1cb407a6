// The game's start. It does the engine's part: registers the three scenes (built in code the way their scene
// files would hold them), loads "Menu", runs frames and reads the player's input from standard input:
//   frames N | tap X Z | call Type.Method [args] | key escape | show
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "playerprefs.json");
        Scenes.RegisterAll();
        StandIn.LoadScene("Menu");
        string line;
        while (!StandIn.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return;
        switch (parts[0])
        {
            case "frames": StandIn.Frames(int.Parse(parts[1])); break;
            case "tap": StandIn.Tap(float.Parse(parts[1]), float.Parse(parts[2])); StandIn.Frame(); break;
            case "key" when parts.Length > 1 && parts[1] == "escape": StandIn.PressKey(KeyCode.Escape); StandIn.Frame(); break;
            case "call": Call(parts[1], parts.Skip(2).ToArray()); break;
            case "show": Show(); break;
            default: Console.WriteLine("? " + line); break;
        }
    }

    /// <summary>Calls a public handler on the scene's first active instance of the type, as a button or timeline signal would.</summary>
    public static void Call(string target, string[] args)
    {
        var dot = target.LastIndexOf('.');
        var type = typeof(GameController).Assembly.GetType(target.Substring(0, dot));
        var instance = type == null ? null : Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(type.IsInstanceOfType);
        var method = type?.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        if (instance == null || method == null) { Console.WriteLine("no active " + target); return; }
        var values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
            ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
        try { method.Invoke(instance, values); }
        catch (TargetInvocationException ex) { Console.Error.WriteLine("Exception: " + ex.InnerException); }
    }

    public static void Show()
    {
        foreach (var t in Object.FindObjectsOfType<Text>()) Console.WriteLine(t.name + ": " + t.text);
        foreach (var t in Object.FindObjectsOfType<TMPro.TMP_Text>()) Console.WriteLine(t.name + ": " + t.text);
    }
}
