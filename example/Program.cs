using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the host's part: registers the scene builders, loads 入口 and runs frames while it reads
/// the player's input, one command a line, from standard input or the file named on the command line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.DataPath = Path.Combine(Path.GetTempPath(), "kids-housework-data");
        Directory.CreateDirectory(Host.DataPath);
        Scenes.RegisterAll();
        Host.LoadScene("入口");
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Host.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
        }
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string[] c)
    {
        switch (c[0])
        {
            case "wait": Host.Wait(F(c[1])); break;
            case "down": Host.Down(F(c[1]), F(c[2])); break;
            case "move": Host.Move(F(c[1]), F(c[2]), c.Length > 3 ? F(c[3]) : 0); break;
            case "up": Host.Up(); break;
            case "click": if (!Host.Click(c[1])) Console.WriteLine("no active object named " + c[1]); break;
            case "key": Host.Key(Enum.Parse<KeyCode>(c[1])); break;
            case "send": if (!Host.Send(c[1], c[2], c.Length > 3 ? c[3] : null)) Console.WriteLine("no active object named " + c[1]); break;
            case "show": Show(c[1]); break;
            case "quit": return false;
            default: Console.WriteLine("commands: wait S | down X Y | move X Y [S] | up | click NAME | key NAME | send NAME METHOD [ARG] | show NAME | quit"); break;
        }
        return true;
    }

    static void Show(string name)
    {
        foreach (var go in UnityEngine.Object.FindObjectsOfType<Transform>(true))
        {
            if (go.name != name) continue;
            var text = go.GetComponent<UnityEngine.UI.Text>() ?? go.GetComponentInChildren<UnityEngine.UI.Text>();
            var anim = go.GetComponentInChildren<DragonBones.UnityArmatureComponent>()?.animation.lastAnimationState?.name;
            Console.WriteLine($"{name}: active={go.gameObject.activeInHierarchy} position={go.position}" + (text != null ? " text=\"" + text.text + "\"" : "") + (anim != null ? " anim=" + anim : ""));
            return;
        }
        Console.WriteLine(name + ": not found");
    }
}
