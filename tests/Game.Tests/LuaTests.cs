/*
 * Checks the Lua bindings of the loaded script assembly from the C# side: each test takes the one
 * LuaState held in a static field, runs a Lua chunk with DoString, then compares globals read back
 * through the state's indexer, or the C# objects the chunk touched, with expected values. Util
 * calls that end in UtilReflect are observed through its static Calls list, cleared before use.
 * Because the state is static, globals set by one test remain for the next; tests needing logs,
 * components or tweens run inside a TestWorld scope.
 */
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaTests
{
    // The state zenlanix_Source bound with LuaBinder.Bind when the launcher loaded the scripts.
    static LuaState Lua(Driver driver)
    {
        // GetValue(null) reads a static field, so no instance of zenlanix_Source is needed; the
        // cast throws if the field holds anything but a LuaState.
        return (LuaState)driver.AScript.GetType("zenlanix_Source").GetField("lua").GetValue(null);
    }

    static List<string> UtilReflectCalls(Driver driver)
    {
        // The live list is returned rather than a copy, so entries added while a Lua chunk runs
        // show up in the caller's reference.
        List<string> calls = (List<string>)driver.AScript.GetType("UtilReflect").GetField("Calls").GetValue(null);
        // Clearing first leaves only the calls of the current test, since every test records into
        // the same static list.
        calls.Clear();
        return calls;
    }

    [Fact]
    public void UtilLogsToDebugsAndAnswersPathVersionAndPlatform()
    {
        LuaState lua = Lua(ScriptAssemblies.Loaded);
        using (new TestWorld(RuntimePlatform.IPhonePlayer))
        {
            // Logging is set up before the chunk runs so the four Util.Log* calls end up in
            // ulog.txt under persistentDataPath, which is read back next.
            Debugs.DebugsInit(false, true);
            lua.DoString(@"Util.Log('plain') Util.Log(42) Util.LogWarning('warned') Util.LogError('failed')
                path, version, apple = Util.LuaPath('main.lua'), Util.GetVersion(), Util.isApplePlatform");
            string log = File.ReadAllText(Path.Combine(Application.persistentDataPath, "ulog.txt"));
            Debugs.EnableSave = false;
            // The messages appear in call order, each after a space; the number 42 is logged as
            // its text and only the error carries an E: prefix.
            Assert.Matches(" plain\\s+.* 42\\s+.* warned\\s+.* E: failed", log);
            // The path joins persistentDataPath, AssetsResources, the version string checked next,
            // lua and the given name with forward slashes.
            Assert.Equal(Application.persistentDataPath + "/AssetsResources/1.0.0.1/lua/main.lua", lua["path"]);
            Assert.Equal("1.0.0.1", lua["version"]);
            // isApplePlatform is read as a value, not called, and is true because the TestWorld
            // was made for IPhonePlayer.
            Assert.Equal(true, lua["apple"]);
        }
    }

    [Fact]
    public void UtilHandsCallsToUtilReflectAndPicksRequestDataByArgumentCount()
    {
        Driver driver = ScriptAssemblies.Loaded;
        List<string> calls = UtilReflectCalls(driver);
        // RequestDataByLua takes four to six arguments: with four, the recorded call gets 207 and
        // 0 as fifth and sixth; with five, 0 as sixth; three raise the error that pcall catches,
        // and that call records nothing. ShareByLua hands Lua no return values at all.
        Lua(driver).DoString(@"Util.ShowTipsByLua('hello')
            Util.RequestDataByLua(1, 2, 3, 4)
            Util.RequestDataByLua(1, 2, 3, 4, 5)
            Util.RequestDataByLua(1, 2, 3, 4, 5, 6)
            local ok, err = pcall(Util.RequestDataByLua, 1, 2, 3)
            assert(not ok and err == 'invalid arguments to method: Util_Lua.RequestDataByLua', err)
            assert(select('#', Util.ShareByLua(1, 'a', 'b', 'c')) == 0)
            payFirst = Util.GetPlayerIsPayFirst()");
        Assert.Equal(new[] { "ShowTipsByLua(hello)", "RequestDataByLua(1,2,3,4,207,0)",
            "RequestDataByLua(1,2,3,4,5,0)", "RequestDataByLua(1,2,3,4,5,6)", "ShareByLua(1,a,b,c)",
            "GetPlayerIsPayFirst()" }, calls);
        // The string recorded for GetPlayerIsPayFirst is also what the Lua call returned into
        // payFirst.
        Assert.Equal("GetPlayerIsPayFirst()", Lua(driver)["payFirst"]);
    }

    [Fact]
    public void PlayerDataFieldsAreReadAndWrittenFromLua()
    {
        Driver driver = ScriptAssemblies.Loaded;
        // Lua's Util.GetPlayerData returns this same instance, which is why the writes made from
        // Lua below show up on it.
        dynamic player = Util_Lua.GetPlayerData();
        player.Gold = 100;
        player.Name = "Ann";
        player.Duties = (short)3;
        player.ChiefID = new[] { 7, 9 };
        LuaState lua = Lua(driver);
        // Lua indexes from 1, so ChiefID[1] is C# element 0; a Lua table assigned to ChiefID
        // becomes a new int array, and the number 2 put into DesignIndex becomes a short.
        // PlayerData.New builds a separate instance that leaves the player untouched.
        lua.DoString(@"local p = Util.GetPlayerData()
            read = table.concat({ p.Gold, p.Name, p.Duties, p.ChiefID[1], p.ChiefID[2] }, ',')
            p.Gold = p.Gold + 5
            p.Name = 'Bob'
            p.DesignIndex = 2
            local fresh = PlayerData.New()
            fresh.Level = 9
            fresh.roleCreatTime = 'today'
            made = fresh.Level .. fresh.roleCreatTime
            p.ChiefID = { 4, 5 }
            chief = p.ChiefID[1] .. ',' .. p.ChiefID[2]");
        Assert.Equal("100,Ann,3,7,9", lua["read"]);
        Assert.Equal(105, player.Gold);
        Assert.Equal("Bob", player.Name);
        Assert.Equal((short)2, player.DesignIndex);
        Assert.Equal("9today", lua["made"]);
        Assert.Equal(new[] { 4, 5 }, player.ChiefID);
        Assert.Equal("4,5", lua["chief"]);
    }

    [Fact]
    public void TankItemDataGettersGoThroughGetItemReflect()
    {
        LuaState lua = Lua(ScriptAssemblies.Loaded);
        // Each getter returns a field set just before: getStar gives Quality (16), getInfo gives
        // info (17), getWayFrom gives strDrop (18), getCount gives count (15). Two instances show
        // that getType reads each one's own dataType.
        lua.DoString(@"local item = Tank_ItemData.New()
            item.ID, item.TypeID, item.Name, item.Icon, item.count = 11, 12, 13, 14, 15
            item.Quality, item.info, item.strDrop, item.Gold = 16, 17, 18, 19
            local other = Tank_ItemData.New()
            item.dataType, other.dataType = 2128, 2228
            types = item:getType() .. ',' .. other:getType()
            got = table.concat({ item:getID(), item:getTypeID(), item:getName(), item:getIcon(), item:getCount(),
                item:getStar(), item:getInfo(), item:getWayFrom(), item.Gold }, ',')");
        Assert.Equal("11,12,13,14,15,16,17,18,19", lua["got"]);
        Assert.Equal("2128,2228", lua["types"]);
    }

    [Fact]
    public void ComponentsOfTheScriptAssemblyAreDrivenFromLua()
    {
        Driver driver = ScriptAssemblies.Loaded;
        using (new TestWorld())
        {
            LuaState lua = Lua(driver);
            GameObject go = new GameObject("Slot");
            // The types are looked up by name in the script assembly, so the components are added
            // without compile-time types and used through dynamic.
            dynamic item = go.AddComponent(driver.AScript.GetType("Item_Item"));
            dynamic slot = go.AddComponent(driver.AScript.GetType("SlotCtrl"));
            dynamic tips = go.AddComponent(driver.AScript.GetType("zenlanix_UI_ItemTips"));
            // Each component sits under two globals so the Lua == checks compare two handles to
            // one object, while item ~= slot compares different components on one GameObject.
            lua["item"] = lua["item2"] = item;
            lua["slot"] = lua["slot2"] = slot;
            lua["tips"] = lua["tips2"] = tips;
            UILabel label = new GameObject("Name").AddComponent<UILabel>();
            lua["label"] = label;
            // fScal reads back the 1.5 passed to InitUIByLua, a Lua table with x, y and z becomes
            // a Vector3, the UILabel round-trips as the same object, and the integer bNum
            // concatenates as 4 rather than 4.0, giving x4,2.
            lua.DoString(@"inited = item:InitUIByLua(1, 2, 3, 1.5, true, false, false, true)
                item.CurName = 'gun'
                item.PressDepth = 4
                scale = item.fScal
                slot:BeginMove('left')
                tips:Init(2)
                tips.TarPos = { x = 1, y = 2, z = 3 }
                state, y = tips.CurState, tips.TarPos.y
                same = item == item2 and slot == slot2 and tips == tips2 and item ~= slot
                item.LabelName = label
                labelSame = item.LabelName == label
                slot.bNum = 4
                num = 'x' .. slot.bNum .. ',' .. tips.TarPos.y
                classType = tostring(SlotCtrl.GetClassType())");
            Assert.Equal("BeginMove(string left)", slot.LastCall);
            // A Lua number picks the int overload of BeginMove and 3.7 is cut to 3, whereas the
            // string above picked the string overload.
            lua.DoString("slot:BeginMove(3.7)");
            Assert.Equal("BeginMove(int 3)", slot.LastCall);
            // The Lua function is stored as a LuaFunction; calling it with 5 returns 10, which
            // comes back as the double 10.0.
            lua.DoString("slot:SetAnimover(function(n) return n * 2 end)");
            Assert.Equal(10.0, ((LuaFunction)slot.Animover).Call(5)[0]);
            Assert.Equal(true, lua["inited"]);
            Assert.Equal("gun", item.CurName);
            Assert.Equal(4, item.PressDepth);
            Assert.Equal(1.5, lua["scale"]);
            Assert.Equal(2.0, lua["state"]);
            Assert.Equal(new Vector3(1, 2, 3), tips.TarPos);
            Assert.Equal(2.0, lua["y"]);
            Assert.Equal(true, lua["same"]);
            Assert.Same(label, item.LabelName);
            Assert.Equal(true, lua["labelSame"]);
            Assert.Equal("x4,2", lua["num"]);
            Assert.Equal("SlotCtrl", lua["classType"]);
        }
    }

    [Fact]
    public void TweenHeightBeginGrowsTheWidget()
    {
        LuaState lua = Lua(ScriptAssemblies.Loaded);
        using (new TestWorld())
        {
            UIWidget widget = new GameObject("Bar").AddComponent<UIWidget>();
            widget.height = 10;
            lua["bar"] = widget;
            // Begin returns the tween, so its to value of 80 can be read before any frame has run.
            lua.DoString("local tween = TweenHeight.Begin(bar, 0.5, 80) to = tween.to");
            Assert.Equal(80.0, lua["to"]);
            // After 12 frames the height has gone from 10 to the target 80 and no exception was
            // recorded.
            TestWorld.RunFrames(12);
            Assert.Equal(80, widget.height);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void WrongArgumentsRaiseLuaErrorsThatPcallCatches()
    {
        LuaState lua = Lua(ScriptAssemblies.Loaded);
        // Three failures are caught with pcall and their messages kept: a string where
        // GetItemByLua needs a number, an argument to GetVersion which takes none, and a field
        // read on the PlayerData class table, where it is nil.
        lua.DoString(@"local ok, err = pcall(Util.GetItemByLua, 'x')
            typeError = err
            ok, err = pcall(Util.GetVersion, 1)
            countError = err
            ok, err = pcall(function() return PlayerData.Gold end)
            nilError = err");
        Assert.Equal("bad argument #1 to 'GetItemByLua' (number expected, got string)", lua["typeError"]);
        Assert.Equal("no overload for method takes '1' arguments", lua["countError"]);
        Assert.Equal("attempt to index Gold on a nil value", lua["nilError"]);
        // Outside pcall the same kind of error reaches C# as a LuaException whose message keeps
        // the Lua text, naming the expected UIWidget.
        LuaException e = Assert.Throws<LuaException>(() => lua.DoString("TweenHeight.Begin('bar', 1, 2)"));
        Assert.Equal("bad argument #1 to 'Begin' (UIWidget expected, got string)", e.Message);
    }
}
