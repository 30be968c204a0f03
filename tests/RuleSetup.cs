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
            new InitCustomAttributes().Init();
            loaded = true;
        }
        DataMgr.Instance.ClearAll();
    }

    /// <summary>Fresh saved data with the given board and keys, then the managers start as LaunchGame starts them.</summary>
    public static void Start(int maxLv = 1, params int[] board)
    {
        Fresh();
        DataMgr.Instance.Set("isF", 1);
        DataMgr.Instance.Set("maxLv", maxLv);
        DataMgr.Instance.Set("list_cell", GameRun.Board(board));
        UserMgr.Instance.Init();
    }
}
