using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes as a test's start: the splash first, whose Mediation every later
/// screen calls, then an empty preferences file and a freshly loaded scene; what is printed is kept.
/// </summary>
static class Scenes
{
    public static StringWriter Printed;

    public static void Fresh(string scene)
    {
        Game.Load("SplashScreen");
        File.Delete(PlayerPrefs.FileName);
        Console.SetOut(Printed = new StringWriter());
        Game.Load(scene);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
