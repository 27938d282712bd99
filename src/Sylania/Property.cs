/*
 * Holds one float value with an id and raises change notifications when a set alters it. An
 * optional validator receives the old and proposed values and returns the value to store. When the
 * stored value changes, ValueChanged fires first and then the owning Properties is told, each with
 * the old and new values.
 */
using System;
namespace Sylania
{
    /// <summary>
    ///   <para>统一的属性访问接口,可以绑定属性改变事件</para>
    /// </summary>
    public class Property
    {
        public Action<int, float, float> ValueChanged;

        private Properties _owner;

        /// <summary>
        /// Called as validator(old, proposed). A clamp to 0..100 turns a set of 150 from 80 into
        /// 100 and reports (80, 100).
        /// </summary>
        private Func<float, float, float> _validator;

        private int _id;
        private float _value;

        public Property(Properties owner, int id, float value)
        {
            _owner = owner;
            _id = id;
            _value = value;
        }

        public void SetValidator(Func<float, float, float> validator)
        {
            _validator = validator;
        }

        public int id
        {
            get
            {
                return _id;
            }
        }

        public float value
        {
            get
            {
                return _value;
            }
            set
            {
                // An equal value exits at once, without calling the validator or any listener. The
                // comparison is exact, not within an epsilon.
                if (_value != value)
                {
                    var oldValue = _value;
                    if (_validator != null)
                    {
                        value = _validator(oldValue, value);
                        // A validator that returns the old value cancels the set with no events.
                        if (_value != value)
                        {
                            _value = value;
                            if (ValueChanged != null)
                            {
                                ValueChanged(_id, oldValue, _value);
                            }
                            // _owner may be null for a property built outside Properties; then
                            // only ValueChanged fires.
                            if (_owner != null)
                            {
                                _owner.OnPropertyChanged(_id, oldValue, _value);
                            }
                        }
                    }
                    else
                    {
                        _value = value;
                        if (ValueChanged != null)
                        {
                            ValueChanged(_id, oldValue, _value);
                        }
                        if (_owner != null)
                        {
                            _owner.OnPropertyChanged(_id, oldValue, _value);
                        }
                    }
                }
            }
        }
    }
}
