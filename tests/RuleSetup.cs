using System.IO;
using System.Runtime.CompilerServices;

/// <summary>In-process rule tests: their own PlayerPrefs.json in a temporary folder, the tables loaded once.</summary>
public static class RuleSetup
{
    [ModuleInitializer]
    internal static void InTempFolder()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("rules").FullName);
    }

    static bool loaded;

    /// <summary>Empty saved data and the tables; the managers read them again on Init.</summary>
    public static void Fresh()
    {
        if (!loaded)
        {
            ConfigDataMgr.Instance.Init();
            loaded = true;
        }
        DataMgr.Instance.ClearAll();
    }
}
