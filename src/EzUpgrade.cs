using System;
using UnityEngine;

public static class EzUpgrade
{
    /// <summary>
    /// Opens the store page when the remote config names a newer version than this one.
    /// </summary>
    public static void OpenUpgrade()
    {
        Version latest, current;
        if (Version.TryParse(EzRemoteConfig.latestVersion, out latest) && Version.TryParse(Application.version, out current)
            && latest > current && !string.IsNullOrEmpty(EzRemoteConfig.storeUrl))
        {
            Application.OpenURL(EzRemoteConfig.storeUrl);
        }
    }
}
