// The start: does Unity's part for one game. It makes the game's first scene, puts the game's boot class on a
// new GameObject there and runs frames, reading commands from standard input, one a line:
//   frames N | click PATH | key K | show | quit
// At the end of input it runs 120 more frames, saves PlayerPrefs and exits.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly Dictionary<string, string[]> Games = new Dictionary<string, string[]>
    {
        { "yjcs", new[] { "GameSceneMachine", "YJCS_AppStart" } },
        { "colorball", new[] { "CB_GameLoder", "ColorBall_Start" } },
        { "tower", new[] { "EvriDor.Managers.YTDD_GameLoader", "YTDD_Start" } },
        { "snake", new[] { "TCS_Scence", "TCS_Start" } },
    };

    static int Main(string[] args)
    {
        if (args.Length != 1 || !Games.ContainsKey(args[0]))
        {
            Console.Error.WriteLine("usage: dotnet run --project host -- <" + string.Join("|", Games.Keys) + ">");
            return 2;
        }
        string[] game = Games[args[0]];
        Type boot = Assembly.Load("Game").GetType(game[0]);
        Engine.Reset(game[1]);
        new GameObject(boot.Name).AddComponent(boot);
        Engine.Step();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "": break;
                case "frames": Engine.Step(int.Parse(arg)); break;
                case "click": Click(arg); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Step(); break;
                case "show": foreach (GameObject root in Engine.Roots()) Show(root.transform, ""); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
        if (!Application.quitRequested) Engine.Step(120);
        PlayerPrefs.Save();
        return 0;
    }

    static void Click(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target == null) Console.WriteLine("no active object at " + path);
        else Engine.Click(target);
        Engine.Step();
    }

    static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeInHierarchy) return;
        Text text = t.GetComponent<Text>();
        Console.WriteLine(indent + t.name + (text != null ? " \"" + text.text + "\"" : ""));
        foreach (Transform child in t) Show(child, indent + "  ");
    }
}
