using UnityEngine;
using MATSDK;

public static class GameCloudConfigModel
{
    /// <summary>
    /// Must match the Android package name or iOS bundle id.
    /// </summary>
    public const string Sku = "eggcar";    // package name for Android, bundleId for iOS
    public const string ConfigSource = "local";
    public const int ConfigVersion = 1;
    public const bool InReview = true;
}
