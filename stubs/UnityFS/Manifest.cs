// Stand-in for UnityFS's manifest: the resource server's manifest.json lists its bundles, each a
// zip archive holding assets by their paths.
using System;
using System.Collections.Generic;

namespace UnityFS
{
    /// <summary>When a bundle is wanted, as flags in the manifest's "load" field.</summary>
    [Flags]
    public enum BundleLoad
    {
        Normal = 0,
        Startup = 1,
        Important = 2,
    }
}

namespace UnityFS.Manifest
{
    [Serializable]
    public class BundleInfo
    {
        public string name;
        public int size;
        public BundleLoad load;
        public List<string> assets = new List<string>();
    }

    [Serializable]
    public class BundleManifest
    {
        public string tag;
        public List<BundleInfo> bundles = new List<BundleInfo>();
    }
}
