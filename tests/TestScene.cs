using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests need of the engine: a fresh "Disco" scene on the shipped data, a data folder of
/// their own, frames, and the console's output.
/// </summary>
static class TestScene
{
    public static void Load()
    {
        SceneManager.LoadScene("Disco");
        Application.dataPath = AppContext.BaseDirectory;
        PlayerPrefs.DeleteAll();
    }

    /// <summary>A new folder holding Resources/ with the given files (path, content, path, content...).</summary>
    public static string DataDir(params string[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "disco-" + Guid.NewGuid().ToString("N"));
        for (int i = 0; i < files.Length; i += 2)
        {
            string path = Path.Combine(dir, "Resources", files[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, files[i + 1]);
        }
        Directory.CreateDirectory(Path.Combine(dir, "Resources"));
        return dir;
    }

    public static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 60f)
            UnityHost.RunFrame(1f / 60f);
    }

    public static string Console(Action action)
    {
        TextWriter original = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(original);
        }
        return output.ToString();
    }
}
