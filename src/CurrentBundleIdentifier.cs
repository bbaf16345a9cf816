using UnityEngine;

/// <summary>
/// The build's bundle identifier, as the build script bakes it in: the player's own (a setting of
/// the engine stand-in).
/// </summary>
public static class CurrentBundleIdentifier
{
    public static readonly string bundleIdentifier = Application.bundleIdentifier;
}
