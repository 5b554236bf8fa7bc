using System;
using System.IO;
using SharpCompress.Compressors.LZMA;
using UnityEngine;

/// <summary>
/// The two script assemblies as the server delivers them, and one launcher start that loaded them.
/// </summary>
public static class ScriptAssemblies
{
    public static readonly string[] Names = { "TankDll", "TankUILayOut" };

    /// <summary>
    /// Writes name.zip into the folder: the assembly with ITools.AddFileHead's head carrying the given code,
    /// LZMA-compressed in the LZMA-alone format (5 property bytes, the 8-byte length, the data).
    /// </summary>
    public static void Package(string folder, string code = "justtestcode")
    {
        Directory.CreateDirectory(folder);
        foreach (string name in Names)
        {
            string dll = Path.Combine(AppContext.BaseDirectory, "ScriptAssemblies", name + ".dll");
            string headed = Path.Combine(folder, name + ".headed");
            ITools.Ins.AddFileHead(dll, headed, code);
            byte[] data = File.ReadAllBytes(headed);
            File.Delete(headed);
            File.WriteAllBytes(Path.Combine(folder, name + ".zip"), Compress(data));
        }
    }

    public static byte[] Compress(byte[] data)
    {
        MemoryStream body = new MemoryStream();
        byte[] properties;
        using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, body))
        {
            lzma.Write(data, 0, data.Length);
            properties = lzma.Properties;
        }
        MemoryStream file = new MemoryStream();
        file.Write(properties, 0, properties.Length);
        file.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
        byte[] packed = body.ToArray();
        file.Write(packed, 0, packed.Length);
        return file.ToArray();
    }

    static Driver loaded;
    static TestWorld loadedWorld;

    /// <summary>
    /// The Driver of one editor start with NowPlatform isAndroid, which loaded both script assemblies and added
    /// zenlanix_Source (whose Awake binds Lua). The Lua wraps keep the types of the first assemblies they see,
    /// so every test that needs the loaded scripts shares this one load; it is made Driver.Instance again.
    /// It makes its own world, so a test reads it before making its own.
    /// </summary>
    public static Driver Loaded
    {
        get
        {
            // By reference: a later world destroys the Driver's object, and a destroyed Object is == null.
            if (ReferenceEquals(loaded, null))
            {
                loadedWorld = new TestWorld();
                Package(Path.Combine(Application.streamingAssetsPath, "AssetsResources"));
                LauncherScene.Build();
                Driver driver = new GameObject("Driver").AddComponent<Driver>();
                driver.NowPlatform = EditorPlatform.isAndroid;
                TestWorld.RunUntil(() => driver.AScript != null);
                loaded = driver;
                LoadedSource = zenlanix_SourceOn("GlobalObj");
            }
            Driver.Instance = loaded;
            return loaded;
        }
    }

    /// <summary>
    /// The zenlanix_Source component that the shared load added to GlobalObj.
    /// </summary>
    public static Component LoadedSource { get; private set; }

    static Component zenlanix_SourceOn(string name)
    {
        GameObject go = Array.Find(Engine.AllObjects(), o => o.name == name);
        return go == null ? null : go.GetComponent(loaded.AScript.GetType("zenlanix_Source"));
    }
}
