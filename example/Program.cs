using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the launcher as Unity does in the editor: sets the platform and paths, builds the launcher's
/// objects, adds Driver and runs frames until the launcher has loaded the game (or a time limit passes),
/// printing each new text of the info label, the download window and the OK dialog.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string root = FindProjectRoot();
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.dataPath = Path.Combine(root, "Assets");
        Application.persistentDataPath = Path.Combine(root, "example", "run");

        LauncherScene scene = LauncherScene.Build();
        new GameObject("Driver").AddComponent<Driver>();

        string info = null, progress = null, dialog = null;
        const float frame = 1f / 30;
        float finishedAt = -1;
        for (int i = 0; i < 30 * 60 && (finishedAt < 0 || Time.time - finishedAt < 1); i++)
        {
            Engine.RunFrame(frame);
            Show("info", scene.InfoLabel.text, ref info);
            if (scene.WinDownLoad.alpha > 0)
                Show("download", scene.ProgressLabel.text, ref progress);
            if (scene.PanelOK.alpha > 0)
                Show("dialog", scene.OKText.text, ref dialog);
            if (finishedAt < 0 && Array.Exists(Engine.AllObjects(), o => o.name == "GlobalObj"))
                finishedAt = Time.time;
        }
        Console.WriteLine(finishedAt >= 0
            ? string.Format("launcher finished after {0:0.00} s; resources in {1}", finishedAt, zenlanix_SystemConst.ResourceFolder)
            : "launcher did not finish");
        return finishedAt >= 0 ? 0 : 1;
    }

    static void Show(string what, string text, ref string last)
    {
        if (!string.IsNullOrEmpty(text) && text != last)
        {
            last = text;
            Console.WriteLine("[" + what + "] " + text);
        }
    }

    static string FindProjectRoot()
    {
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
        {
            if (File.Exists(Path.Combine(dir, "Assets", "Resources", "ClientLangF.xml")))
                return dir;
        }
        return Environment.CurrentDirectory;
    }
}
