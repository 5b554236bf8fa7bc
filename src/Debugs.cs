/*
 * Sends log, warning and error messages to the Unity console, to a text file under the persistent
 * data path, or to both, each switched on by its own static flag. DebugsInit should run first: it
 * sets the flags, builds the file path and deletes any earlier file, so each session starts with
 * an empty log. Each saved message gets a timestamp and is appended while holding a shared lock,
 * followed by a blank line.
 */
using System.IO;
using System.Text;
using UnityEngine;

public class Debugs
{
    public static bool EnableLog = false;

    public static bool EnableSave = false;

    private static string PerPath = "";

    private static string logfilepath = "";

    /// <summary>
    /// Serializes file writes in WriteLock so entries from different threads do not interleave.
    /// </summary>
    private static readonly object fileLock = new object();

    public static void DebugsInit(bool isEnableLog , bool isEnableSave)
    {
        EnableLog  = isEnableLog;
        EnableSave = isEnableSave;

        PerPath= Application.persistentDataPath;

        Debug.Log("Log init: "+ EnableLog + " " + EnableSave);

        // Until this runs, logfilepath is empty and saving has no target file.
        logfilepath = PerPath + "/ulog.txt";

        if (File.Exists(logfilepath))
        {
            File.Delete(logfilepath);
        }
    }

    public static void Log(object message)
    {
        Log(message, null);
    }

    public static void Log(object message, UnityEngine.Object context)
    {
        // The console and file flags are checked separately, so a message can go to either, both
        // or neither.
        if (EnableLog == true)
        {
            UnityEngine.Debug.Log(message, context);
        }

        if (EnableSave == true)
        {
            string msg = message.ToString();
            SaveLog(msg);
        }
    }

    public static void LogError(object message)
    {
        LogError(message, null);
    }
    public static void LogError(object message, UnityEngine.Object context)
    {
        if (EnableLog == true)
        {
            UnityEngine.Debug.LogError(message, context);
        }

        if (EnableSave == true)
        {
            // Only errors carry the "E: " prefix; warnings are saved exactly like plain logs.
            string msg = "E: " + message.ToString();
            SaveLog(msg);
        }
    }

    public static void LogWarning(object message)
    {
        LogWarning(message, null);
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (EnableLog == true)
        {
            UnityEngine.Debug.LogWarning(message, context);
        }

        if (EnableSave == true)
        {
            string msg = message.ToString();
            SaveLog(msg);
        }
    }

    private static void SaveLog(string msg)
    {
        // Local time to the second, then a space, then the message text.
        string line = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg;
        WriteLock(line);
    }

    /// <summary>
    /// Appends the same way as WriteLock but takes no lock and opens the file with read/write
    /// sharing.
    /// </summary>
    private static void WriteThread(string msg)
    {
        StringBuilder sbTemp = new StringBuilder();
        sbTemp.AppendLine(msg);
        sbTemp.AppendLine();

        using (FileStream fs = new FileStream(logfilepath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
        {
            using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
            {
                sw.Write(sbTemp.ToString());
                sw.Close();
                sw.Dispose();
                fs.Close();
                fs.Dispose();
            }
        }
    }

    private static void WriteLock(string msg)
    {
        lock (fileLock)
        {
            StringBuilder sbTemp = new StringBuilder();
            sbTemp.AppendLine(msg);
            sbTemp.AppendLine();

            // Recreates the file on the first write after DebugsInit has deleted it.
            if (!File.Exists(logfilepath))
                File.Create(logfilepath).Close();

            using (FileStream fs = new FileStream(logfilepath, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
                {
                    sw.Write(sbTemp.ToString());
                    sw.Close();
                    sw.Dispose();
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
    }

}
