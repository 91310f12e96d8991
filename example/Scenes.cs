// The build's list of scenes as code: each scene's objects made and their fields wired as the
// Inspector would. "Menu" is the title menu, "Level01" the level that the menu starts, and
// "Pellera", which the level's Retry loads, is built as the same level. Each scene also names its
// UI words (the event system: a button or control and the handler wired to it) and its status.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

public static class Scenes
{
    /// <summary>The project's mixer asset, shared by every scene.</summary>
    public static readonly AudioMixer mixer = new AudioMixer();

    /// <summary>The loaded scene's UI words, each calling its handler with the word's value.</summary>
    public static Dictionary<string, Action<string>> ui = new Dictionary<string, Action<string>>();

    /// <summary>What the loaded scene shows on the status line.</summary>
    public static Func<string> status;

    /// <summary>Empties the world and loads the named scene, as the player does at launch.</summary>
    public static void Start(string scene)
    {
        Host.Reset();
        Host.sceneLoaded = Build;
        Host.Load(scene);
    }

    private static void Build(string scene)
    {
        ui = new Dictionary<string, Action<string>>();
        if (scene == "Menu")
        {
            MenuScene.Build();
        }
        else if (scene == "Level01" || scene == "Pellera")
        {
            LevelScene.Build();
        }
    }

    /// <summary>A new object at that local position under parent, or at the root.</summary>
    public static GameObject Make(string name, Vector3 position, GameObject parent = null, int layer = 0)
    {
        GameObject made = new GameObject(name) { layer = layer };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = position;
        return made;
    }

    /// <summary>Sets a field as the Inspector does, private serialized ones too.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    public static string Mixer(string parameter) => mixer.GetFloat(parameter, out float value) ? value.ToString() : "-";
}
