/*
 * Plain data records describing one effect's configuration, with RandParam holding a min/max pair
 * for each positional offset.
 */
namespace MonoScript.Effect
{
	public class RandParam
	{
		public float ParamMin;

		public float ParamMax;
	}

	public class EffectInfoBridge
	{
		public uint idHex;

		public string EffectName;

		public string EffectRes;

		/// <summary>
		/// getEffect compares this array by reference when reusing pooled objects, while Rearrange
		/// compares it element by element.
		/// </summary>
		public string[] Animation;

		public float Scale;

		public string Audio;

		public PlayType PlayType;

		public int EffectType;

		public int BuffShow;

		public bool FollowPath;

		public int Mirror;

		public PlayerPosType PlayPos;

		public RandParam XOffset;

		public RandParam YOffset;

		public RandParam ZOffset;

		public float Depth;

		public float VSpeed;

		public float USpeed;

		public float TrailWidth;

		public object orgObj;
	}
}
