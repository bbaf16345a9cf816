// Stand-in for UnityEngine.Resources: nothing is loaded from asset bundles here, so unloading completes at once.
namespace UnityEngine
{
    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
