// Stand-in for Unity's UnityEngine.AssetBundle: a bundle made from downloaded bytes; its one asset
// is a TextAsset of those bytes, named after the bundle.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly byte[] data;
        Object[] assets;

        public AssetBundle(string name, byte[] bytes)
        {
            this.name = name;
            data = bytes ?? new byte[0];
        }

        bool unloaded;

        public Object[] LoadAllAssets()
        {
            if (unloaded) return new Object[0];
            if (assets == null) assets = new Object[] { new TextAsset(data) { name = name } };
            return (Object[])assets.Clone();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects && assets != null)
                foreach (Object asset in assets) DestroyImmediate(asset);
            assets = null;
        }
    }
}
