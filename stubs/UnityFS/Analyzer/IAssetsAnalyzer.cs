// Stand-in for UnityFS's asset access analyzer: it keeps the paths of the assets opened, in order.
using System.Collections.Generic;

namespace UnityFS.Analyzer
{
    public interface IAssetsAnalyzer
    {
        void OnAssetOpen(string assetPath);
    }

    public class AssetListAnalyzer : IAssetsAnalyzer
    {
        public readonly List<string> openedAssets = new List<string>();

        public void OnAssetOpen(string assetPath)
        {
            lock (openedAssets)
            {
                openedAssets.Add(assetPath);
            }
        }
    }
}
