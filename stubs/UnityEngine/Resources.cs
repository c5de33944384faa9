// Stand-in for Unity's UnityEngine.Resources (plain C# replacement, not Unity): loads the asset files under Resources/.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            return AssetLoader.Load(path, systemTypeInstance);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>Every asset of the type in the folder (and its subfolders), or the single asset at the path.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return AssetLoader.LoadAll(path, typeof(T)).OfType<T>().ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var request = new ResourceRequest();
            request.loaded = Load<T>(path);
            request.Finish();
            return request;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            AssetLoader.Unload(assetToUnload);
        }

        // Loaded assets stay cached (a second Load returns the same asset), so nothing is left to release.
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
