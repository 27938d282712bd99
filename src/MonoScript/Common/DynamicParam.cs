/*
 * Stores values by string name; setting a name again overwrites it, and an unknown name reads back
 * as the type's default.
 */
using System.Collections.Generic;

// 动态参数
namespace MonoScript.Common
{
	public class DynamicParam<T>
	{
		public DynamicParam() { }

		public void setParam(string name, T value)
		{
			_dicDatas [name] = value;
		}

		public T getParam(string name)
		{
			T data;
			data = default(T);
			_dicDatas.TryGetValue (name, out data);
			return data;
		}

		private Dictionary<string, T> _dicDatas = new Dictionary<string, T>();
	}
}
