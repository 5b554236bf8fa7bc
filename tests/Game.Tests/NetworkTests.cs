/*
 * Exercises two pack downloaders, a raw TCP client and an HTTP helper against servers on the
 * loopback address. Pack tests start a FileServer in the TestWorld folder, point the hot-update
 * path of ServerVersion at it, build a pack with Packer and run frames until the done or fail
 * callback fires; per-path request counts show one HEAD plus ranged GETs, and the PlayerPrefs key
 * LastDownloadPosition shows where a stopped download resumes. Socket callbacks arrive on other
 * threads, so events pass through a BlockingCollection read by Next with a five-second limit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Matches both managers' DownPack methods, so Resumes and the failure test run the same steps
    /// on PackManager and zenlanix_PackManager.
    /// </summary>
    delegate void DownPack(string path, Action<int> progress, Action complete, Action fail);

    const int Chunk = 1024 * 1024;

    // Serves world/www and points the hot-update path at it.
    static FileServer Serve(TestWorld world)
    {
        FileServer server = new FileServer(Directory.CreateDirectory(Path.Combine(world.Folder, "www")).FullName);
        server.Start();
        // The version XML carries only Now_HotPath, set to the server's base URL, so paths given
        // to DownPack are fetched from the www folder.
        zenlanix_SystemConst.ServerVersion = new VersionManagerInfo("<Version><Now_HotPath>" + server.BaseUrl + "</Now_HotPath></Version>", true);
        return server;
    }

    // A pack of about 3.2 MiB (entries ui/big.bytes and lua/a.txt) served under the given path.
    static byte[] MakePack(TestWorld world, string served)
    {
        string src = Path.Combine(world.Folder, "src", "AssetsResources");
        Directory.CreateDirectory(Path.Combine(src, "ui"));
        Directory.CreateDirectory(Path.Combine(src, "lua"));
        // Three full chunks plus 200000 bytes make the download take several ranged requests, the
        // last one partial; seed 7 gives the same bytes on every run.
        byte[] big = new byte[3 * Chunk + 200000];
        new System.Random(7).NextBytes(big);
        File.WriteAllBytes(Path.Combine(src, "ui", "big.bytes"), big);
        File.WriteAllText(Path.Combine(src, "lua", "a.txt"), "print(1)");
        string pack = Path.Combine(world.Folder, "www", served);
        Directory.CreateDirectory(Path.GetDirectoryName(pack));
        // The two files go in with their paths under AssetsResources, which UnPack restores under
        // ResourceFolder as ui/big.bytes and lua/a.txt.
        Packer.Pack(pack, Path.Combine(src, "ui", "big.bytes"), Path.Combine(src, "lua", "a.txt"));
        return File.ReadAllBytes(pack);
    }

    // The HEAD and the ranged GETs (each of 1 MiB + 1 bytes, both ends inclusive) that fetch from a position to the end.
    static int Requests(int length, int from)
    {
        // Adding Chunk before dividing by Chunk + 1 rounds the GET count up: for 3,345,728
        // remaining bytes, (3,345,728 + 1,048,576) / 1,048,577 = 4 GETs, plus the HEAD gives 5.
        return 1 + (length - from + Chunk) / (Chunk + 1);
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free port; the listener stops at once, so nothing accepts
        // on the returned port and a connect to it is expected to be refused.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void PackManagerDownloadsThePackInChunksAndUnpacksIt()
    {
        using (TestWorld world = new TestWorld())
        using (FileServer server = Serve(world))
        {
            byte[] pack = MakePack(world, "pack/pack.pack");
            Directory.CreateDirectory(zenlanix_SystemConst.ResourceFolder + "pack");
            // A stale file at the destination shows that the download replaces it: the result must
            // equal the served pack byte for byte.
            File.WriteAllText(zenlanix_SystemConst.ResourceFolder + "pack/pack.pack", "an older pack");
            List<int> progress = new List<int>();
            int done = 0;
            bool failed = false;
            PackManager.Instance.DownPack("pack/pack.pack", progress.Add, () => done++, () => failed = true);
            Assert.True(TestWorld.RunUntil(() => done > 0));
            // A few extra frames would reveal a second completion or late progress after done was
            // first seen.
            TestWorld.RunFrames(5);

            Assert.Equal(1, done);
            Assert.False(failed);
            Assert.Equal(pack, File.ReadAllBytes(zenlanix_SystemConst.ResourceFolder + "pack/pack.pack"));
            // The count proves the whole pack was fetched from position 0 even though a file
            // already existed.
            Assert.Equal(Requests(pack.Length, 0), server.RequestCount("pack/pack.pack"));
            // Progress never goes down, ends at 100, and the saved position is back at 0 once the
            // download completes.
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal(100, progress.Last());
            Assert.Equal(0, PlayerPrefs.GetInt("LastDownloadPosition", -1));

            bool over = false;
            PackManager.Instance.UnPack("pack/pack.pack", () => over = true);
            // UnPack calls its callback before returning, so over is already true here.
            Assert.True(over);
            Assert.Equal(File.ReadAllBytes(Path.Combine(world.Folder, "src", "AssetsResources", "ui", "big.bytes")),
                File.ReadAllBytes(zenlanix_SystemConst.ResourceFolder + "ui/big.bytes"));
            Assert.Equal("print(1)", File.ReadAllText(zenlanix_SystemConst.ResourceFolder + "lua/a.txt"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void ZenlanixPackManagerDownloadsPack1AndPack2()
    {
        using (TestWorld world = new TestWorld())
        using (FileServer server = Serve(world))
        {
            byte[] pack = MakePack(world, "Pack/Pack1.pack");
            // Pack2 is a copy of Pack1, so each download in the loop is compared with the same
            // bytes; the fail callback is null as nothing should fail.
            File.Copy(Path.Combine(world.Folder, "www", "Pack", "Pack1.pack"), Path.Combine(world.Folder, "www", "Pack", "Pack2.pack"));
            Directory.CreateDirectory(zenlanix_SystemConst.ResourceFolder + "Pack");
            foreach (string name in new[] { "Pack/Pack1.pack", "Pack/Pack2.pack" })
            {
                File.WriteAllText(zenlanix_SystemConst.ResourceFolder + name, "an older pack");
                int done = 0;
                int last = 0;
                zenlanix_PackManager.Instance.DownPack(name, p => last = p, () => done++, null);
                Assert.True(TestWorld.RunUntil(() => done > 0));
                Assert.Equal(100, last);
                Assert.Equal(pack, File.ReadAllBytes(zenlanix_SystemConst.ResourceFolder + name));
            }
            bool over = false;
            zenlanix_PackManager.Instance.UnPack("Pack/Pack2.pack", () => over = true);
            Assert.True(over);
            Assert.Equal("print(1)", File.ReadAllText(zenlanix_SystemConst.ResourceFolder + "lua/a.txt"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void StoppedDownloadsResumeFromTheLastPosition()
    {
        Resumes(PackManager.Instance.DownPack, PackManager.Instance.StopHttp, "pack/pack.pack");
        Resumes(zenlanix_PackManager.Instance.DownPack, zenlanix_PackManager.Instance.StopHttp, "Pack/Pack1.pack");
    }

    /// <summary>
    /// Starts a download, waits until a position is saved, stops it, then downloads again to check
    /// that only the rest is fetched.
    /// </summary>
    static void Resumes(DownPack downPack, Action stop, string name)
    {
        using (TestWorld world = new TestWorld())
        using (FileServer server = Serve(world))
        {
            byte[] pack = MakePack(world, name);
            int done = 0;
            bool failed = false;
            downPack(name, null, () => done++, () => failed = true);
            Assert.True(TestWorld.RunUntil(() => PlayerPrefs.GetInt("LastDownloadPosition", 0) > 0));
            stop();
            // Stopping the transfer is reported through the fail callback, not the done one.
            Assert.True(TestWorld.RunUntil(() => failed));
            int last = PlayerPrefs.GetInt("LastDownloadPosition", 0);
            // The partial file is one byte longer than the saved position, so the position is the
            // index of the last byte written and the restart begins at last + 1.
            Assert.Equal(last + 1, new FileInfo(zenlanix_SystemConst.ResourceFolder + name).Length);
            Thread.Sleep(200); // the aborted GET may still reach the server
            server.ClearCounts();

            downPack(name, null, () => done++, null);
            Assert.True(TestWorld.RunUntil(() => done > 0));
            Assert.Equal(pack, File.ReadAllBytes(zenlanix_SystemConst.ResourceFolder + name));
            // Only the HEAD and the GETs for bytes from last + 1 are made, and the joined file
            // equals the full pack.
            Assert.Equal(Requests(pack.Length, last + 1), server.RequestCount(name));
        }
    }

    [Fact]
    public void UnreachableServerMissingPackOrStalePositionCallsTheFailCallback()
    {
        foreach (DownPack downPack in new DownPack[] { PackManager.Instance.DownPack, zenlanix_PackManager.Instance.DownPack })
        {
            using (TestWorld world = new TestWorld())
            {
                // The hot path points at a free port with no listener, so the request cannot
                // connect.
                zenlanix_SystemConst.ServerVersion = new VersionManagerInfo("<Version><Now_HotPath>http://127.0.0.1:" + FreePort() + "/</Now_HotPath></Version>", true);
                bool failed = false;
                bool done = false;
                downPack("Pack/Pack1.pack", null, () => done = true, () => failed = true);
                Assert.True(TestWorld.RunUntil(() => failed));
                Assert.False(done);
            }
            using (TestWorld world = new TestWorld())
            using (FileServer server = Serve(world))
            {
                Directory.CreateDirectory(Path.Combine(server.Folder, "Pack"));
                File.WriteAllText(Path.Combine(server.Folder, "Pack", "Pack1.pack"), "a changed, smaller pack");
                bool failed = false;
                // Pack2 does not exist on the server, so the download fails; no done callback is
                // given.
                downPack("Pack/Pack2.pack", null, null, () => failed = true);
                Assert.True(TestWorld.RunUntil(() => failed));

                // The pack shrank below the saved position: the position starts again from 0.
                failed = false;
                PlayerPrefs.SetInt("LastDownloadPosition", 100);
                downPack("Pack/Pack1.pack", null, null, () => failed = true);
                Assert.True(TestWorld.RunUntil(() => failed));
                Assert.Equal(0, PlayerPrefs.GetInt("LastDownloadPosition", -1));
            }
        }
    }

    static object Next(BlockingCollection<object> events)
    {
        object e;
        // TryTake waits at most 5000 ms, and the assertion fails the test if no event came in that
        // time.
        Assert.True(events.TryTake(out e, 5000));
        return e;
    }

    [Fact]
    public void SocketClientTalksToAListenerByAddressAndHostName()
    {
        // Both a literal address and a name that must be resolved are tried.
        foreach (string host in new[] { "127.0.0.1", "localhost" })
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                SocketClient client = new SocketClient();
                BlockingCollection<object> events = new BlockingCollection<object>();
                // Only the first length bytes of the buffer belong to the message, so just those
                // are decoded.
                client.setRecvListener((bytes, length) => events.Add(Encoding.ASCII.GetString(bytes, 0, length)));
                client.setDisconnectListener(() => events.Add("closed"));
                client.Connect(host, ((IPEndPoint)listener.LocalEndpoint).Port, ok => events.Add(ok));
                // AcceptTcpClient blocks until the client's connect arrives; the connect result is
                // read from the queue only after that.
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    Assert.Equal(true, Next(events));
                    NetworkStream stream = peer.GetStream();
                    stream.Write(Encoding.ASCII.GetBytes("hello"));
                    Assert.Equal("hello", Next(events));

                    // SendBuff sends only the first 4 of the 5 bytes given, so the peer reads ping
                    // without the exclamation mark.
                    client.SendBuff(Encoding.ASCII.GetBytes("ping!"), 4);
                    byte[] got = new byte[4];
                    stream.ReadTimeout = 5000;
                    stream.ReadExactly(got);
                    Assert.Equal("ping", Encoding.ASCII.GetString(got));
                }
                // Disposing the peer at the end of the using block ends the connection, which the
                // client reports through its disconnect listener.
                Assert.Equal("closed", Next(events));
            }
            finally
            {
                listener.Stop();
            }
        }
    }

    [Fact]
    public void SocketClientReportsFailedConnectsResetsAndReplacesItsSocket()
    {
        SocketClient client = new SocketClient();
        BlockingCollection<object> events = new BlockingCollection<object>();
        // No receive or disconnect listener is set yet; the refused connect is still reported as
        // false.
        client.Connect("127.0.0.1", FreePort(), ok => events.Add(ok));
        Assert.Equal(false, Next(events));
        // An exception thrown on the callback thread after the listener would end the test process.
        Thread.Sleep(100);
        client.Close();
        // An address with an octet over 255 is reported through the callback as false rather than
        // thrown from Connect.
        client.Connect("999.1.1.1", FreePort(), ok => events.Add(ok));
        Assert.Equal(false, Next(events));

        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        try
        {
            client.setRecvListener((bytes, length) => events.Add(Encoding.ASCII.GetString(bytes, 0, length)));
            client.setDisconnectListener(() => events.Add("closed"));
            client.Connect("127.0.0.1", port, ok => events.Add(ok));
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                Assert.Equal(true, Next(events));
                peer.Client.Close(0); // a reset, not an orderly end
                Assert.Equal("closed", Next(events));
                // Close goes on after its listener, on the receive thread; let it end before connecting again.
                Thread.Sleep(100);
            }

            // Connecting again closes the socket it had, and only the new one counts.
            client.Connect("127.0.0.1", port, ok => events.Add(ok));
            using (TcpClient first = listener.AcceptTcpClient())
            {
                Assert.Equal(true, Next(events));
                client.Connect("127.0.0.1", port, ok => events.Add(ok));
                using (TcpClient second = listener.AcceptTcpClient())
                {
                    Assert.Equal(true, Next(events));
                    // The old peer sees its connection end (the client sends nothing it could read instead).
                    Assert.True(first.Client.Poll(5000000, SelectMode.SelectRead));
                    second.GetStream().Write(Encoding.ASCII.GetBytes("hi"));
                    Assert.Equal("hi", Next(events));
                }
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void HttpSocketDownloadsStringsAndFiles()
    {
        using (TestWorld world = new TestWorld())
        using (FileServer server = Serve(world))
        {
            File.WriteAllText(Path.Combine(server.Folder, "notice.txt"), "Hello, tanks");
            // DownloadString returns the body as text once the request has finished.
            Assert.Equal("Hello, tanks", HttpSocket.Instance.DownloadString(server.BaseUrl + "notice.txt"));

            string local = world.Folder + "/down/sub/notice.txt";
            ManualResetEventSlim over = new ManualResetEventSlim();
            // The down/sub folders do not exist yet; the completion callback runs on another
            // thread, so an event is waited on.
            HttpSocket.Instance.DownLoadFile(server.BaseUrl + "notice.txt", local, over.Set);
            Assert.True(over.Wait(5000));
            Assert.Equal("Hello, tanks", File.ReadAllText(local));

            // Failures are not reported as a result or a finished download.
            Assert.Null(HttpSocket.Instance.DownloadString(server.BaseUrl + "none.txt"));
            over.Reset();
            HttpSocket.Instance.DownLoadFile(server.BaseUrl + "none.txt", world.Folder + "/down/none.txt", over.Set);
            // A missing file never signals completion; a second is waited to see that over stays
            // unset.
            Assert.False(over.Wait(1000));
            // An address that is not a URI fails at once with UriFormatException thrown by the
            // call itself.
            Assert.Throws<UriFormatException>(() => HttpSocket.Instance.DownLoadFile("no address", local, over.Set));

            // A text download does not stop a file download under way.
            TcpListener slow = new TcpListener(IPAddress.Loopback, 0);
            slow.Start();
            try
            {
                over.Reset();
                HttpSocket.Instance.DownLoadFile("http://127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port + "/slow.txt", local, over.Set);
                using (TcpClient peer = slow.AcceptTcpClient())
                {
                    NetworkStream stream = peer.GetStream();
                    // The response promises 4 bytes but sends 2, so the file download stays open
                    // while a text download runs in between; the remaining cd then ends it.
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\nab"));
                    Assert.Equal("Hello, tanks", HttpSocket.Instance.DownloadString(server.BaseUrl + "notice.txt"));
                    stream.Write(Encoding.ASCII.GetBytes("cd"));
                    Assert.True(over.Wait(5000));
                }
                // The file holds only the slow response, replacing the earlier notice text at the
                // same path.
                Assert.Equal("abcd", File.ReadAllText(local));
            }
            finally
            {
                slow.Stop();
            }
        }
    }
}
