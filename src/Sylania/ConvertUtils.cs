/*
 * Converts between config-style text and values, and formats numbers, times and sizes for display.
 * Every Parse overload returns the caller's default for null or empty input. Composite values are
 * split on ',' and each part goes back through a scalar Parse overload, so one bad part falls back
 * for that component only instead of failing the whole value. Writers such as WriteVector2i and
 * QuaternionToString produce the same comma layout the matching readers split. Hex dump helpers
 * and small list and dictionary conveniences sit alongside.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Text;
using System.Collections.Generic;
using IFix.Core;

namespace Sylania
{
	/// <summary>
	/// Convert utili.
	/// </summary>
	public static class ConvertUtils
	{
		/// <summary>
		/// 位或.
		/// </summary>
		public static int bor(int a, int b)
		{
			return a | b;
		}

		/// <summary>
		/// 将1左移b位后， 将a与上面的结果做位或操作.
		/// </summary>
		public static int sbor(int a, int b)
		{
			// Example: sbor(4, 0) gives 5 and sbor(0, 3) gives 8; C# masks an int shift count to
			// its low five bits, so b = 32 acts like 0.
			return a | (1 << b);
		}

		/// <summary>
		/// URL Escape编码.
		/// </summary>
		public static string EscapeURL(string text)
		{
			return UnityWebRequest.EscapeURL(text);
		}

		/// <summary>
		/// URL Escape解码.
		/// </summary>
		public static string UnEscapeURL(string text)
		{
			return UnityWebRequest.UnEscapeURL(text);
		}

		/// <summary>
		/// 获取数字文本（加速）.
		/// </summary>
		public static string GetDigitString(int i)
		{
			return StringUtils.GetDigitString(i);
		}

		/// <summary>
		/// 转储Dump.
		/// </summary>
		[IDTag(1)]
		public static string Dump(byte[] data)
		{
			return Dump("data:", data, data.Length);
		}

		/// <summary>
		/// 转储Dump，最多len个字节.
		/// </summary>
		[IDTag(0)]
		public static string Dump(string title, byte[] data, int len)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(title);
			builder.AppendLine();
			// len only caps the output against data.Length, so a len larger than the array prints
			// every byte and a negative len prints none.
			for (int i = 0, imax = Mathf.Min(data.Length, len); i < imax; i++)
			{
				builder.AppendFormat("{0:x2} ", data[i]);
				// Breaks the line after every 16th value, so 20 bytes print as 16 on the first
				// line and 4 on the second.
				if ((i + 1) % 16 == 0)
				{
					builder.AppendLine();
				}
			}
			return builder.ToString();
		}

		[IDTag(2)]
		public static string Dump(string title, ushort[] data)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(title);
			builder.AppendLine();
			if (data != null)
			{
				for (int i = 0, imax = data.Length; i < imax; i++)
				{
					// "x2" is a minimum width, so a ushort above 0xff prints with more digits,
					// e.g. 0x1234 as "1234".
					builder.AppendFormat("{0:x2} ", data[i]);
					if ((i + 1) % 16 == 0)
					{
						builder.AppendLine();
					}
				}
			}
			else
			{
				builder.Append("null");
			}
			return builder.ToString();
		}

		[IDTag(3)]
		public static string Dump(ushort[] data)
		{
			StringBuilder builder = new StringBuilder();
			// Unlike the titled overload, this writes no title and no line breaks.
			if (data != null)
			{
				for (int i = 0, imax = data.Length; i < imax; i++)
				{
					builder.AppendFormat("{0:x2} ", data[i]);
				}
			}
			else
			{
				builder.Append("null");
			}
			return builder.ToString();
		}

		/// <summary>
		/// 转成ushort，支持byte.
		/// </summary>
		public static ushort ObjectToUInt16(object obj)
		{
			if (obj != null)
			{
				Type t = obj.GetType();
				// Only exact boxed ushort or byte values convert; a boxed int, any other type, or
				// null returns 0.
				if (t == typeof(ushort))
				{
					return (ushort)obj;
				}
				if (t == typeof(byte))
				{
					return (byte)obj;
				}
			}
			return 0;
		}

		/// <summary>
		/// Bytes to hex string.
		/// </summary>
		public static string BytesToHexString(byte[] bytes)
		{
			// Each byte becomes two lowercase hex digits, so twice the length is the exact
			// capacity; { 0x0A, 0xFF } gives "0aff".
			StringBuilder sb = new StringBuilder(bytes.Length * 2);
			for (int i = 0; i < bytes.Length; i++)
			{
				sb.AppendFormat("{0:x2}", bytes[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// 人易读的日期和时间.
		/// </summary>
		[IDTag(0)]
		public static string ReadableDateTime(DateTime dt)
		{
			// "H" is the 24-hour hour without a leading zero, e.g. "9:05:07" or "21:05:07"; only
			// the time of day is shown.
			return dt.ToString("H:mm:ss");
		}

		/// <summary>
		/// 人易读的日期和时间.
		/// </summary>
		[IDTag(1)]
		public static string ReadableDateTime()
		{
			return DateTime.Now.ToString("H:mm:ss");
		}

		/// <summary>
		/// 人易读的时间（mm:ss）.
		/// </summary>
		[IDTag(1)]
		public static string ReadableTime(float seconds)
		{
			// The cast truncates toward zero, so 59.9 seconds shows as "00:59".
			return ReadableTime((int)seconds);
		}

		/// <summary>
		/// 人易读的时间（mm:ss）.
		/// </summary>
		[IDTag(0)]
		public static string ReadableTime(int seconds)
		{
			// 45 gives "00:45" and 125 gives "02:05"; from 3600 on the plain number of seconds is
			// returned, e.g. "3700".
			if (seconds < 60)
			{
				return string.Format("00:{0:00}", seconds);
			}
			else if (seconds < 3600)
			{
				return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
			}
			return seconds.ToString();
		}

		/// <summary>
		/// 人易读的秒数.
		/// </summary>
		public static string ReadableSeconds(int sec)
		{
			// Each unit is truncated, not rounded: 59 gives "59" with no suffix, 119 gives "1m",
			// 7199 gives "1h", 90000 gives "1d".
			if (sec < 60)
			{
				return string.Format("{0}", sec);
			}
			else if (sec < 3600)
			{
				return string.Format("{0}m", sec / 60);
			}
			else if (sec < 24 * 3600)
			{
				return string.Format("{0}h", sec / 3600);
			}
			return string.Format("{0}d", sec / (24 * 3600));
		}

		/// <summary>
		/// 人易读的进度.
		/// </summary>
		public static string ReadableProgress(float value)
		{
			// value is a fraction and the "0" format rounds, so 0.456 gives "46 %".
			return string.Format("{0:0} %", value * 100);
		}

		/// <summary>
		/// 人易读的文件大小.
		/// </summary>
		[IDTag(0)]
		public static string ReadableBytes(int size)
		{
			// KB is truncated to a whole number while MB and GB keep one rounded decimal: 1536
			// gives "1 KB", 1572864 gives "1.5 MB".
			if (size < 1024)
			{
				return size + " B";
			}
			else if (size < 1024 * 1024)
			{
				return string.Format("{0} KB", size / 1024);
			}
			else if (size < 1024 * 1024 * 1024)
			{
				return string.Format("{0:0.0} MB", size / 1048576.0F);
			}
			return string.Format("{0:0.0} GB", size / 1073741824.0F);
		}

		/// <summary>
		/// 人易读的文件大小.
		/// </summary>
		[IDTag(1)]
		public static string ReadableBytes(long size)
		{
			// Same thresholds as the int overload; anything from 1 GB up, however large, is shown
			// in GB.
			if (size < 1024)
			{
				return size + " B";
			}
			else if (size < 1024 * 1024)
			{
				return string.Format("{0} KB", size / 1024);
			}
			else if (size < 1024 * 1024 * 1024)
			{
				return string.Format("{0:0.0} MB", size / 1048576.0F);
			}
			return string.Format("{0:0.0} GB", size / 1073741824.0F);
		}

		[IDTag(1)]
		public static Color Parse(String valStr, Color defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			// Each part goes through the float Parse with 1.0f as fallback, so "0.5,x,0" gives
			// (0.5, 1, 0, 1); alpha is 1 when only three parts exist.
			string[] sz = valStr.Split(',');
			int c = sz.Length;
			if (c < 3)
			{
				return defVal;
			}

			return new Color(
				Parse(sz[0], 1.0f),
				Parse(sz[1], 1.0f),
				Parse(sz[2], 1.0f),
				(c > 3 ? Parse(sz[3], 1.0f) : 1.0f));
		}

		[IDTag(3)]
		public static Color32 Parse(String valStr, Color32 defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			string[] sz = valStr.Split(',');
			int c = sz.Length;
			if (c < 3)
			{
				// A single token with no comma is read as hex by Convert.ToUInt32 and passed to
				// ColorUtils.ARGB; an invalid token there throws instead of returning defVal, and
				// exactly two parts return defVal.
				if (c == 1)
				{
					return ColorUtils.ARGB(Convert.ToUInt32(valStr, 16));
				}
				return defVal;
			}

			// Channels go through byte.TryParse, so "300" or "x" becomes 0 for red, green or blue,
			// while a missing or bad alpha becomes 255.
			return new Color32(
				Parse(sz[0], (byte)0),
				Parse(sz[1], (byte)0),
				Parse(sz[2], (byte)0),
				(byte)(sz.Length > 3 ? Parse(sz[3], (byte)255) : 255));
		}

		[IDTag(4)]
		public static Vector3 Parse(String valStr, Vector3 defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			string[] sz = valStr.Split(',');
			if (sz.Length < 3)
			{
				return defVal;
			}

			// A bad part falls back to the matching component of defVal: "1,x,3" with defVal (0,
			// 5, 0) gives (1, 5, 3).
			return new Vector3(
				Parse(sz[0], defVal.x),
				Parse(sz[1], defVal.y),
				Parse(sz[2], defVal.z));
		}

		[IDTag(5)]
		public static Vector2 Parse(String valStr, Vector2 defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			string[] sz = valStr.Split(',');
			if (sz.Length < 2)
			{
				return defVal;
			}

			// Same per-component fallback using defVal.x and defVal.y; parts beyond the second are
			// ignored.
			return new Vector3(
				Parse(sz[0], defVal.x),
				Parse(sz[1], defVal.y));
		}

		public static void ReadVector2i(string valStr, out int x, out int y)
		{
			// Both out values are assigned on every path: empty input or fewer than two parts give
			// 0 and 0, a bad part gives 0, and extra parts are ignored.
			if (string.IsNullOrEmpty(valStr))
			{
				y = x = 0;
				return;
			}

			string[] sz = valStr.Split(',');
			if (sz.Length < 2)
			{
				y = x = 0;
				return;
			}

			x = Parse(sz[0], 0);
			y = Parse(sz[1], 0);
		}

		public static string WriteVector2i(int x, int y)
		{
			return string.Format("{0},{1}", x, y);
		}

		[IDTag(7)]
		public static bool Parse(String valStr, bool defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			// "0" and "1" are checked first because bool.TryParse only accepts true/false text
			// (any case), so "yes" returns defVal.
			switch (valStr)
			{
				case "0":
					return false;
				case "1":
					return true;
			}

			bool b;
			if (bool.TryParse(valStr, out b))
			{
				return b;
			}

			return defVal;
		}

		[IDTag(6)]
		public static int Parse(String valStr, int defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			// The prefix check is case-sensitive: "0x1F" gives 31, but "0X1F" skips the hex
			// branch, fails the decimal parse and returns defVal.
			if (valStr.StartsWith("0x"))
			{
				int ix;
				if (int.TryParse(valStr.Substring(2, valStr.Length - 2),
					System.Globalization.NumberStyles.HexNumber, null, out ix))
				{
					return ix;
				}
			}

			int i;
			// Decimal text such as "-12" lands here; overflow such as "3000000000" fails and
			// returns defVal.
			if (int.TryParse(valStr, out i))
			{
				return i;
			}

			return defVal;
		}

		[IDTag(2)]
		public static byte Parse(String valStr, byte defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			byte i;
			// Only 0 to 255 parse; "256" or "-1" return defVal.
			if (byte.TryParse(valStr, out i))
			{
				return i;
			}

			return defVal;
		}

		[IDTag(8)]
		public static long Parse(String valStr, long defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			long l;
			if (long.TryParse(valStr, out l))
			{
				return l;
			}

			return defVal;
		}

		[IDTag(9)]
		public static uint Parse(String valStr, uint defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			// Same hex-then-decimal order as the int overload, so "0xFFFFFFFF" gives 4294967295
			// and negative text returns defVal.
			if (valStr.StartsWith("0x"))
			{
				uint h;
				if (uint.TryParse(valStr.Substring(2, valStr.Length - 2), System.Globalization.NumberStyles.HexNumber, null, out h))
				{
					return h;
				}
			}

			uint i;
			if (uint.TryParse(valStr, out i))
			{
				return i;
			}

			return defVal;
		}

		public static uint ParseHex(String valStr, uint defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			uint i;
			// HexNumber accepts no "0x" prefix, so "ff" gives 255 while "0xff" returns defVal.
			if (uint.TryParse(valStr, System.Globalization.NumberStyles.HexNumber, null, out i))
			{
				return i;
			}

			return defVal;
		}

		[IDTag(0)]
		public static float Parse(String valStr, float defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			float l;
			// float.TryParse uses the current culture, so the accepted decimal separator depends
			// on machine settings.
			if (float.TryParse(valStr, out l))
			{
				return l;
			}

			return defVal;
		}

		[IDTag(10)]
		public static double Parse(String valStr, double defVal)
		{
			if (string.IsNullOrEmpty(valStr))
			{
				return defVal;
			}

			double l;
			if (double.TryParse(valStr, out l))
			{
				return l;
			}

			return defVal;
		}

		public static string ListToString<T>(List<T> list)
		{
			int c = list.Count;
			// c * 5 is only an initial capacity; elements are appended through their ToString with
			// a comma between but not after the last, so [1, 2, 3] gives "1,2,3".
			StringBuilder sb = new StringBuilder(c * 5);
			for (int i = 0; i < c; i++)
			{
				sb.Append(list[i]);
				if (i != c - 1)
				{
					sb.Append(',');
				}
			}
			return sb.ToString();
		}

		public static string ListToString<T>(T[] list)
		{
			int c = list.Length;
			StringBuilder sb = new StringBuilder(c * 5);
			for (int i = 0; i < c; i++)
			{
				sb.Append(list[i]);
				if (i != c - 1)
				{
					sb.Append(',');
				}
			}
			return sb.ToString();
		}

		public static List<int> ParseIntList(string s)
		{
			List<int> r = new List<int>();
			if (!string.IsNullOrEmpty(s))
			{
				string[] sz = s.Split(',');
				for (int i = 0; i < sz.Length; i++)
				{
					// Every piece is kept, with empty or unparseable pieces as 0, so "1,,3" gives
					// [1, 0, 3]; empty input yields an empty list.
					r.Add(Parse(sz[i], 0));
				}
			}
			return r;
		}

		public static string ArrayToString<T>(T[] list)
		{
			if (list == null)
			{
				return string.Empty;
			}
			int c = list.Length;
			StringBuilder sb = new StringBuilder(c * 5);
			for (int i = 0; i < c; i++)
			{
				sb.Append(list[i]);
				if (i != c - 1)
				{
					sb.Append(',');
				}
			}
			return sb.ToString();
		}

		public static int[] ParseIntArray(string s)
		{
			// Same per-piece rule as ParseIntList, but empty input returns null instead of an
			// empty array.
			if (!string.IsNullOrEmpty(s))
			{
				string[] sz = s.Split(',');
				int n = sz.Length;
				int[] r = new int[n];
				for (int i = 0; i < n; i++)
				{
					r[i] = Parse(sz[i], 0);
				}
				return r;
			}
			return null;
		}

		public static Dictionary<int, int> StringToDict(string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				Dictionary<int, int> dict = new Dictionary<int, int>();
				string[] strs = value.Split(',');
				for (int i = 0, imax = strs.Length; i < imax; ++i)
				{
					// Each entry needs exactly one '|': "1|10,2|20" gives {1: 10, 2: 20}, entries
					// like "3" or "3|4|5" are skipped, and unparseable numbers become 0.
					string[] sz = strs[i].Split('|');
					if (sz.Length != 2)
					{
						continue;
					}
					int k = Parse(sz[0], 0);
					int v = Parse(sz[1], 0);
					// The first occurrence of a key wins; later duplicates are ignored instead of
					// throwing from Add.
					if (!dict.ContainsKey(k))
					{
						dict.Add(k, v);
					}
				}
				return dict;
			}
			return null;
		}

		public static string ArrayToStringDefault(int[] list)
		{
			if (list == null)
			{
				return string.Empty;
			}
			int c = list.Length;
			StringBuilder sb = new StringBuilder(c * 5);
			for (int i = 0; i < c; i++)
			{
				int d = list[i];
				// Zeros are left out, treating 0 as no value; StringToIntArrayDefault reads this
				// form back.
				if (d != 0)
				{
					sb.Append(d);
					if (i != c - 1)
					{
						sb.Append(',');
					}
				}
			}
			return sb.ToString();
		}

		public static int[] StringToIntArrayDefault(string s)
		{
			if (!string.IsNullOrEmpty(s))
			{
				string[] sz = s.Split(',');
				int n = sz.Length;
				int[] r = new int[n];
				int j = 0;
				for (int i = 0; i < n; i++)
				{
					string x = sz[i];
					// A literal "0" and any piece that parses to 0, including unparseable text,
					// are dropped and the rest compacted: "3,0,x,5" gives [3, 5].
					if (x != "0")
					{
						int d = Parse(x, 0);
						if (d != 0)
						{
							r[j++] = d;
						}
					}
				}
				// When nothing survives the result is null, not an empty array; otherwise the
				// array is trimmed to the j kept values.
				if (j == 0)
				{
					return null;
				}
				Array.Resize(ref r, j);
				return r;
			}
			return null;
		}

		public static string[] ParseStringArray(string values)
		{
			return values.Split(',');
		}

		public static string ArrayToString(string[] values)
		{
			if (values == null)
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder(values.Length * 5);
			for (int i = 0; i < values.Length; i++)
			{
				sb.Append(values[i]);
				if (i < values.Length - 1)
				{
					sb.Append(',');
				}
			}
			return sb.ToString();
		}

		public static string ColorToString(Color32 c)
		{
			// Writes the ColorUtils.ARGB value in decimal; StringToColor reads it back through the
			// uint Parse, which also takes a "0x" prefix and falls back to 0.
			return ColorUtils.ARGB(c).ToString();
		}

		public static Color32 StringToColor(string color)
		{
			return ColorUtils.ARGB(Parse(color, 0u));
		}

		public static string ColorToHexString(Color32 c)
		{
			// "x" gives lowercase hex with no prefix, the form ParseHex accepts in
			// HexStringToColor.
			return ColorUtils.ARGB(c).ToString("x");
		}

		public static Color32 HexStringToColor(string color)
		{
			return ColorUtils.ARGB(ParseHex(color, 0u));
		}

		public static string Vector2ToString(Vector2 v2)
		{
			return string.Format("{0},{1}", v2.x, v2.y);
		}

		[IDTag(1)]
		public static Vector2 StringToVector2(string v2)
		{
			return StringToVector2(v2, Vector2.zero);
		}

		[IDTag(0)]
		public static Vector2 StringToVector2(string v2, Vector2 defaultValue)
		{
			if (string.IsNullOrEmpty(v2))
			{
				return defaultValue;
			}
			string[] sz = v2.Split(',');
			if (sz.Length < 2)
			{
				return defaultValue;
			}

			// A bad part becomes 0, not the matching component of defaultValue, which covers only
			// empty input or fewer than two parts.
			return new Vector2(Parse(sz[0], 0f), Parse(sz[1], 0f));
		}

		public static string Vector3ToString(Vector3 v3)
		{
			return string.Format("{0},{1},{2}", v3.x, v3.y, v3.z);
		}

		[IDTag(0)]
		public static Vector3 StringToVector3(string v3)
		{
			if (string.IsNullOrEmpty(v3))
			{
				return Vector3.zero;
			}
			string[] sz = v3.Split(',');
			if (sz.Length < 3)
			{
				return Vector3.zero;
			}
			// Empty input or fewer than three parts give Vector3.zero; a bad part also becomes 0.
			return new Vector3(Parse(sz[0], 0f), Parse(sz[1], 0f), Parse(sz[2], 0f));
		}

		[IDTag(1)]
		public static Vector3 StringToVector3(string v3, Vector3 defVal)
		{
			if (string.IsNullOrEmpty(v3))
			{
				return defVal;
			}

			string[] sz = v3.Split(',');
			if (sz.Length < 3)
			{
				return defVal;
			}

			// A bad part becomes 0; defVal covers only empty input or fewer than three parts.
			return new Vector3(
				Parse(sz[0], 0f),
				Parse(sz[1], 0f),
				Parse(sz[2], 0f));
		}

		public static Quaternion EulerStringToQuaternion(string q)
		{
			if (string.IsNullOrEmpty(q))
			{
				return Quaternion.identity;
			}
			string[] sz = q.Split(',');
			if (sz.Length < 3)
			{
				return Quaternion.identity;
			}
			// The parts are Euler angles in degrees for Quaternion.Euler; fewer than three give
			// identity.
			return Quaternion.Euler(Parse(sz[0], 0f), Parse(sz[1], 0f), Parse(sz[2], 0f));
		}

		public static string QuaternionToEulerString(Quaternion q)
		{
			// Unity reports eulerAngles in the 0 to 360 range, so a round trip can change the
			// numbers, e.g. -90 comes back as 270, while the rotation is the same.
			Vector3 eularAngles = q.eulerAngles;
			return string.Format("{0},{1},{2}", eularAngles.x, eularAngles.y, eularAngles.z);
		}

		public static Quaternion StringToQuaternion(string q)
		{
			if (string.IsNullOrEmpty(q))
			{
				return Quaternion.identity;
			}
			string[] sz = q.Split(',');
			if (sz.Length < 4)
			{
				return Quaternion.identity;
			}
			// The parts are raw x, y, z, w components passed to the constructor without
			// normalising; fewer than four give identity.
			return new Quaternion(Parse(sz[0], 0f), Parse(sz[1], 0f), Parse(sz[2], 0f), Parse(sz[3], 0f));
		}

		public static string QuaternionToString(Quaternion q)
		{
			return string.Format("{0},{1},{2},{3}", q.x, q.y, q.z, q.w);
		}

		public static List<T> ArrayToList<T>(T[] a)
		{
			return a != null ? new List<T>(a) : null;
		}

		public static List<T> ArrayToList<T>(List<T> list, T[] a)
		{
			// A null list gets a fresh copy of a; otherwise a is appended in place and the same
			// list instance is returned.
			if (list == null)
			{
				return a != null ? new List<T>(a) : null;
			}
			list.AddRange(a);
			return list;
		}

		public static T GetValue<T>(Dictionary<string, T> map, string name)
		{
			T v;
			// A missing key gives default(T), such as 0 or null; the next overload lets the caller
			// choose the fallback.
			return map.TryGetValue(name, out v) ? v : default(T);
		}

		public static T GetValue<T>(Dictionary<string, T> map, string name, T defaultValue)
		{
			T v;
			return map.TryGetValue(name, out v) ? v : defaultValue;
		}
	}
}
