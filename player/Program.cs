using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start: plays the engine's part. It builds the scenes in code, runs frames at 60 a second of game
// time and reads commands from standard input, one a line (see the README).
public static class Player
{
    // Set when the code loads a scene that is not part of this program; the run ends there.
    public static string EndedAt;

    public static int Main(string[] args)
    {
        Engine.SceneLoader = name => LoadScene(name);
        string first = args.Length > 0 ? args[0] : "PreTitleScene";
        // What the select screen (not part of this program) would have chosen: mode=ARCADE, unlock=WARRIOR.
        foreach (string arg in args.Skip(1))
        {
            string[] pair = arg.Split('=');
            if (pair[0] == "mode")
            {
                Global.Instance.GetShareData().mGameMode = Enum.Parse<GameModeId.ID>(pair[1]);
            }
            else if (pair[0] == "unlock")
            {
                Global.Instance.GetShareData().mUnlockTargetUnitId = Enum.Parse<UnitId.ID>(pair[1]);
            }
        }
        Engine.Report("[scene] " + first);
        LoadScene(first);
        string line;
        while (EndedAt == null && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            if (!Command(words))
            {
                Console.WriteLine("? " + line);
            }
        }
        return 0;
    }

    // Builds a scene of this part as its scene file would hold it; any other scene ends the run.
    public static void LoadScene(string name)
    {
        Engine.BeginLoad();
        bool known = name == "BattleScene" ? BuildBattle() : Screens.Build(name);
        Engine.EndLoad();
        if (!known)
        {
            EndedAt = name;
            Engine.Report("[end] " + name + " is not part of this program");
        }
    }

    private static bool BuildBattle()
    {
        BattleScene.Build();
        return true;
    }

    public static bool Command(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0 && EndedAt == null; i--)
                {
                    Engine.Frame();
                }
                return true;
            case "touch":
                return Touch(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
            case "key":
                if (w[1] != "escape")
                {
                    return false;
                }
                // Down for one frame, then up for one, so the next press is a new press.
                Input.SetKey(KeyCode.Escape, true);
                Engine.Frame();
                Input.SetKey(KeyCode.Escape, false);
                Engine.Frame();
                return true;
            case "press":
                return Press(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
            case "dump":
                Dump();
                return true;
        }
        return false;
    }

    // Hands a touch in screen pixels to the scene's input panel, as the event system would.
    private static bool Touch(string phase, float x, float y)
    {
        BattleInputPanel panel = Find<BattleInputPanel>().FirstOrDefault();
        if (panel == null)
        {
            return false;
        }
        var data = new PointerEventData { position = new Vector2(x, y) };
        switch (phase)
        {
            case "begin": panel.OnTouchBegan(data); return true;
            case "move": panel.OnTouchMove(data); return true;
            case "end": panel.OnTouchEnd(data); return true;
        }
        return false;
    }

    // Presses the n-th active button of that name from the left (clones count under their original's name).
    private static bool Press(string name, int n)
    {
        Button[] buttons = Find<Button>().Where(b => b.interactable && b.name.Replace("(Clone)", "") == name)
            .OrderBy(b => b.transform.position.x).ThenByDescending(b => b.transform.position.y).ToArray();
        if (n < 1 || n > buttons.Length)
        {
            return false;
        }
        buttons[n - 1].onClick.Invoke();
        return true;
    }

    private static IEnumerable<T> Find<T>()
    {
        foreach (GameObject go in Engine.GetRootObjects())
        {
            foreach (T t in go.GetComponentsInChildren<T>())
            {
                yield return t;
            }
        }
    }

    // The screen as text: the active objects with their places, texts, colours and sprites.
    private static void Dump()
    {
        foreach (GameObject go in Engine.GetRootObjects())
        {
            Dump(go.transform, "");
        }
    }

    private static void Dump(Transform t, string indent)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string line = indent + t.name + " " + t.localPosition;
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            switch (c)
            {
                case Text text: line += " text \"" + text.text.Replace("\r\n", "|") + "\" " + text.color; break;
                case Image image: line += " image " + (image.sprite != null ? image.sprite.name : "-") + " " + image.color; break;
                case Camera camera: line += " camera background " + camera.backgroundColor; break;
                case SpriteRenderer sprite: line += " sprite " + (sprite.sprite != null ? sprite.sprite.name : "-") + " " + sprite.color; break;
                case BaseUnit unit: line += " " + unit.GetUnitId() + " life " + unit.GetLife() + "/" + unit.GetMaxLife() + (unit.IsCpu() ? " cpu" : " player"); break;
            }
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            Dump(child, indent + "  ");
        }
    }
}
