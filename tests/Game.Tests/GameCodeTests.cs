/*
 * Unit tests for game code that runs without a launcher scene: the version XML and version codes,
 * the file list format, the boxing packer, the reflection cache, token timers, the packaged script
 * assembly and the SDK and IAP singletons. Each test builds its input inline and asserts on the
 * result, and the few that need files or engine state run inside a TestWorld. Several read or
 * write statics that outlive a test, such as zenlanix_SystemConst fields, TokenSystem's tokens and
 * the singleton instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using MsgPack;
using SevenZip;
using UnityEngine;
using Xunit;

public class GameCodeTests
{
    [Fact]
    public void VersionXmlReadsEveryTagAndThisChannelsEntry()
    {
        // Every tag's text is its own name, so the reflection loop below can check that each one
        // landed in the property that corresponds to it.
        string[] tags = { "date", "Now_HotPath", "Now_luapath", "Now_ServerPath", "Now_NoticePath", "Now_filelistPath",
            "Now_activelistPath", "Exa_HotPath", "Exa_luapath", "Exa_ServerPath", "Exa_NoticePath", "Exa_filelistPath",
            "Exa_activelistPath", "AppId", "JumpInfo", "TokenPath", "IOSPayPath" };
        string xml = "<Version><id>30000,2.0.0.0;40000,3.0.0.0</id><td>40000,b;30000,a</td>"
            + "<JumpStep1>1</JumpStep1><JumpStep2>2</JumpStep2><JumpStep3>3</JumpStep3>";
        foreach (string tag in tags)
            xml += "<" + tag + ">" + tag + "</" + tag + ">";
        VersionManagerInfo info = new VersionManagerInfo(xml + "</Version>", true);
        foreach (string tag in tags)
        {
            // Maps a tag to its property: date becomes Date, Now_luapath becomes Now_AHotPath and
            // Exa_filelistPath becomes Exa_FilelistPath, while the other tags keep their names.
            string name = tag.Replace("date", "Date").Replace("luapath", "AHotPath").Replace("filelist", "Filelist");
            Assert.Equal(tag, typeof(VersionManagerInfo).GetProperty(name).GetValue(info));
        }
        Assert.Equal("2.0.0.0", info.ToString());
        Assert.Equal("a", info.TDID);
        // The JumpStep tags are not kept on the info object; parsing writes them into static
        // fields of zenlanix_SystemConst.
        Assert.Equal(new[] { 1, 2, 3 },
            new[] { zenlanix_SystemConst.JumpStep1, zenlanix_SystemConst.JumpStep2, zenlanix_SystemConst.JumpStep3 });
        Assert.False(info.IsDefault());
        // When id has no pair for this build's channel, the info counts as default.
        Assert.True(new VersionManagerInfo("<Version><id>1,2.0.0.0;2,3.0.0.0</id></Version>", true).IsDefault());
    }

    [Fact]
    public void VersionCodesFollowDriversRules()
    {
        VersionCodeInfo app = new VersionCodeInfo("2.3.4.5");
        string[] nets = { "2.3.4.4", "3.0.0.0", "2.4.0.0", "2.3.5.0", "2.3.4.9", "2.3.4.5" };
        Assert.Equal(new[] { -1, 1, 0, -2, 3, 3 }, nets.Select(n => app.isNeedDownApp(new VersionCodeInfo(n))));
        // Parts compare as numbers, so 9 is below 10. A missing part counts as 0, and the first
        // part that differs decides, so 1.3 beats 1.2.9.9.
        Assert.Equal(-1, new VersionCodeInfo("1.2.3.9").Compare(new VersionCodeInfo("1.2.3.10")));
        Assert.Equal(1, new VersionCodeInfo("1.3").Compare(new VersionCodeInfo("1.2.9.9")));
        Assert.Equal(0, new VersionCodeInfo("1.2").Compare(new VersionCodeInfo("1.2.0.0")));
    }

    [Fact]
    public void LangFComesFromTheShippedResource()
    {
        // ReadLangF is called twice to show that a second read still leaves entry 6 as the
        // resource has it; the TestWorld supplies that resource.
        using (new TestWorld())
        {
            zenlanix_VersionManager.Instance.ReadLangF();
            zenlanix_VersionManager.Instance.ReadLangF();
            Assert.Contains("lens", (string)zenlanix_VersionManager.Instance.LangFirst[6]);
        }
    }

    [Fact]
    public void SourcesInfoKeysFilesWithoutTheirCode()
    {
        string md5 = new string('a', 32);
        // Rows are path,md5,scale,code and may end in either \r\n or \n. The key drops the __c7
        // part of lua/main__c7.lua while downPath keeps it, and the 33-character md5 field is cut
        // to its first 32 characters.
        SourcesInfo list = new SourcesInfo("lua/main__c7.lua," + md5 + "x,1.5,7\r\nui.bin," + md5 + ",2,0\n", true);
        VersionInfo main = list.VerDic["lua/main.lua"];
        Assert.Equal(new object[] { "lua/main__c7.lua", md5, 1.5f, 7 }, new object[] { main.downPath, main.md5, main.scale, main.Code });
        Assert.Equal("ui.bin", list.VerDic["ui.bin"].downPath);
        // A path to a file that does not exist gives an empty list instead of an exception.
        Assert.Empty(new SourcesInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).VerDic);
        zenlanix_VersionManager versions = zenlanix_VersionManager.Instance;
        // getChangeName swaps the name of the last path segment for the new one and keeps the
        // extension when there is one.
        Assert.Equal("a/b/x.txt", versions.getChangeName("a/b/c.txt", "x"));
        Assert.Equal("a/b/x", versions.getChangeName("a/b/c", "x"));
    }

    [Fact]
    public void BoxingPackerRoundTripsValuesArraysAndMaps()
    {
        BoxingPacker packer = new BoxingPacker();
        // values and read line up by index. What comes back follows the encoding and not the
        // packed type: 7L reads as int 7, byte 200 and ushort 60000 read as uint, and sbyte and
        // short read as int.
        object[] values = { 5, -5, -100, -30000, int.MinValue, 200u, 60000u, uint.MaxValue, 7L, long.MinValue,
            ulong.MaxValue, 1.5f, 2.25, true, false, (byte)200, (sbyte)-100, (short)-300, (ushort)60000, null };
        object[] read = { 5, -5, -100, -30000, int.MinValue, 200u, 60000u, uint.MaxValue, 7, long.MinValue,
            ulong.MaxValue, 1.5f, 2.25, true, false, 200u, -100, -300, 60000u, null };
        for (int i = 0; i < values.Length; i++)
            Assert.Equal(read[i], packer.Unpack(packer.Pack(values[i])));
        Assert.Equal(read, (object[])packer.Unpack(packer.Pack(values)));
        // Strings come back as their UTF-8 bytes, not as strings.
        Assert.Equal(new object[] { System.Text.Encoding.UTF8.GetBytes("tank é"), 1 },
            (object[])packer.Unpack(packer.Pack(new object[] { "tank é", 1 })));

        // The 40-byte array, with a nonzero last byte, checks that a longer byte array keeps every
        // byte; the one-byte array sits beside it in the same map.
        byte[] raw = new byte[40];
        raw[39] = 9;
        // Keys and values come back boxed in a Dictionary<object, object>, and the int[] value
        // comes back as object[].
        var map = (Dictionary<object, object>)packer.Unpack(packer.Pack(
            new Dictionary<int, object> { { 1, raw }, { -2, new[] { 3, 4 } }, { 3, new byte[] { 1 } } }));
        Assert.Equal(raw, map[1]);
        Assert.Equal(new object[] { 3, 4 }, map[-2]);
        Assert.Equal(new byte[] { 1 }, map[3]);
        // An array of key-value pairs packs as a map too. Its key 1u comes back as int 1, like 5
        // above, while 200u stayed uint, and its null value survives the round trip.
        var pairs = (Dictionary<object, object>)packer.Unpack(packer.Pack(new[] { new KeyValuePair<object, object>(1u, null) }));
        Assert.Null(Assert.Single(pairs, p => p.Key.Equals(1)).Value);
    }

    [Fact]
    public void BoxingPackerRejectsTruncatedOrUnknownInput()
    {
        BoxingPacker packer = new BoxingPacker();
        // Each input loses its last byte before unpacking, and each must be rejected with
        // FormatException rather than read past its end; the last input is a byte the packer does
        // not know, followed by one byte.
        byte[][] whole = { packer.Pack(int.MinValue), packer.Pack(new byte[40]), packer.Pack(new[] { 1, 2 }),
            packer.Pack(new Dictionary<int, int> { { 1, 2 } }), new byte[] { 0xc1, 0 } };
        foreach (byte[] data in whole)
            Assert.Throws<FormatException>(() => packer.Unpack(data, 0, data.Length - 1));
        // A type the packer has no encoding for throws NotSupportedException even when it is
        // nested in an array.
        Assert.Throws<NotSupportedException>(() => packer.Pack(new object[] { 1, DateTime.Now }));
    }

    /// <summary>
    /// Id is an auto-property with a hidden backing field and name is a protected field, so the map
    /// has to include non-public fields.
    /// </summary>
    class Record
    {
        public int Id { get; set; }
        protected string name = "";
    }

    [Fact]
    public void ReflectionCacheEntryNamesBackingFieldsAfterTheirProperty()
    {
        IDictionary<string, FieldInfo> map = new ReflectionCacheEntry(typeof(Record)).FieldMap;
        Assert.Equal(new[] { "Id", "name" }, map.Keys.OrderBy(k => k));
        // The entry for Id is the backing field itself, keyed by the property's name rather than
        // by the field's own name.
        Assert.Equal("<Id>k__BackingField", map["Id"].Name);
    }

    [Fact]
    public void TokenSystemSyncsCopiesAndChecksActions()
    {
        // A running token with 10 seconds and owner 2, passed to TokenSystem as if received in a
        // message.
        Token sent = new Token(201);
        sent.SetTimeLen(10);
        sent.AssignOwner(2);
        sent.Run();
        TokenSystem.RecvMsg(new ArrayList { sent });
        // RecvMsg stores a copy, so nothing TokenSystem does later touches sent. NewToken for a
        // known id returns the stored token instead of making a second one.
        Assert.NotSame(sent, TokenSystem.GetToken(201));
        Assert.Same(TokenSystem.GetToken(201), TokenSystem.NewToken(201));
        Assert.True(TokenSystem.CheckAction(201, 2));
        TokenSystem.AssignOwner(201, 3);
        Assert.False(TokenSystem.CheckAction(201, 2));
        Assert.True(TokenSystem.CheckAction(201, 3));

        // Timeline: 6 of the 10 seconds pass. While the token is paused, actions are refused and
        // the 100 seconds do not count. After resuming, 4 more seconds make 10, and the action is
        // refused again.
        TokenSystem.Update(6);
        TokenSystem.Pause(201);
        Assert.False(TokenSystem.CheckAction(201, 3));
        TokenSystem.Update(100);
        TokenSystem.Resume(201);
        Assert.True(TokenSystem.CheckAction(201, 3));
        TokenSystem.Update(4);
        Assert.False(TokenSystem.CheckAction(201, 3));
        // TokenSystem never updated sent, and its CheckTimer still gives true, as it did right
        // after Run.
        Assert.True(sent.CheckTimer());
        TokenSystem.NewToken(202);
        // A new token that was never run refuses every action, here for owner -1.
        Assert.False(TokenSystem.CheckAction(202, -1));
    }

    [Fact]
    public void TokenStatesMoveOnlyAlongAllowedTransitions()
    {
        Token token = new Token(1);
        // While the token is invalid, Pause, Stop and Resume are ignored, and Update leaves it
        // invalid and not dirty; only Run starts it.
        token.SetTimeLen(5);
        token.Pause();
        token.Stop();
        token.Resume();
        token.Update(5);
        Assert.True(token.IsInvalid() && !token.IsDirty());
        token.Run();
        Assert.True(token.IsRun() && token.IsDirty() && token.CheckTimer());
        // Stop is ignored while paused. Once the token is stopped, Resume and Pause are ignored
        // and Update leaves the state as it is.
        token.Pause();
        token.Stop();
        Assert.True(token.IsPause());
        token.Resume();
        token.Stop();
        token.Resume();
        token.Pause();
        token.Update(5);
        Assert.True(token.IsStop() && token.CheckTimer());
    }

    [Fact]
    public void PackagedAssemblyComesBackLoadable()
    {
        using (TestWorld world = new TestWorld())
        {
            // Package writes TankDll.zip as the loaded script assembly, encoded and then
            // LZMA-compressed; the steps below undo both and compare the result with the dll it
            // came from.
            ScriptAssemblies.Package(world.Folder);
            string original = Path.Combine(AppContext.BaseDirectory, "ScriptAssemblies", "TankDll.dll");
            string dll = Path.Combine(world.Folder, "TankDll.dll");
            LzmaManager.DecompressFileLZMA(Path.Combine(world.Folder, "TankDll.zip"), dll);
            byte[] bytes = LzmaManager.Instance.DeCodeFile(File.ReadAllBytes(dll));
            Assert.Equal(File.ReadAllBytes(original), bytes);
            Assert.NotNull(Assembly.Load(bytes).GetType("PlayerData"));

            // DeCodeFile returns a file written with a different head unchanged, so only files
            // with the expected head get decoded.
            ITools.Ins.AddFileHead(original, dll, "othercode");
            byte[] other = File.ReadAllBytes(dll);
            Assert.Equal(other, LzmaManager.Instance.DeCodeFile(other));
        }
    }

    [Fact]
    public void SdkIsTheAndroidBridgeOnWifiThatSellsNothing()
    {
        U8SDKInterface sdk = U8SDKInterface.Instance;
        // Under these tests the SDK instance is the Android bridge and the network reads as Wifi.
        Assert.IsType<SDKInterfaceAndroid>(sdk);
        Assert.Equal(NetState.Wifi, Driver.GetNet());
        bool failed = false;
        // Pay fails at once through OnPayFail. The finally block clears the handler because the
        // SDK instance is shared with other tests.
        sdk.OnPayFail = () => failed = true;
        try
        {
            sdk.Pay(new U8PayParams());
        }
        finally
        {
            sdk.OnPayFail = null;
        }
        Assert.True(failed);

        U8ExtraGameData data = new U8ExtraGameData { roleName = "Ann", serverID = 4, roleCreateTime = 1L << 40 };
        // encodeGameData is private to SDKInterfaceDefault, and invoking it on sdk only works
        // because SDKInterfaceAndroid derives from that class.
        MethodInfo encode = typeof(SDKInterfaceDefault).GetMethod("encodeGameData", BindingFlags.NonPublic | BindingFlags.Instance);
        // The JSON keeps the 64-bit value whole, writes the unset roleID as null and has 11
        // fields.
        JsonElement json = JsonDocument.Parse((string)encode.Invoke(sdk, new object[] { data })).RootElement;
        Assert.Equal("Ann", json.GetProperty("roleName").GetString());
        Assert.Equal(4, json.GetProperty("serverID").GetInt32());
        Assert.Equal(1L << 40, json.GetProperty("roleCreateTime").GetInt64());
        Assert.Equal(JsonValueKind.Null, json.GetProperty("roleID").ValueKind);
        Assert.Equal(11, json.EnumerateObject().Count());
    }

    [Fact]
    public void IapBackOffIosAnswersZeroAndCallsNothing()
    {
        zenlanix_IAPBack iap = zenlanix_IAPBack.Instance;
        // The instance is created once and returned again on later reads.
        Assert.Same(iap, zenlanix_IAPBack.Instance);
        // The iOS entry points must return without error, and each query answers "0".
        iap.IOSInitSDK();
        iap.IOSPay("{}");
        iap.IOSRequestLogin();
        iap.getReadState();
        Assert.Equal(new[] { "0", "0", "0" }, new[] { iap.IOS_GetDeviceID(), iap.IOS_GetSDKVersion(), iap.IOS_GetASize() });
    }
}
