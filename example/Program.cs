// The start: plays Unity's part for the game's scripts. It builds the scene its command line
// names, then reads a player's commands from standard input, each followed by one frame.
//   dotnet run --project example -- [scene] [--data DIR] [--graph FILE] [--seed N]
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "menu", data = Path.GetFullPath("data"), graph = null;
        int seed = Environment.TickCount;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") data = Path.GetFullPath(args[++i]);
            else if (args[i] == "--graph") graph = Path.GetFullPath(args[++i]);
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else scene = args[i];
        }
        Scenes.Register();
        if (!Host.HasScene(scene))
        {
            Console.Error.WriteLine("no scene named " + scene + "; the scenes are menu, menu_part, game_scene, shop and pay");
            return 2;
        }
        Start(scene, data, graph ?? SampleGraph(data), seed);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Run(line));
        return 0;
    }

    /// <summary>The Facebook stand-in's sample server, copied under the data folder at first use.</summary>
    public static string SampleGraph(string data)
    {
        string folder = Path.Combine(data, "facebook");
        if (!File.Exists(Path.Combine(folder, "graph.json")))
        {
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "facebook")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        }
        return Path.Combine(folder, "graph.json");
    }

    /// <summary>A fresh player in the named scene (Scenes.Register must have run).</summary>
    public static void Start(string scene, string data, string graph, int seed)
    {
        Host.Reset(data, seed);
        Facebook.Unity.FB.UseServerFile(graph);
        Host.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>Runs one command and its frames; returns what it says.</summary>
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = "";
        int frames = 1;
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "tap": Host.Tap(float.Parse(w[1]), float.Parse(w[2])); break;
            case "type": Host.TypeText(line.Trim().Substring(4).TrimStart()); break;
            case "click":
                int n = w.Length > 2 ? int.Parse(w[2]) : 1;
                GameObject target = Host.Live().Where(g => g.name == w[1]).Skip(n - 1).FirstOrDefault();
                said = "click " + w[1] + ": " + Host.Press(target) + "\n";
                break;
            case "send":
                GameObject receiver = Host.Live().FirstOrDefault(g => g.name == w[1]);
                if (receiver == null) said = "send: no active object named " + w[1] + "\n";
                else receiver.SendMessage(w[2]);
                break;
            case "frames": frames = int.Parse(w[1]); break;
            case "show": return Show();
            default: return "commands: tap X Y | type TEXT | click NAME [N] | send NAME METHOD | frames N | show | quit\n";
        }
        for (int i = 0; i < frames; i++) Host.Frame();
        return said;
    }

    /// <summary>The last frame's screen: GUI controls, then each active UI object.</summary>
    public static string Show()
    {
        string screen = "scene " + Application.loadedLevelName + "\n";
        foreach (GUI.Control c in Host.Controls) screen += "  " + c + "\n";
        foreach (GameObject g in Host.Live())
        {
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            Toggle toggle = g.GetComponent<Toggle>();
            RawImage image = g.GetComponent<RawImage>();
            if (text != null) screen += "  Text " + g.name + " \"" + text.text + "\"\n";
            if (button != null) screen += "  Button " + g.name + (button.interactable ? "" : " (disabled)") + "\n";
            if (toggle != null) screen += "  Toggle " + g.name + (toggle.isOn ? " [x]" : " [ ]") + "\n";
            if (image != null) screen += "  RawImage " + g.name + " " + (image.texture == null ? "(none)" : image.texture.name) + "\n";
        }
        return screen;
    }
}
