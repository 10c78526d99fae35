// Test helper: starts the example's scenes as a fresh player would and drives them with its commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Static fields hold the current data folder and graph path across every test. The assembly
/// attribute turns off parallel runs, so tests don't share them at once.
/// </summary>
static class Play
{
    /// <summary>
    /// Data is the folder of the test's saved files. Graph is the path Program.SampleGraph gives
    /// for the sample friends-and-scores file.
    /// </summary>
    public static string Data, Graph;

    /// <summary>A new data folder (prepared by before), the game's shared state as at launch, then the scene.</summary>
    public static void Start(string scene, Action<string> before = null, bool keepData = false)
    {
        // With keepData the previous folder is reused and before is not run again, so files saved
        // earlier in the test carry into the new scene.
        if (!keepData)
        {
            Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Data);
            Graph = Program.SampleGraph(Data);
            // before runs after the sample graph is written, so it can edit the graph as well as
            // add files.
            before?.Invoke(Data);
        }
        // Static fields outlive any one scene, so this state is reset here. Otherwise friends,
        // scores and flags from an earlier test would leak into the next.
        GameStateManager.m_bShowInviteView = GameStateManager.m_bLoadedFriends = false;
        GameStateManager.m_nUIIndex = GameStateManager.HighScore = GameStateManager.Score = 0;
        GameStateManager.Friends = new List<object>();
        GameStateManager.Scores = new List<object>();
        GameStateManager.FriendImages = new Dictionary<string, Texture>();
        // Purchases are not approved, which is why the pay test sees an unpaid result.
        UnityPurchasing.ApproveForTest(false);
        Scenes.Register();
        Program.Start(scene, Data, Graph, 7);
    }

    /// <summary>Runs the commands; returns what they said and logged.</summary>
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Debug.Log writes to the console in the stub, so pointing Console.Out at a StringWriter
        // captures the game's log. The finally puts the console back even when a command throws.
        Console.SetOut(log);
        try { foreach (string c in commands) log.Write(Program.Run(c)); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>
    /// Read from disk on each call. The tests show it gives null when option.xml is missing or
    /// broken.
    /// </summary>
    public static GameEnvManager Saved { get { return GameEnvManager.LoadXml(Path.Combine(Data, "option.xml")); } }
    public static void Save(string data, GameEnvManager settings) { settings.SaveXml(Path.Combine(data, "option.xml")); }
    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static IEnumerable<GUI.Control> Controls(string skin) { return Host.Controls.Where(c => c.skin == skin); }
    /// <summary>
    /// n counts from 1 and picks the nth live object with that name. ElementAt throws when there
    /// are fewer.
    /// </summary>
    public static string Text(string name, int n = 1) { return Host.Live().Where(g => g.name == name).ElementAt(n - 1).GetComponent<UnityEngine.UI.Text>().text; }
}
