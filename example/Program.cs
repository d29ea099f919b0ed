using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start. Loads "Dungeon", then reads lines: the keys to hold (KeyCode names, space separated)
/// and optionally how many frames to hold them (default 1); an empty line runs one frame with no
/// key held. After each line it prints the player's and the camera's positions and the HUD texts.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Load("Dungeon");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            List<KeyCode> keys = new List<KeyCode>();
            int frames = 1;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(word, out int count))
                {
                    frames = count;
                }
                else if (Enum.TryParse(word, true, out KeyCode key))
                {
                    keys.Add(key);
                }
                else
                {
                    Console.WriteLine("unknown key: " + word);
                }
            }
            Input.Hold(keys.ToArray());
            Host.RunFrames(frames);
            Input.Hold();
            Console.WriteLine(Status());
        }
    }

    static string Status()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        List<string> parts = new List<string> { "player " + (Vector2)player.transform.position, "camera " + (Vector2)Camera.main.transform.position };
        foreach (UnityEngine.UI.Text text in Scenes.hud)
        {
            parts.Add(text.text.Trim());
        }
        return string.Join(" | ", parts);
    }
}
