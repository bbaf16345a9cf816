using System;
using System.IO;

public static class GameDefine
{
    public const string gameTitle = "Punch";

    /// <summary>
    /// Picks the sheet export the tables read: JSON when true, CSV otherwise.
    /// </summary>
    public static bool IsTableEncodedAsJson = false;

    /// <summary>
    /// Folder holding the sheet exports (stands in for the sheet host). Env GAME_TABLE_DIR
    /// overrides it; otherwise it is the first data/tables found walking up from the program's
    /// folder or the current folder.
    /// </summary>
    public static string TableFolder = FindTableFolder();

    static string FindTableFolder()
    {
        string env = Environment.GetEnvironmentVariable("GAME_TABLE_DIR");
        if (!string.IsNullOrEmpty(env))
            return Path.GetFullPath(env);

        foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "data", "tables");
                if (Directory.Exists(path))
                    return path;
            }
        }
        return Path.GetFullPath(Path.Combine("data", "tables"));
    }
}
