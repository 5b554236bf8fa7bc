using System.IO;
using UnityEngine;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void EditorStartLoadsTheScriptAssemblies()
    {
        Driver driver = ScriptAssemblies.Loaded;
        Assert.NotNull(driver.Tankdll.GetType("PlayerData"));
        Assert.NotNull(driver.AScript.GetType("UtilReflect"));
        Assert.NotNull(ScriptAssemblies.LoadedSource);
        Assert.Empty(Engine.Exceptions);
    }
}
