/*
 * Plays audio through a static method looked up by name in ILScriptSystem. The lookup is retried
 * on each call until it succeeds and is cached afterwards. 0 is returned while the method is
 * unavailable.
 */
using Model;
using UnityEngine;

namespace MonoScript
{
	public class PluginUtility
	{
		private static IStaticMethod _mth_playAudio;

		public PluginUtility()
		{
		}

		public static uint playAudio(string evtName, bool onlyInGame = false)
		{
			if (_mth_playAudio == null)
			{
				_mth_playAudio = ILScriptSystem.Instance().getStaticMethod("Hotfix.Framework.Base.UnityHelper.UnityCrossbridge", "playAudio", 2);
			}
			if (_mth_playAudio != null)
			{
				return (uint)_mth_playAudio.Run(evtName, onlyInGame);
			}
			return 0u;
		}
	}
}
