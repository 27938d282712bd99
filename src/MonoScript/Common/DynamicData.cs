/*
 * Each DynamicData holds four separate parameter tables, one per value type: float, int, object
 * and string. Each table is created on its first access and then kept. Later reads return that
 * same instance, so callers share what any of them stores. Tables that are never read are never
 * allocated.
 */
namespace MonoScript.Common
{
    /// <summary>
    /// 动态数据类
    /// </summary>
    public class DynamicData
    {
        /// <summary>
        /// These stay null until the matching property getter runs. Read them only through the
        /// properties.
        /// </summary>
        private DynamicParam<float> _floatParams;
        private DynamicParam<int> _intParams;
        private DynamicParam<object> _objParams;
        private DynamicParam<string> _strParams;

        /// <summary>
        /// 浮点数参数表
        /// </summary>
        public DynamicParam<float> floatParams
        {
            get
            {
                // The same lazy-creation pattern is repeated for each of the four tables. Once
                // created, a table is never replaced or cleared here.
                if (_floatParams == null)
                {
                    _floatParams = new DynamicParam<float>();
                }
                return _floatParams;
            }
        }

        /// <summary>
        /// 整数参数类
        /// </summary>
        public DynamicParam<int> intParams
        {
            get
            {
                if (_intParams == null)
                {
                    _intParams = new DynamicParam<int>();
                }
                return _intParams;
            }
        }

        /// <summary>
        /// 对象参数表
        /// </summary>
        public DynamicParam<object> objParams
        {
            get
            {
                if (_objParams == null)
                {
                    _objParams = new DynamicParam<object>();
                }
                return _objParams;
            }
        }

        /// <summary>
        /// 字符串参数表
        /// </summary>
        public DynamicParam<string> strParams
        {
            get
            {
                if (_strParams == null)
                {
                    _strParams = new DynamicParam<string>();
                }
                return _strParams;
            }
        }
    }
}
