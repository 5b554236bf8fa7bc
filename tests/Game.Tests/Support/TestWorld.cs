/*
 * Gives each test its own isolated engine state. The constructor resets the engine, creates a
 * unique temp folder holding a copy of the project's top-level Assets/Resources files, and points
 * Application's data and persistent paths at it. It also sets the platform and puts back fixed
 * screen, game-constant and logging values. Tests create one in a using block; Dispose resets the
 * engine again and deletes the folder. The static helpers drive Engine frames and search live
 * objects by name.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A fresh engine scene with its own data and persistent folders (Resources copied from the project's Assets),
/// the platform set, and the game's statics that Driver leaves alone put back.
/// </summary>
public sealed class TestWorld : IDisposable
{
    /// <summary>
    /// Computed once per process; if no ancestor folder has the marker file, the type initializer
    /// throws and every TestWorld use fails.
    /// </summary>
    public static readonly string ProjectRoot = FindProjectRoot();
    public readonly string Folder;
    /// <summary>
    /// Simulated seconds per frame: 20 frames make one game second, so RunFrames(12) advances 0.6
    /// s.
    /// </summary>
    public const float Frame = 0.05f;

    public TestWorld(RuntimePlatform platform = RuntimePlatform.WindowsEditor)
    {
        Engine.Reset();
        // A fresh GUID per instance keeps worlds from sharing or reusing a folder.
        Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        string assets = Path.Combine(Folder, "Assets");
        Directory.CreateDirectory(Path.Combine(assets, "Resources"));
        // Only top-level files are copied; subfolders of Resources are not.
        foreach (string file in Directory.GetFiles(Path.Combine(ProjectRoot, "Assets", "Resources")))
            File.Copy(file, Path.Combine(assets, "Resources", Path.GetFileName(file)));
        Application.dataPath = assets;
        Application.persistentDataPath = Path.Combine(Folder, "persistent");
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.platform = platform;
        // Recorded side effects are cleared so a test's assertions see only what happened in its
        // own world.
        Application.OpenedURLs.Clear();
        Application.QuitRequested = false;
        Handheld.PlayedMovies.Clear();
        Screen.width = 1280;
        Screen.height = 720;
        zenlanix_SystemConst.BuildType = 1;
        zenlanix_SystemConst.isUseExamine = false;
        zenlanix_SystemConst.isUsePack = true;
        zenlanix_SystemConst.xmlPath = string.Empty;
        zenlanix_SystemConst.ServerVersion = null;
        zenlanix_SystemConst.sdkType = SType.OneStore;
        Debugs.EnableLog = false;
        Debugs.EnableSave = false;
    }

    /// <summary>
    /// Runs frames until the condition holds; false when it still does not after the given real time.
    /// </summary>
    public static bool RunUntil(Func<bool> condition, float realSeconds = 20, float frame = Frame)
    {
        // The timeout is wall-clock time, not game time, so a condition that never holds still
        // returns false after realSeconds.
        DateTime end = DateTime.UtcNow.AddSeconds(realSeconds);
        // Checked before any frame runs, so an already true condition returns true at once.
        while (!condition())
        {
            if (DateTime.UtcNow > end)
                return false;
            Engine.RunFrame(frame);
        }
        return true;
    }

    public static void RunFrames(int count, float frame = Frame)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame(frame);
    }

    public static bool Exists(string name)
    {
        return Array.Exists(Engine.AllObjects(), o => o.name == name);
    }

    public void Dispose()
    {
        Engine.Reset();
        try
        {
            // Only IOException is swallowed; other failures propagate.
            Directory.Delete(Folder, true);
        }
        catch (IOException)
        {
        }
    }

    static string FindProjectRoot()
    {
        // GetDirectoryName returns null above the root, which ends the walk.
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
        {
            if (File.Exists(Path.Combine(dir, "Assets", "Resources", "ClientLangF.xml")))
                return dir;
        }
        throw new DirectoryNotFoundException("project root");
    }
}
