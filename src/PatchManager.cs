/// <summary>
/// The patch download the title waits for before its login UI. PlayerInfo counts the files:
/// m_fDownloadNow is the one being fetched (from 1) of m_fDownloadTotal. No patch files are served
/// here, so the total stays 0 and the patch is done from the start.
/// </summary>
public static class PatchManager
{
    public static bool IsDone()
    {
        PlayerInfo info = PlayerInfo.Instance;
        return info.m_fDownloadNow > info.m_fDownloadTotal;
    }
}
