// Stand-in for UnityEngine.Advertisements.ShowResult (Unity Ads' result of showing an ad).
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }
}
