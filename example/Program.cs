// The host: what Unity does for the game and no more. It loads the scenes that Scenes.cs builds,
// runs frames and delivers the touches and keys read from standard input, one action a line:
//   tap <GameObject> <method> [args...]   key <KeyCode>   wait <seconds>   screen
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    internal static void Main()
    {
        // Unless a setting names another folder: the server stand-in reads the game's table folder, the promotion
        // server's stand-in is the shipped data/www, and the app's resources (NGUI's own Localization.csv) are the
        // shipped sheets.
        SetDefault("GAME_TABLE_DIR", GameDefine.TableFolder);
        SetDefault("UNITY_WWW_OFFLINE_DIR", Path.Combine(GameDefine.TableFolder, "..", "www"));
        SetDefault("UNITY_RESOURCES_DIR", GameDefine.TableFolder);
        Scenes.Register();
        EngineHost.LoadScene(Scenes.Title);
        EngineHost.Frame();

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (w[0])
                {
                    case "tap" when w.Length >= 3:
                        Tap(w[1], w[2], w.Skip(3).ToArray());
                        EngineHost.Frame();
                        break;
                    case "key" when w.Length == 2:
                        EngineHost.PressKey(Enum.Parse<KeyCode>(w[1], true));
                        EngineHost.Frame();
                        break;
                    case "wait" when w.Length == 2:
                        EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                        break;
                    case "screen" when w.Length == 1:
                        PrintScreen();
                        break;
                    default:
                        Console.WriteLine("error: unknown line: " + line.Trim());
                        break;
                }
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
        }
        // The end of input closes the app, as the player leaving it.
        EngineHost.Quit();
    }

    static void SetDefault(string name, string value)
    {
        if (Environment.GetEnvironmentVariable(name) == null)
            Environment.SetEnvironmentVariable(name, value);
    }

    // A touch: as NGUI sends it, every component of that object that has the handler gets the call,
    // with the arguments converted to the handler's parameter types.
    internal static void Tap(string objectName, string method, string[] args)
    {
        // An active object of that name is the one on screen; an inactive one is found as well.
        GameObject go = EngineHost.AllGameObjects.FirstOrDefault(g => g.name == objectName && g.activeInHierarchy)
                        ?? EngineHost.Find(objectName);
        if (go == null)
            throw new ArgumentException("no GameObject " + objectName);

        bool called = false;
        foreach (Component c in go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go))
        {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && Fits(x.GetParameters(), args.Length));
            if (m == null)
                continue;
            ParameterInfo[] ps = m.GetParameters();
            m.Invoke(c, ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray());
            called = true;
        }
        if (!called)
            throw new ArgumentException("no " + method + " taking " + args.Length + " arguments on " + objectName);
    }

    static bool Fits(ParameterInfo[] ps, int count)
    {
        return count <= ps.Length && ps.Skip(count).All(p => p.IsOptional);
    }

    static object Convert(string s, Type t)
    {
        if (t.IsEnum)
            return Enum.Parse(t, s, true);
        if (t == typeof(string))
            return s;
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // The active GameObjects in hierarchy order, indented by depth, with the texts of their labels.
    internal static void PrintScreen()
    {
        foreach (GameObject root in EngineHost.AllGameObjects.Where(g => g.transform.parent == null).ToList())
            Print(root.transform, 0);
    }

    static void Print(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf)
            return;
        UILabel label = t.gameObject.GetComponent<UILabel>();
        string text = label != null && !string.IsNullOrEmpty(label.text) ? ": " + label.text.Replace("\n", " / ") : "";
        Console.WriteLine(new string(' ', depth * 2) + t.gameObject.name + text);
        for (int i = 0; i < t.childCount; ++i)
            Print(t.GetChild(i), depth + 1);
    }
}
