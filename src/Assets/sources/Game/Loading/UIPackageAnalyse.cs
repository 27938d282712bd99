/*
 * Preloads a fixed set of FairyGUI package description files and collects the asset bundles the UI
 * needs. init registers the package names. startAnalyse then loads every description through
 * ResourceManager and parses each one that loads. Parsing records the description-file paths of
 * the packages it depends on and its atlas files. When the last load completes, startCollectFiles
 * reports those paths to the analyzer and requests their bundles. It then hands the bundle list,
 * or null, to the stored callback. Dependency descriptions are only recorded, not loaded or parsed
 * in turn.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using UnityFS;
using UnityFS.Analyzer;

namespace Assets.sources.Game.Loading
{
	public class UIPackageAnalyse
	{
		/// <summary>
		/// Callback kept for startCollectFiles; it receives null when no paths or no bundles were
		/// found.
		/// </summary>
		private Action<IList<UnityFS.Manifest.BundleInfo>> _cb;

		/// <summary>
		/// Packs registered by addPreloader and walked in order by startAnalyse.
		/// </summary>
		private List<UIPackageAnalyse.PackInfo> _loaders = new List<UIPackageAnalyse.PackInfo>();

		/// <summary>
		/// Unique asset paths gathered while parsing; nothing here clears it, so repeated analyses
		/// keep adding to it.
		/// </summary>
		private List<string> _loadFiles = new List<string>();

		public UIPackageAnalyse()
		{
		}

		/// <summary>
		/// Must run before startAnalyse; with no packs registered, startAnalyse goes straight to
		/// startCollectFiles, which reports null.
		/// </summary>
		public void init()
		{
			this.addPreloader("packicon");
			this.addPreloader("sharepic");
			this.addPreloader("common");
			this.addPreloader("a_base_untxt");
			this.addPreloader("a_base_effect");
			this.addPreloader("a_download_txt_cn");
			this.addPreloader("a_download_untxt");
			this.addPreloader("fightUI");
			this.addPreloader("idleviewUI");
			this.addPreloader("loadingUI");
		}

		public void addPreloader(string packName)
		{
			UIPackageAnalyse.PackInfo packInfo = default(UIPackageAnalyse.PackInfo);
			// For "common" this gives the description "Assets/data/ui/common_fui.bytes" and the
			// package path "Assets/data/ui/common" handed to parsePackage.
			packInfo.url = "Assets/data/ui/" + packName + "_fui.bytes";
			packInfo.packPath = "Assets/data/ui/" + packName;
			this._loaders.Add(packInfo);
		}

		public void startAnalyse(Action<IList<UnityFS.Manifest.BundleInfo>> cb)
		{
			this._cb = cb;
			// Shared by every completion closure below; each completion decrements it, even for an
			// invalid asset, so startCollectFiles runs once, after the last load, whatever order
			// they finish in.
			int nResLoadCount = this._loaders.Count;
			if (nResLoadCount <= 0)
			{
				this.startCollectFiles();
				return;
			}
			for (int i = 0; i < this._loaders.Count; i++)
			{
				// Copied into locals so each closure keeps its own pack's paths instead of reading
				// the list later.
				string url = this._loaders[i].url;
				string packPath = this._loaders[i].packPath;
				UAsset uasset = ResourceManager.LoadAsset(url);
				uasset.completed += delegate(UAsset self)
				{
					nResLoadCount--;
					if (self.isValid)
					{
						byte[] bytes = self.ReadAllBytes();
						if (cb != null)
						{
							// A parse exception is swallowed so the countdown still reaches zero
							// and the callback still fires.
							try
							{
								this.parsePkg(bytes, packPath);
							}
							catch (Exception)
							{
							}
						}
					}
					if (nResLoadCount <= 0)
					{
						this.startCollectFiles();
					}
				};
			}
		}

		/// <summary>
		/// Receives the pack path, not the description URL, as the package's asset path.
		/// </summary>
		private void parsePkg(byte[] resBytes, string url)
		{
			UIPackage uipackage = UIPackage.parsePackage(resBytes, url);
			if (uipackage != null)
			{
				foreach (Dictionary<string, string> dictionary in uipackage.dependencies)
				{
					// A dependency named "common" becomes "Assets/data/ui/common_fui.bytes".
					this.addLoadUrl("Assets/data/ui/" + dictionary["name"] + "_fui.bytes");
				}
				List<PackageItem> items = uipackage.GetItems();
				for (int i = 0; i < items.Count; i++)
				{
					PackageItem packageItem = items[i];
					// Only atlas items with a file name contribute a path; other item types are
					// ignored.
					if (packageItem.type == PackageItemType.Atlas && !string.IsNullOrEmpty(packageItem.file))
					{
						this.addLoadUrl(packageItem.file);
					}
				}
			}
		}

		/// <summary>
		/// Linear Contains keeps the list free of duplicates when several packages share a
		/// dependency or atlas.
		/// </summary>
		public void addLoadUrl(string url)
		{
			if (!this._loadFiles.Contains(url))
			{
				this._loadFiles.Add(url);
			}
		}

		private void startCollectFiles()
		{
			if (this._loadFiles.Count <= 0)
			{
				if (this._cb != null)
				{
					this._cb(null);
				}
				return;
			}
			IList<UnityFS.Manifest.BundleInfo> list = this.GetTargetAssetsBundles(this._loadFiles);
			// Each collected path is reported to the analyzer, when one is set, before the bundles
			// are requested.
			if (ResourceManager.GetAnalyzer() != null)
			{
				foreach (string assetPath in this._loadFiles)
				{
					IAssetsAnalyzer analyzer = ResourceManager.GetAnalyzer();
					if (analyzer != null)
					{
						analyzer.OnAssetOpen(assetPath);
					}
				}
			}
			if (list != null && list.Count > 0)
			{
				// The completion handler is empty, so the callback below runs right after the
				// request rather than when the bundles are ready.
				ResourceManager.EnsureBundles(list, delegate
				{
				});
				if (this._cb != null)
				{
					this._cb(list);
				}
			}
			else if (this._cb != null)
			{
				this._cb(null);
			}
		}

		protected IList<UnityFS.Manifest.BundleInfo> GetTargetAssetsBundles(IList<string> assetPaths)
		{
			return ResourceManager.GetTargetAssetsBundles(this._loadFiles);
		}

		/// <summary>
		/// Pairs a description-file URL with the package path used when parsing it.
		/// </summary>
		private struct PackInfo
		{
			public string url;

			public string packPath;
		}
	}
}
