/*
 * The player: lays out scene 0, runs its frames and takes typed commands, one a line, from
 * standard input until `quit` or the end of the input; the prefs are saved before it stops.
 * Options: --platform Android|iOS, --settings FILE, --prefs FILE.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        string settings = Path.Combine(AppContext.BaseDirectory, "settings.txt"), prefs = "prefs.json";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--platform") Application.platform = args[i + 1] == "Android" ? RuntimePlatform.Android : args[i + 1] == "iOS" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer;
            else if (args[i] == "--settings") settings = args[i + 1];
            else if (args[i] == "--prefs") prefs = args[i + 1];
        }
        PlayerPrefs.Path = prefs;
        Layout.Start(Layout.ReadSettings(settings));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Trim().Split(' ');
            string rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "wait": Engine.Run(int.Parse(words[1])); break;
                case "tap": if (Target(rest, out GameObject tapped)) { Engine.Press(tapped); Engine.Frame(); Engine.Release(); Engine.Frame(); } break;
                case "press": if (Target(rest, out GameObject pressed)) Engine.Press(pressed); break;
                case "release": Engine.Release(); break;
                case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); break;
                case "key": Engine.PressKeys(words.Skip(1).Select(Input.ParseKey).ToArray()); Engine.Frame(); break;
                case "type": if (Target(words[1], out GameObject field)) field.GetComponent<InputField>().text = string.Join(" ", words.Skip(2)); break;
                case "show": Show(rest); break;
                case "": break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        PlayerPrefs.Save();
    }

    static bool Target(string path, out GameObject target)
    {
        target = GameObject.Find(path);
        if (target == null) Console.WriteLine(path + ": missing");
        return target != null;
    }

    static void Show(string path)
    {
        if (!Target(path, out GameObject shown)) return;
        TextMesh text = shown.GetComponent<TextMesh>();
        Renderer renderer = shown.GetComponent<Renderer>();
        string color = renderer != null ? "colour " + renderer.material.color + ", " : text != null ? "colour " + text.color + ", " : "";
        Console.WriteLine(path + ": " + (text != null ? "text \"" + text.text + "\", " : "") + color + "position " + shown.transform.position + ", scale " + shown.transform.localScale + ", " + (shown.activeInHierarchy ? "active" : "inactive"));
    }
}
