/*
 * Splits slash-separated paths at the last '/' and creates missing directories, turning any
 * exception during creation into a false result instead of throwing.
 */
using System;
using System.IO;

namespace Sylania
{
	public static class DirectoryUtils
	{
		/// <summary>
		/// 获取文件所在的目录.
		/// </summary>
		public static string GetFileDirectory(string filename)
		{
			int i = filename.LastIndexOf('/');
			// With no '/', the whole name is returned, so "a.txt" yields "a.txt" while "a/b.txt"
			// yields "a".
			return i < 0 ? filename : filename.Substring(0, i);
		}

		/// <summary>
		/// 为文件名创建目录.
		/// </summary>
		public static bool CreateDirectoryForFile(string filename)
		{
			try
			{
				int i = filename.LastIndexOf('/');
				if (i >= 0)
				{
					string dir = filename.Substring(0, i);
					if (!Directory.Exists(dir))
					{
						Directory.CreateDirectory(dir);
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 创建目录.
		/// </summary>
		public static bool CreateDirectory(string path)
		{
			try
			{
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
