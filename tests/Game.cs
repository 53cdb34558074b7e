using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh host with the example's scene builders, quiet output, its own data
/// folder, the game's static state back to a first run, and no exception left behind.
/// </summary>
public abstract class Game : System.IDisposable
{
    protected Game()
    {
        Host.Reset();
        Host.Quiet = true;
        Host.DataPath = Path.Combine(Path.GetTempPath(), "kids-housework-tests-" + System.Environment.ProcessId);
        if (Directory.Exists(Host.DataPath)) Directory.Delete(Host.DataPath, true);
        Directory.CreateDirectory(Host.DataPath);
        foreach (var t in new[] { typeof(EntranceMgr), typeof(PFMgr), typeof(PFUI) })
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral && f.FieldType.IsValueType))
                f.SetValue(null, System.Activator.CreateInstance(f.FieldType));
        Scenes.RegisterAll();
    }

    /// <summary>Loads a scene the way the game would reach it and lets it start.</summary>
    protected static void Load(string scene) { Host.LoadScene(scene); Host.Step(); }

    /// <summary>Enters a game scene from 入口, so that GameEnd (kept across scenes) is there for its end animation.</summary>
    protected static void Enter(string scene) { Load("入口"); Load(scene); }

    protected static bool Logged(string line) => Host.Lines.Contains(line);
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => GameObject.Find(name);

    public void Dispose() => Assert.Empty(Host.Errors);
}
