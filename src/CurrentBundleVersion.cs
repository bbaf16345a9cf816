/// <summary>
/// The build's version, as the build script bakes it in ("major.minor.patch").
/// </summary>
public static class CurrentBundleVersion
{
    public static readonly string version = "1.0.0";
}
