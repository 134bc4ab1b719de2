// The example that does Unity's part for the game, and no more: it runs the game's
// [RuntimeInitializeOnLoadMethod] methods as Unity does, creates the start object (PririToMain) as
// the first scene would, and advances frames in real time until Application.Quit is called (or the
// process is interrupted). PlayerPrefs live in Application.persistentDataPath (README). With
// `export <folder>` it runs the table export instead.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Host
{
    public static void Main(string[] args)
    {
        // `export <folder>`: the table export (TableExport.cs) instead of the game.
        if (args.Length == 2 && args[0] == "export")
        {
            TableExport.Run(args[1]);
            return;
        }
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            Application.Quit();
        };

        RunStartupMethods(RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
            RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad);
        new GameObject(nameof(PririToMain)).AddComponent<PririToMain>();
        RunStartupMethods(RuntimeInitializeLoadType.AfterSceneLoad);

        var clock = Stopwatch.StartNew();
        double last = 0;
        while (!Application.isQuitting)
        {
            Thread.Sleep(16);
            double now = clock.Elapsed.TotalSeconds;
            EngineLoop.Step((float)(now - last));
            last = now;
        }
        EngineLoop.Quit();
        PlayerPrefs.Save();
    }

    static void RunStartupMethods(params RuntimeInitializeLoadType[] order)
    {
        var methods = typeof(PririToMain).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Select(m => (method: m, attr: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
            .Where(x => x.attr != null)
            .ToList();
        foreach (var loadType in order)
            foreach (var x in methods.Where(x => x.attr.loadType == loadType))
                x.method.Invoke(null, null);
    }
}
