/*
 * End-to-end tests of the launcher. Each test builds the launcher scene, adds a Driver and steps
 * engine frames until the GlobalObj object appears or a panel shows, while a local FileServer acts
 * as the update server. Serve writes that server's Version.xml, file list, active list and one
 * file, and points zenlanix_SystemConst.xmlPath at it. Row builds file list rows whose md5 comes
 * from the content a file should have, so a served file counts as right only when its text
 * matches. Tests then check files in ResourceFolder, request counts at the server and the scene's
 * labels and panels, and several check that Engine.Exceptions stayed empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void EditorStartShowsTheLogoCopiesTheBuiltInFilesAndReadsTheVersion()
    {
        // The shared loaded Driver carries the script assemblies that later tests reach through
        // reflection.
        Driver loaded = ScriptAssemblies.Loaded;
        Assert.NotNull(loaded.Tankdll.GetType("PlayerData"));
        Assert.NotNull(loaded.AScript.GetType("UtilReflect"));
        Assert.NotNull(ScriptAssemblies.LoadedSource);

        using (TestWorld world = new TestWorld())
        {
            // Each built-in file's text is its own list row; it only needs to come back unchanged.
            string[] files = { "filelist.txt", "activelist.txt", "lua/lua.pack", "databin/bin.pack" };
            foreach (string file in files)
                Write(zenlanix_SystemConst.AppStreamPath + file, Row(file, file, 1));
            // With no FileServer, the version the launcher reads comes from Resources/Version.xml.
            Write(Application.dataPath + "/Resources/Version.xml", "<Version><id>1.2.3.4</id></Version>");
            LauncherScene scene = Launch();
            // One frame after launch, the logo has not yet reached full alpha.
            Assert.True(scene.Logo.alpha < 1);
            HashSet<string> texts = new HashSet<string>();
            bool shown = false, hidden = false;
            // Each frame records the info text and whether the logo has reached full alpha and
            // later faded back to 0, so the assertions below see the whole sequence and not just
            // the last frame.
            Assert.True(TestWorld.RunUntil(() =>
            {
                texts.Add(scene.InfoLabel.text);
                shown |= scene.Logo.alpha >= 1;
                hidden |= shown && scene.Logo.alpha <= 0;
                return TestWorld.Exists("GlobalObj");
            }));

            Assert.True(hidden);
            Assert.Contains("Starting the game", texts);
            Assert.Contains("Loading...", texts);
            foreach (string file in files)
                Assert.Equal(Row(file, file, 1), File.ReadAllText(zenlanix_SystemConst.ResourceFolder + file));
            Assert.Equal("1.0.0.1", PlayerPrefs.GetString("LastVersion", string.Empty));
            Assert.Equal("1.2.3.4", zenlanix_SystemConst.ServerVersion.VersionInfo.ToString());

            // A file changed after the first start must survive a second launch after
            // Engine.Reset, which shows that the second start does not copy the built-in file
            // back.
            Write(zenlanix_SystemConst.ResourceFolder + "lua/lua.pack", "updated");
            Engine.Reset();
            Launch();
            Assert.True(TestWorld.RunUntil(() => TestWorld.Exists("GlobalObj")));
            Assert.Equal("updated", File.ReadAllText(zenlanix_SystemConst.ResourceFolder + "lua/lua.pack"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void DeviceStartDownloadsTheChangedFilesCheckedByMd5()
    {
        using (TestWorld world = new TestWorld(RuntimePlatform.IPhonePlayer))
        using (FileServer server = Serve(world, "1.0.0.1", string.Empty))
        {
            // Local list against server list: lua.pack has the same md5 and is never fetched,
            // bin.pack differs and is fetched, and bad.txt is listed with the md5 of good but
            // served as evil. activelist.txt is empty locally, while the server's copy from Serve
            // lists ui/a.png.
            Write(zenlanix_SystemConst.AppStreamPath + "filelist.txt", Row("lua/lua.pack", "lua", 1) + Row("databin/bin.pack", "old", 1));
            Write(zenlanix_SystemConst.AppStreamPath + "activelist.txt", string.Empty);
            string filelist = Row("lua/lua.pack", "lua", 1) + Row("databin/bin.pack", "new", 6000) + Row("bad.txt", "good", 1);
            Write(server.Folder + "/filelist.txt", filelist);
            Write(server.Folder + "/databin/bin.pack", "new");
            Write(server.Folder + "/bad.txt", "evil");
            LauncherScene scene = Launch();
            string folder = zenlanix_SystemConst.ResourceFolder;
            float window = 0;
            string keptBad = null;
            Assert.True(Run(() =>
            {
                // The highest alpha seen shows whether the download window opened at any frame.
                window = Math.Max(window, scene.WinDownLoad.alpha);
                // A mismatch is not saved but fetched again, until the server's file is right.
                if (keptBad == null && server.RequestCount("bad.txt") >= 2)
                {
                    // A missing file and an empty one both count as nothing kept.
                    keptBad = File.Exists(folder + "bad.txt") ? File.ReadAllText(folder + "bad.txt") : string.Empty;
                    Write(server.Folder + "/bad.txt", "good");
                }
                return TestWorld.Exists("GlobalObj");
            }));

            Assert.Equal("new", File.ReadAllText(folder + "databin/bin.pack"));
            Assert.Equal("png", File.ReadAllText(folder + "ui/a.png"));
            // After two fetches of the wrong bad.txt, nothing was saved for it; once the server
            // serves good, the next fetch is kept.
            Assert.Equal(string.Empty, keptBad);
            Assert.Equal("good", File.ReadAllText(folder + "bad.txt"));
            Assert.Equal(0, server.RequestCount("lua/lua.pack"));
            // At the end, both lists in ResourceFolder are copies of the server's.
            Assert.Equal(filelist, File.ReadAllText(folder + "filelist.txt"));
            Assert.Equal(File.ReadAllText(server.Folder + "/activelist.txt"), File.ReadAllText(folder + "activelist.txt"));
            Assert.Equal(1, window);
            Assert.Equal("100%", scene.ProgressLabel.text);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void ServerVersionOpensTheStoreDialogOrSwitchesToTheReviewPaths()
    {
        using (TestWorld world = new TestWorld(RuntimePlatform.IPhonePlayer))
        using (FileServer server = Serve(world, "2.0.0.0", string.Empty))
        {
            LauncherScene scene = Launch();
            Assert.True(Run(() => scene.PanelOK.alpha == 1));
            Assert.Equal("Get the new app", scene.OKText.text);
            EventDelegate.Execute(scene.OKButton.onClick);
            // The OK button opens exactly one URL, built from AppId 42.
            Assert.EndsWith("viewSoftware?id=42", Assert.Single(Application.OpenedURLs));
        }
        using (TestWorld world = new TestWorld(RuntimePlatform.IPhonePlayer))
        using (FileServer server = Serve(world, "1.0.0.0", "exa/"))
        {
            LauncherScene scene = Launch();
            float window = 0;
            Assert.True(Run(() =>
            {
                window = Math.Max(window, scene.WinDownLoad.alpha);
                return TestWorld.Exists("GlobalObj");
            }));
            Assert.Equal(0, window);
            Assert.True(zenlanix_SystemConst.isUseExamine);
            Assert.Equal(1, server.RequestCount("exa/ui/a.png"));
            Assert.Equal(0, server.RequestCount("filelist.txt"));
        }
    }

    [Fact]
    public void UnreachableServerShowsTheMessageAndRetryChecksAgain()
    {
        using (TestWorld world = new TestWorld(RuntimePlatform.IPhonePlayer))
        {
            // Serve writes Version.xml and sets xmlPath, and Stop then leaves nothing answering on
            // that port.
            FileServer down = Serve(world, "1.0.0.1", string.Empty);
            down.Stop();
            LauncherScene scene = Launch();
            Assert.True(Run(() => scene.RetryButton.gameObject.activeSelf));
            Assert.Equal(Driver.Instance.GetLangF(4), scene.InfoLabel.text);
            // A new server on the same folder and port plays the server coming back. Its single
            // Version.xml request shows that the retry checked the version again.
            using (FileServer server = new FileServer(down.Folder, down.Port))
            {
                server.Start();
                EventDelegate.Execute(scene.RetryButton.onClick);
                Assert.True(Run(() => TestWorld.Exists("GlobalObj")));
                Assert.Equal(1, server.RequestCount("Version.xml"));
            }
        }
    }

    [Fact]
    public void LowStorageEndsTheUpdateAndRetryChecksAgain()
    {
        using (TestWorld world = new TestWorld(RuntimePlatform.IPhonePlayer))
        using (FileServer server = Serve(world, "1.0.0.1", string.Empty))
        {
            LauncherScene scene = Launch();
            // AvailableSize is set after one frame, so the launcher's storage check sees 0.
            zenlanix_SystemConst.AvailableSize = 0;
            Assert.True(Run(() => scene.PanelOK.alpha == 1));
            Assert.Equal(Driver.Instance.GetLangF(9), scene.OKText.text);
            EventDelegate.Execute(scene.OKButton.onClick);
            Assert.True(Run(() => scene.RetryButton.gameObject.activeSelf));
            // Two more frames pass, and then no coroutine may still be running UpdateSource, which
            // shows the failed update ended instead of waiting.
            TestWorld.RunFrames(2);
            Assert.Equal(0, Running("UpdateSource"));
            EventDelegate.Execute(scene.RetryButton.onClick);
            Assert.True(Run(() => TestWorld.Exists("GlobalObj")));
            Assert.Equal(1, server.RequestCount("ui/a.png"));
        }
    }

    // The coroutines of the engine stand-in still running the given method.
    static int Running(string method)
    {
        IList live = (IList)typeof(Engine).GetField("coroutines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        FieldInfo routine = typeof(Coroutine).GetField("routine", BindingFlags.NonPublic | BindingFlags.Instance);
        // An iterator's generated type name contains the name of the method that returned it, so
        // matching by name counts the coroutines started from that method.
        return live.Cast<object>().Count(co => routine.GetValue(co).GetType().Name.Contains(method));
    }

    [Fact]
    public void RepairDownloadsAgainTheFilesWhoseMd5DiffersFromTheServerList()
    {
        using (TestWorld world = new TestWorld())
        using (FileServer server = Serve(world, "1.0.0.1", string.Empty))
        {
            // A full launch runs first so the resource folder and Driver.Instance exist; the
            // server's list is then replaced for the repair.
            Launch();
            Assert.True(Run(() => TestWorld.Exists("GlobalObj")));
            zenlanix_SystemConst.ServerVersion = new VersionManagerInfo(File.ReadAllText(server.Folder + "/Version.xml"), true);
            // a is stale locally and must be fetched, b matches and must never be requested, and c
            // is listed as fresh but served as evil until the loop corrects it.
            Write(server.Folder + "/filelist.txt", Row("a.txt", "fresh", 1) + Row("b.txt", "same", 1) + Row("c.txt", "fresh", 1));
            Write(server.Folder + "/a.txt", "fresh");
            Write(server.Folder + "/c.txt", "evil");
            string folder = zenlanix_SystemConst.ResourceFolder;
            Write(folder + "a.txt", "stale");
            Write(folder + "b.txt", "same");
            Write(folder + "c.txt", "stale");
            bool done = false;
            string keptC = null;
            // yieldFixSource runs as a coroutine and calls its callback when it is done, which
            // ends the loop below.
            Driver.Instance.StartCoroutine(Driver.Instance.yieldFixSource(() => done = true));
            Assert.True(Run(() =>
            {
                if (keptC == null && server.RequestCount("c.txt") >= 2)
                {
                    keptC = File.ReadAllText(folder + "c.txt");
                    Write(server.Folder + "/c.txt", "fresh");
                }
                return done;
            }));

            Assert.Equal("fresh", File.ReadAllText(folder + "a.txt"));
            Assert.Equal(0, server.RequestCount("b.txt"));
            // Two wrong downloads of c left the stale local copy in place.
            Assert.Equal("stale", keptC);
            Assert.Equal("fresh", File.ReadAllText(folder + "c.txt"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void ScriptHelpersReachTheLoadedAssemblies()
    {
        Driver driver = ScriptAssemblies.Loaded;
        using (new TestWorld())
        {
            // UtilReflect in the loaded script assembly records each call as text in its static
            // Calls list, so the last entry shows what setUtilReflect sent.
            IList calls = (IList)driver.AScript.GetType("UtilReflect").GetField("Calls").GetValue(null);
            driver.setUtilReflect("ShareByLua", new object[] { 1, "a", "b", "c" });
            Assert.Equal("ShareByLua(1,a,b,c)", calls[calls.Count - 1]);
            // getUtilReflect hands back the called method's result.
            Assert.Equal("GetVipPackItem(3)", driver.getUtilReflect("GetVipPackItem", new object[] { 3 }));
            object item = Activator.CreateInstance(driver.Tankdll.GetType("Tank_ItemData"));
            item.GetType().GetField("ID").SetValue(item, 7);
            // getItemReflect calls getID on an item whose ID field was set to 7 and returns that
            // value.
            Assert.Equal(7, driver.getItemReflect("getID", item));
            GameObject go = new GameObject("Item");
            // AddUIComponet adds the component named by its type name, and GetScriptsType finds
            // the same type.
            driver.AddUIComponet(go, "Item_Item");
            Assert.NotNull(go.GetComponent(driver.GetScriptsType("Item_Item")));
        }
    }

    [Fact]
    public void WindowsRunTheirCallbacks()
    {
        using (new TestWorld())
        {
            LauncherScene scene = Launch();
            int runs = 0;
            // ShowBT with true shows the retry button with the given label and callback.
            scene.WinBG.GetComponent<zenlanix_FBG>().ShowBT(true, "Go", () => runs++);
            Assert.Equal("Go", scene.RetryLabel.text);
            EventDelegate.Execute(scene.RetryButton.onClick);
            Assert.Equal(1, runs);
            // One click runs the callback once and hides the button.
            Assert.False(scene.RetryButton.gameObject.activeSelf);

            zenlanix_DownLoad download = scene.WinDownLoad.GetComponent<zenlanix_DownLoad>();
            // SetValue takes a fraction: 0 shows 0% and 1 shows 100%.
            download.SetValue(0);
            Assert.Equal("0%", scene.ProgressLabel.text);
            download.SetValue(1);
            Assert.Equal("100%", scene.ProgressLabel.text);

            zenlanix_FWinOK ok = scene.PanelOK.GetComponent<zenlanix_FWinOK>();
            Assert.Equal(Driver.Instance.GetLangF(5), scene.OKButtonLabel.text);
            string ran = null;
            // With an OK callback, pressing OK runs it and hides the panel by setting its alpha to
            // 0.
            ok.CheckUI("Sure?", () => ran = "ok", () => ran = "close");
            Assert.Equal("Sure?", scene.OKText.text);
            EventDelegate.Execute(scene.OKButton.onClick);
            Assert.Equal("ok", ran);
            Assert.Equal(0, scene.PanelOK.alpha);
            // With no OK callback, closing runs the close callback and does not quit; with neither
            // callback, closing requests quit.
            ok.CheckUI("Sure?", null, () => ran = "close");
            EventDelegate.Execute(scene.CloseClick);
            Assert.Equal("close", ran);
            Assert.False(Application.QuitRequested);
            ok.CheckUI("Sure?", null, null);
            EventDelegate.Execute(scene.CloseClick);
            Assert.True(Application.QuitRequested);
        }
    }

    [Fact]
    public void StoreMovieAndLogFollowThePlatform()
    {
        using (new TestWorld(RuntimePlatform.Android))
        {
            // The scene is built and a Driver is added without running any frames, so only the
            // calls below act.
            LauncherScene.Build();
            Driver driver = new GameObject("Driver").AddComponent<Driver>();
            zenlanix_SystemConst.ServerVersion = new VersionManagerInfo("<Version><AppId>42</AppId></Version>", true);
            // Five URLs open in order: JumpDownApp's for the sdkType in effect before it is set
            // here, then for GOOGLE, the log file on Android, the page for AppId 42 on iPhone, and
            // the log folder on iPhone.
            driver.JumpDownApp();
            zenlanix_SystemConst.sdkType = SType.GOOGLE;
            driver.JumpDownApp();
            driver.OpenLog();
            driver.OpenMovie("a");
            // With EnableSave on, DebugEnterTime writes its EnterGame line to ulog.txt.
            Debugs.EnableSave = true;
            driver.DebugEnterTime();
            Application.platform = RuntimePlatform.IPhonePlayer;
            driver.JumpDownApp();
            driver.OpenLog();
            Application.platform = RuntimePlatform.WindowsPlayer;
            // On Windows, OpenMovie plays nothing, so only Movie/a is recorded.
            driver.OpenMovie("b");

            string[] urls = Application.OpenedURLs.ToArray();
            Assert.Contains("onesto.re", urls[0]);
            Assert.Contains("play.google.com", urls[1]);
            Assert.Equal(Application.persistentDataPath + "/ulog.txt", urls[2]);
            Assert.Contains("itunes.apple.com", urls[3]);
            Assert.EndsWith("id=42", urls[3]);
            Assert.Equal(Application.persistentDataPath, urls[4]);
            Assert.Equal(new[] { "Movie/a" }, Handheld.PlayedMovies);
            Assert.Contains("EnterGame: ", File.ReadAllText(Application.persistentDataPath + "/ulog.txt"));
        }
    }

    static LauncherScene Launch()
    {
        LauncherScene scene = LauncherScene.Build();
        new GameObject("Driver").AddComponent<Driver>();
        TestWorld.RunFrames(1);
        return scene;
    }

    // Paced frames: the launcher times its downloads out after 30 s of frame time.
    static bool Run(Func<bool> until)
    {
        return TestWorld.RunUntil(() =>
        {
            Thread.Sleep(10);
            return until();
        });
    }

    static FileServer Serve(TestWorld world, string version, string exa)
    {
        FileServer server = new FileServer(Path.Combine(world.Folder, "server"));
        server.Start();
        // Now paths point at the server's root and Exa paths at the root plus exa. With exa set to
        // exa/, the Exa file list is exa/filelist.txt, and no file list is written at the root.
        StringBuilder xml = new StringBuilder("<Version><id>" + version + "</id>");
        foreach (string at in new[] { "Now", "Exa" })
        {
            string url = server.BaseUrl + (at == "Exa" ? exa : string.Empty);
            xml.AppendFormat("<{0}_HotPath>{1}</{0}_HotPath><{0}_luapath>{1}</{0}_luapath>", at, url);
            xml.AppendFormat("<{0}_filelistPath>{1}filelist.txt</{0}_filelistPath>", at, url);
            xml.AppendFormat("<{0}_activelistPath>{1}activelist.txt</{0}_activelistPath>", at, url);
        }
        xml.Append("<AppId>42</AppId><JumpInfo>Get the new app</JumpInfo></Version>");
        Write(server.Folder + "/Version.xml", xml.ToString());
        // The lists and ui/a.png go under the exa folder, or under the root when exa is empty.
        Write(server.Folder + "/" + exa + "filelist.txt", Row("lua/lua.pack", "lua", 1));
        Write(server.Folder + "/" + exa + "activelist.txt", Row("ui/a.png", "png", 1));
        Write(server.Folder + "/" + exa + "ui/a.png", "png");
        // Pointing xmlPath here makes the launcher read this server's Version.xml.
        zenlanix_SystemConst.xmlPath = server.BaseUrl + "Version.xml";
        return server;
    }

    static string Row(string path, string content, int sizeKB)
    {
        // A row is path, md5 of content, sizeKB, 1. For example, Row("a.txt", "fresh", 1) lists
        // a.txt with the md5 of fresh, then 1 and 1, so only a file whose text is fresh matches
        // it.
        return path + "," + ITools.Ins.GetMD5FromBytes(Encoding.UTF8.GetBytes(content)) + "," + sizeKB + ",1\n";
    }

    static void Write(string path, string text)
    {
        // Parent folders are created first, since paths such as lua/lua.pack under a new folder do
        // not exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }
}
