// The start: a console program that stands for Unity's player. It loads "Menu", then reads
// standard input one step a line: a count of frames, then the buttons and keys held during them,
// axes as Axis=value, and the loaded scene's UI words. After each step it prints one status line.
// It ends at the end of the input or when the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>Seconds of real time a frame lasts.</summary>
    public const float FrameTime = 0.02f;

    private static readonly List<string> held = new List<string>();

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Resolution Mode(int width, int height, int refreshRate) => new Resolution { width = width, height = height, refreshRate = refreshRate };
        Screen.resolutions = new[] { Mode(1280, 720, 60), Mode(1280, 720, 144), Mode(1920, 1080, 60), Mode(1920, 1080, 144), Mode(2560, 1440, 60) };
        Screen.SetResolution(1920, 1080, true);
        Scenes.Start("Menu");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Step(line);
            Console.WriteLine($"scene={SceneManager.GetActiveScene().name} time={Time.time:F2} scale={Time.timeScale} {Scenes.status()}");
        }
    }

    /// <summary>
    /// Runs one line of input: "25 Jump Vertical=1 MouseX=2 StartGame". What the line does not
    /// hold is released, and axes it does not name go back to 0.
    /// </summary>
    public static void Step(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = words.Length > 0 && int.TryParse(words[0], out int count) ? count : 1;
        held.ForEach(Input.Release);
        held.Clear();
        foreach (string axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" })
        {
            Input.SetAxis(axis, 0);
        }
        foreach (string word in words)
        {
            string[] pair = word.Split('=');
            if (Scenes.ui.TryGetValue(pair[0], out Action<string> handler))
            {
                handler(pair.Length > 1 ? pair[1] : null);
            }
            else if (pair.Length > 1)
            {
                Input.SetAxis(pair[0].Replace("Mouse", "Mouse "), Scenes.Number(pair[1]));
            }
            else if (!int.TryParse(word, out _))
            {
                Input.Hold(word);
                held.Add(word);
            }
        }
        for (int i = 0; i < frames && !Host.quit; i++)
        {
            Host.Frame(FrameTime);
        }
    }
}
