// What a scene file holds, written in code: objects, their components and the inspector references.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
    /// <summary>A plain object, under a parent if one is given.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        if (!active) g.SetActive(false);
        return g;
    }

    /// <summary>A UI object (with a RectTransform).</summary>
    public static GameObject UI(string name, Transform parent = null, bool active = true)
    {
        var g = StandIn.NewUIObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        if (!active) g.SetActive(false);
        return g;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        => Obj(name, parent, active).AddComponent<T>();

    public static T AddUI<T>(string name, Transform parent = null, bool active = true) where T : Component
        => UI(name, parent, active).AddComponent<T>();

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = AddUI<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>The inactive holder of a scene's prefabs: templates that Instantiate copies.</summary>
    public static Transform Prefabs()
    {
        var holder = Obj("Prefabs", null, false);
        holder.prefabHolder = true;
        return holder.transform;
    }

    /// <summary>Blank materials standing for the art.</summary>
    public static Material[] Materials(string name, int count)
        => Enumerable.Range(1, count).Select(i => new Material { name = name + i }).ToArray();

    /// <summary>Sets an inspector field (public or [SerializeField], any access) by name.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        FieldInfo f = null;
        for (var t = target.GetType(); t != null && f == null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + field);
        f.SetValue(target, value);
        return target;
    }

    /// <summary>Fills every still-empty field of a plain engine type (an AudioSource, a Text...) generically.</summary>
    public static T FillPlain<T>(T target, Transform holder) where T : Component
    {
        for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.GetValue(target) != null) continue;
                var ft = f.FieldType;
                if (ft.Namespace != null && (ft.Namespace.StartsWith("UnityEngine") || ft.Namespace == "TMPro")
                    && typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    f.SetValue(target, (holder == null ? UI(f.Name) : UI(f.Name, holder)).AddComponent(ft));
                else if (ft == typeof(GameObject))
                    f.SetValue(target, UI(f.Name, holder));
            }
        return target;
    }
}
