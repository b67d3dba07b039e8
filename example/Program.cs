// The start: plays the Unity host's part in a console. Builds the start scene, registers the game
// scene, then reads commands from standard input: click NAME, wait SECONDS, show [NAME],
// send NAME METHOD [ARG], gizmo NAME RADIUS, quit. The save's data folder is the first argument.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        Host.LoadScene(0);
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit")
            {
                break;
            }
            Run(words);
        }
    }

    static void Run(string[] words)
    {
        string name = words.Length > 1 ? words[1] : null;
        GameObject go = name == null ? null : GameObject.Find(name);
        switch (words[0])
        {
            case "wait":
                Host.Run(float.Parse(name ?? "1", CultureInfo.InvariantCulture));
                break;
            case "show":
                foreach (GameObject root in Host.rootObjects)
                {
                    Show(root.transform, name, 0);
                }
                break;
            case "click":
                if (!go)
                {
                    Console.WriteLine("no active object " + name);
                }
                else if (!Host.Click(go))
                {
                    Console.WriteLine(name + " does not answer");
                }
                break;
            case "send":
                // What the Unity editor lets one call on an object: a method by name, with an optional bool.
                if (go && words.Length > 2)
                {
                    Host.Message(go, words[2], words.Length > 3 ? (object)bool.Parse(words[3]) : null);
                }
                break;
            case "gizmo":
                // What the editor's scene view draws: a LearnGrazio circle around the object.
                if (go && words.Length > 2)
                {
                    Gizmos.lines.Clear();
                    new LearnGrazio(float.Parse(words[2], CultureInfo.InvariantCulture), Color.green, go.transform).Circle();
                    Console.WriteLine("gizmo: " + Gizmos.lines.Count + " lines in " + Gizmos.lines[0].color + ", from " + Gizmos.lines[0].from);
                }
                break;
            default:
                Console.WriteLine("commands: click NAME, wait SECONDS, show [NAME], send NAME METHOD [ARG], gizmo NAME RADIUS, quit");
                break;
        }
    }

    static void Show(Transform t, string name, int depth)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        if (name == null || t.name == name)
        {
            UnityEngine.UI.Text text = t.GetComponent<UnityEngine.UI.Text>();
            Console.WriteLine(new string(' ', depth * 2) + t.name + " " + t.position + (text ? " \"" + text.text + "\"" : ""));
            name = null;
            depth++;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), name, depth);
        }
    }
}
