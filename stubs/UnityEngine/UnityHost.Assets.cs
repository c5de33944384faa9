// Stand-in host interface (not Unity API): loading an asset file from any path, for the AssetBundleLoader stand-in.
using System;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        /// <summary>
        /// Loads a JSON asset (prefab or ScriptableObject), a text file or a placeholder from a file path,
        /// in the same form as Resources. Without an extension any file of that name is taken.
        /// </summary>
        public static Object LoadAssetFile(string filePath, Type type)
        {
            return AssetLoader.LoadFromPath(filePath, type ?? typeof(Object));
        }
    }
}
