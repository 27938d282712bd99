/*
 * Singleton map from configuration id to effect description.
 */
using System.Collections.Generic;
using MonoScript.Framework.Common;
using UnityEngine;

namespace MonoScript.Effect
{
	public class EffectInfoMgr : Singleton<EffectInfoMgr>
	{
		private Dictionary<uint, EffectInfoBridge> _mapEffects = new Dictionary<uint, EffectInfoBridge>();

		public EffectInfoBridge GetEffectInfo(uint cfgId)
		{
			EffectInfoBridge result;
			// An unknown id leaves result null, so callers receive null.
			this._mapEffects.TryGetValue(cfgId, out result);
			return result;
		}

		public void addEffectInfo(uint cfgId, EffectInfoBridge info)
		{
			// Indexer assignment replaces any entry already stored under the same id.
			this._mapEffects[cfgId] = info;
		}
	}
}
