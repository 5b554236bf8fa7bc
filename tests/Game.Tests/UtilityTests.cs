/*
 * Tests the game's utility code: Debugs logging to a file, ITools file, hash and head helpers,
 * Config parsing, the Packer format and ExFunc's delayed actions. Every test opens its own
 * TestWorld, so paths, platform and statics start fresh. Timed behaviour is checked by running
 * engine frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class UtilityTests
{
    /// <summary>
    /// The tests expect ITools to return this lowercase hex MD5 of "hello", or its uppercase form
    /// when the second argument is false.
    /// </summary>
    const string Hello = "5d41402abc4b2a76b9719d911017c592";

    [Fact]
    public void DebugsSavesTimeStampedEntriesOnlyWhenOn()
    {
        using (new TestWorld())
        {
            string log = Application.persistentDataPath + "/ulog.txt";
            File.WriteAllText(log, "old");
            // Turning saving on must delete the old log, since the file written just before is
            // gone afterwards.
            Debugs.DebugsInit(false, true);
            Assert.False(File.Exists(log));
            Debugs.Log("a");
            Debugs.LogWarning("w");
            Debugs.LogError("e");
            // Empty lines are dropped so the count of three holds whatever separates the entries.
            string[] lines = File.ReadAllLines(log).Where(l => l.Length > 0).ToArray();
            string stamp = @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d ";
            Assert.Equal(3, lines.Length);
            Assert.Matches(stamp + "a$", lines[0]);
            Assert.Matches(stamp + "w$", lines[1]);
            // Each line starts with a "yyyy-MM-dd HH:mm:ss " stamp; errors get an "E: " prefix,
            // warnings none.
            Assert.Matches(stamp + "E: e$", lines[2]);

            // With saving off, no log file exists after the three calls.
            Debugs.DebugsInit(false, false);
            Debugs.Log("a");
            Debugs.LogWarning("w");
            Debugs.LogError("e");
            Assert.False(File.Exists(log));
        }
    }

    [Fact]
    public void IToolsSavesCopiesHashesAndHeadsFiles()
    {
        using (TestWorld world = new TestWorld())
        {
            ITools t = ITools.Ins;
            string dir = world.Folder + "/it/";
            // The save and copy calls must create the missing a/ and b/c/ folders themselves.
            t.SaveFileByUTF8(dir + "a/h.txt", "hello");
            t.CopyFile(dir + "a/h.txt", dir + "b/c/h.txt");
            Assert.Equal("hello", t.LoadTxtFile(dir + "b/c/h.txt"));
            Assert.Equal(Hello, t.GetMD5FromPath(dir + "b/c/h.txt"));
            Assert.Equal(Hello.ToUpper(), t.GetMD5FromPath(dir + "a/h.txt", false));
            Assert.Equal(Hello, t.GetMD5FromString("hello"));
            Assert.Equal(Hello.ToUpper(), t.GetMD5FromString("hello", false));
            byte[] data = Encoding.UTF8.GetBytes("hello");
            Assert.Equal(Hello, t.GetMD5FromBytes(data));
            Assert.Equal(Hello.ToUpper(), t.GetMD5FromBytes(data, false));

            t.SaveBytes(dir + "d/e/x.bin", data);
            // Writes a headed copy of x.bin keyed by the code.
            t.AddFileHead(dir + "d/e/x.bin", dir + "x.code", "justtestcode");
            byte[] coded = File.ReadAllBytes(dir + "x.code");
            Assert.Equal(data, t.ReMoveHead(coded, "justtestcode"));
            // With a different code the very same array comes back, not a copy.
            Assert.Same(coded, t.ReMoveHead(coded, "othercode"));

            // Only the file name changes; folder and extension stay.
            Assert.Equal("a/b/new.txt", t.ReNameFileName("a/b/old.txt", "new"));
            Assert.Equal("a/b", t.GetDirectoryName("a/b/old.txt"));
            // isDic returns 0 for a file, 1 for a folder and -1 for a missing path.
            Assert.Equal(0, t.isDic(dir + "x.code"));
            Assert.Equal(1, t.isDic(dir + "d"));
            Assert.Equal(-1, t.isDic(dir + "none"));
            // Values are bounded to [1, 3]: 9 becomes 3 and -9 becomes 1.
            Assert.Equal(3L, t.Clamplong(9, 1, 3));
            Assert.Equal(1L, t.Clamplong(-9, 1, 3));
            Assert.Equal(2L, t.Clamplong(2, 1, 3));

            MemoryStream ms = new MemoryStream(data);
            Assert.Equal(data, t.StreamToBytes(ms));
            // The stream's position must be 0 after the call, as it was before.
            Assert.Equal(0, ms.Position);
        }
    }

    [Fact]
    public void IToolsKeepsInputsItCannotUse()
    {
        using (TestWorld world = new TestWorld())
        {
            ITools t = ITools.Ins;
            byte[] small = new byte[200];
            // A 200-byte input with an empty code comes back as the same instance.
            Assert.Same(small, t.ReMoveHead(small, ""));
            File.WriteAllBytes(world.Folder + "/x.bin", new byte[64]);
            t.AddFileHead(world.Folder + "/x.bin", world.Folder + "/x.code", "c");
            // The first 300 bytes of a headed file must also come back untouched.
            byte[] cut = File.ReadAllBytes(world.Folder + "/x.code").Take(300).ToArray();
            Assert.Same(cut, t.ReMoveHead(cut, "c"));
            // A missing source file writes nothing and throws nothing.
            t.AddFileHead(world.Folder + "/none.bin", world.Folder + "/none.code", "c");
            Assert.False(File.Exists(world.Folder + "/none.code"));
            // A missing text file reads as an empty string.
            Assert.Equal("", t.LoadTxtFile(world.Folder + "/none.txt"));
            // The extension holds the file's name.
            Assert.Equal("lua/main.lua", t.ReNameFileName("lua/lua.lua", "main"));
        }
    }

    [Fact]
    public void ConfigReadsTheEditorFileBesideAssets()
    {
        using (TestWorld world = new TestWorld())
        {
            // Lines starting with #, ; or [ are ignored, keys may use = or :, and parsing
            // continues past a [more] section line. The file sits in Folder, the parent of Assets,
            // which an editor platform reads.
            File.WriteAllText(world.Folder + "/cfg.txt", "#a=1\n;b=2\n[c=3]\nName=tank\nport:8080\n\n[more]\nLate=yes\nHost=127.0.0.1:8000\n");
            Config config = new Config();
            config.Load("cfg");
            // Key lookup ignores case.
            Assert.Equal("tank", config.GetNode("NAME"));
            // Only the first separator splits, so the port's colon stays in the value.
            Assert.Equal("127.0.0.1:8000", config.GetNode("host"));
            Assert.Equal("8080", config.GetNode("Port"));
            Assert.Equal("yes", config.GetNode("late"));
            Assert.Null(config.GetNode("#a"));
            Assert.Null(config.GetNode(";b"));
            Assert.Null(config.GetNode("[c"));
        }
    }

    [Fact]
    public void ConfigReadsTheResourceOnAPlayer()
    {
        // On a player platform the Resources copy wins over the editor file.
        using (TestWorld world = new TestWorld(RuntimePlatform.Android))
        {
            File.WriteAllText(world.Folder + "/cfg.txt", "Key=editor\n");
            File.WriteAllText(Application.dataPath + "/Resources/cfg.txt", "Key=res\n");
            Config config = new Config();
            config.Load("cfg");
            Assert.Equal("res", config.GetNode("key"));
        }
    }

    [Fact]
    public void PackerPacksAndUnpacksIntoTheResourceFolder()
    {
        using (TestWorld world = new TestWorld())
        {
            string src = world.Folder + "/AssetsResources/";
            Directory.CreateDirectory(src + "lua");
            File.WriteAllText(src + "lua/a.txt", "aa");
            File.WriteAllText(src + "b.bin", "bbb");
            string plain = world.Folder + "/plain.txt";
            File.WriteAllText(plain, "cc");
            // The missing src + "none" is skipped, so Unpack returns three names. Files under
            // AssetsResources keep paths relative to it, and the plain file outside it keeps its
            // full path.
            Packer.Pack(world.Folder + "/p.pack", src + "lua/a.txt", src + "none", src + "b.bin", plain);
            Assert.Equal(new[] { "lua/a.txt", "b.bin", plain }, Packer.Unpack(world.Folder + "/p.pack"));
            Assert.Equal("aa", File.ReadAllText(zenlanix_SystemConst.ResourceFolder + "lua/a.txt"));
            Assert.Equal("bbb", File.ReadAllText(zenlanix_SystemConst.ResourceFolder + "b.bin"));
        }
    }

    [Fact]
    public void PackerSkipsEntriesOutsideTheFolder()
    {
        using (TestWorld world = new TestWorld())
        {
            // Built by hand with WriteEntry's layout to test names that climb out of the folder.
            using (FileStream fs = File.Create(world.Folder + "/p.pack"))
            {
                WriteEntry(fs, "../out.txt", "x");
                WriteEntry(fs, "in.txt", "y");
            }
            // The "../" entry is skipped without writing and is not listed.
            Assert.Equal(new[] { "in.txt" }, Packer.Unpack(world.Folder + "/p.pack"));
            Assert.False(File.Exists(zenlanix_SystemConst.ResourceFolder + "../out.txt"));
            Assert.Equal("y", File.ReadAllText(zenlanix_SystemConst.ResourceFolder + "in.txt"));
        }
    }

    [Fact]
    public void PackerSkipsOverlongNamesAndRejectsATruncatedEntry()
    {
        using (TestWorld world = new TestWorld())
        {
            string src = world.Folder + "/AssetsResources/";
            Directory.CreateDirectory(src);
            // The name is 134 characters, which is 268 UTF-16 bytes, more than the 256-byte name
            // field, so Pack leaves it out.
            string longName = new string('n', 130) + ".txt";
            File.WriteAllText(src + longName, "long");
            File.WriteAllText(src + "a.txt", "aa");
            Packer.Pack(world.Folder + "/p.pack", src + longName, src + "a.txt");
            Assert.Equal(new[] { "a.txt" }, Packer.Unpack(world.Folder + "/p.pack"));

            using (FileStream fs = File.Create(world.Folder + "/cut.pack"))
            {
                WriteEntry(fs, "whole.txt", "x");
                WriteEntry(fs, "cut.txt", "yyyy");
                // Dropping one byte cuts cut.txt's data short: whole.txt is already written when
                // Unpack throws, and cut.txt is never created.
                fs.SetLength(fs.Length - 1);
            }
            Assert.Throws<EndOfStreamException>(() => Packer.Unpack(world.Folder + "/cut.pack"));
            Assert.Equal("x", File.ReadAllText(zenlanix_SystemConst.ResourceFolder + "whole.txt"));
            Assert.False(File.Exists(zenlanix_SystemConst.ResourceFolder + "cut.txt"));
        }
    }

    static void WriteEntry(Stream s, string name, string text)
    {
        // Each entry is an 8-byte length, a 256-byte zero-padded UTF-16 name, then the data. The
        // length counts characters, which equals bytes for ASCII text. Names over 128 characters
        // do not fit the field.
        byte[] field = new byte[256];
        Encoding.Unicode.GetBytes(name).CopyTo(field, 0);
        s.Write(BitConverter.GetBytes((long)text.Length));
        s.Write(field);
        s.Write(Encoding.ASCII.GetBytes(text));
    }

    [Fact]
    public void ExFuncActsAfterItsDelay()
    {
        using (new TestWorld())
        {
            GameObject a = new GameObject("a");
            // The second call at 0.6 s restarts the timer, so the object survives to 1.2 s and is
            // destroyed only at about 1.6 s.
            a.DestroyObj(1f);
            TestWorld.RunFrames(12);
            a.DestroyObj(1f);
            TestWorld.RunFrames(12);
            Assert.True(a != null);
            Assert.True(TestWorld.RunUntil(() => a == null, 5));
            Assert.True(Time.time > 1.55f);
            GameObject hidden = new GameObject("hidden");
            hidden.SetActive(false);
            // An inactive object is still destroyed after its delay.
            hidden.DestroyObj(0.5f);
            Assert.True(TestWorld.RunUntil(() => hidden == null, 5));

            GameObject b = new GameObject("b");
            float start = Time.time;
            // The flag applies at once and is flipped after the delay, so b goes inactive now and
            // active about 0.5 s later.
            b.SetActive(false, 0.5f);
            Assert.False(b.activeSelf);
            Assert.True(TestWorld.RunUntil(() => b.activeSelf, 5));
            Assert.True(Time.time - start > 0.45f);
            // No helper object named SetActiveObj is left behind after the timer.
            Assert.False(TestWorld.Exists("SetActiveObj"));

            // The extension accepts a null string.
            Assert.True(((string)null).IsNullOrEmpty());
            Assert.True("".IsNullOrEmpty());
            Assert.False("x".IsNullOrEmpty());
        }
    }

    [Fact]
    public void ExFuncSetActiveAgainAfterItsTimerEnded()
    {
        using (new TestWorld())
        {
            GameObject b = new GameObject("b");
            b.SetActive(true, 0.2f);
            Assert.True(TestWorld.RunUntil(() => !b.activeSelf, 5));
            // A second timer on the same object works after the first ended, with no engine
            // exception.
            b.SetActive(true, 0.2f);
            Assert.True(b.activeSelf);
            Assert.True(TestWorld.RunUntil(() => !b.activeSelf, 5));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
