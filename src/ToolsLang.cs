/*
 * Packs several files into one archive and unpacks them again. For each existing file, Pack writes
 * a Header (an 8-byte length and a fixed 256-byte UTF-16 name) and then the file's raw bytes, one
 * entry after another with no index or count. Unpack walks the same layout: Header.ReadFrom reads
 * the next header, the body of that length follows, and the body is written under the resource
 * folder using its stored relative name. Both sides must agree on the Header layout and on
 * BitConverter's platform byte order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ToolsLang : ScriptableObject {
}
public class ToolsPack : ScriptableObject {
}
public class Packer {

    /// <summary>
    /// Creates one shared Packer on the first read and returns that same object afterwards; Pack
    /// and Unpack are static and need no instance.
    /// </summary>
    public static Packer Instance
    {
        get
        {
            if (_instance == null)
                _instance = new Packer();

            return _instance;
        }
    }

    private static Packer _instance = null;

    public static void Pack(string resultFilename, params string[] filenames)
    {
        using (FileStream fsPack = new FileStream(resultFilename, FileMode.Create, FileAccess.Write))
        {
            for (int i = 0; i < filenames.Length; i++)
            {
                if (File.Exists(filenames[i]))
                {
                    using (FileStream fsResource = new FileStream(filenames[i], FileMode.Open))
                    {
                        Header hd = new Header();
                        hd.length = fsResource.Length;
                        int markerIndex = filenames[i].IndexOf("AssetsResources");
                        // The "AssetsResources" marker is 15 characters, so the offset of 16 also
                        // drops one separator after it. A path with neither marker is kept whole.
                        String fileName = markerIndex < 0 ? filenames[i] : filenames[i].Substring(markerIndex + 16, filenames[i].Length - markerIndex - 16);
                        if (markerIndex < 0)
                        {
                            // Without the first marker, a path containing "_ReMobile" (9
                            // characters) is cut the same way, dropping the marker plus one
                            // separator; for example "x/_ReMobile/a.png" is stored as "a.png".
                            markerIndex = filenames[i].IndexOf("_ReMobile");
                            if (markerIndex >= 0)
                                fileName = filenames[i].Substring(markerIndex + 10, filenames[i].Length - markerIndex - 10);
                        }
                        // This check runs before any header is written, so a skipped file leaves
                        // nothing in the pack and later entries stay aligned.
                        if (System.Text.Encoding.Unicode.GetByteCount(fileName) > 256)
                        {
                            Debug.Log("NO: " + filenames[i]);
                            continue;
                        }
                        hd.filename = fileName;
                        hd.WriteTo(fsPack);
                        byte[] buffer = new byte[hd.length];
                        fsResource.Read(buffer, 0, buffer.Length);
                        fsPack.Write(buffer, 0, buffer.Length);
                    }
                }
                else
                {
                    Debug.Log("NO: " + filenames[i]);
                }
            }
        }
    }

    public static string[] Unpack(string filename)
    {
        List<string> ret = new List<string>();

        using (FileStream fsPack = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
            Header hd = new Header();

            // The loop ends when fewer bytes remain than a full header, which is how the end of
            // the pack is found.
            while (hd.ReadFrom(fsPack))
            {
                byte[] buffer = new byte[hd.length];
                // If a header's body is cut short, the pack is truncated, so this throws with that
                // entry's name.
                if (fsPack.Read(buffer, 0, buffer.Length) != buffer.Length)
                {
                    throw new EndOfStreamException(hd.filename);
                }
                string outPath = zenlanix_SystemConst.ResourceFolder + hd.filename;
                // A stored name such as "../x" could resolve outside the resource folder. Such
                // entries are skipped only after their body has been read, so the stream is still
                // positioned at the next header.
                if (!IsInsideFolder(zenlanix_SystemConst.ResourceFolder, outPath))
                {
                    Debug.Log("NO: " + hd.filename);
                    continue;
                }
                ret.Add(hd.filename);
                // Stored names may contain subfolders, so the target directory is created before
                // the file is written.
                if (!Directory.Exists(Path.GetDirectoryName(outPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(outPath));
                }
                using (FileStream fsResource = new FileStream(outPath, FileMode.Create, FileAccess.Write))
                {
                    fsResource.Write(buffer, 0, buffer.Length);
                }
            }
        }

        return ret.ToArray();
    }

    private static bool IsInsideFolder(string folder, string path)
    {
        // Turns the root into a full path with exactly one trailing separator, so folder "Res"
        // does not accept "ResExtra/a"; an empty folder means the current directory.
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Fixed 264-byte entry prefix: 8 bytes of length, then the 256-byte name field.
    /// </summary>
    private class Header
    {
        public long length;
        public string filename;

        public void WriteTo(Stream fs)
        {
            byte[] tmpLength = BitConverter.GetBytes(length);
            // The name field is always 256 bytes; as UTF-16 that holds 128 characters, and Pack
            // skips a longer name.
            byte[] tmpFilename = new byte[256];
            byte[] tmp = System.Text.Encoding.Unicode.GetBytes(filename);
            tmp.CopyTo(tmpFilename, 0);

            fs.Write(tmpLength, 0, tmpLength.Length);
            fs.Write(tmpFilename, 0, tmpFilename.Length);
        }

        public bool ReadFrom(Stream fs)
        {
            // GetBytes is used here only to get an 8-byte buffer that matches the long written by
            // WriteTo.
            byte[] tmpLength = BitConverter.GetBytes(length);
            byte[] tmpFilename = new byte[256];

            if (tmpLength.Length != fs.Read(tmpLength, 0, tmpLength.Length))
            {
                return false;
            }

            if (tmpFilename.Length != fs.Read(tmpFilename, 0, tmpFilename.Length))
            {
                return false;
            }

            length = BitConverter.ToInt64(tmpLength, 0);
            // Trailing zero padding is stripped; a name that fills all 256 bytes has no padding.
            filename = System.Text.Encoding.Unicode.GetString(tmpFilename).Trim('\0');

            return true;
        }
    }
}
