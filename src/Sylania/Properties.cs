/*
 * Stores float-valued Property objects in a list indexed by integer key, creating one with value 0
 * the first time a key is asked for. Each Property reports its changes back through
 * OnPropertyChanged, which raises PropertyChanged, so one subscriber can watch every key.
 * AddValue, SetValue and GetValue all go through GetProperty.
 */
using System.Collections.Generic;

namespace Sylania
{
    public class Properties
    {
        public delegate void PropertyChangedHandler(int id, float oldValue, float newValue);

        public Properties.PropertyChangedHandler PropertyChanged;

        private List<Property> _ftable;
        
        public Properties(int fCapacity)
        {
            _ftable = new List<Property>(fCapacity);
        }

        public int count
        {
            get
            {
                return _ftable.Count;
            }
        }

        public void Clear()
        {
            _ftable.Clear();
        }

        public void OnPropertyChanged(int key, float oldValue, float newValue)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(key, oldValue, newValue);
            }
        }

        public Property GetProperty(int key)
        {
            // Pads the list with nulls up to the key, so key 5 on an empty table adds six entries
            // and fills only index 5. A negative key fails at the indexer below.
            while (_ftable.Count <= key)
            {
                _ftable.Add(null);
            }
            Property property = _ftable[key];
            if (property == null)
            {
                // GetValue also comes through here, so reading a key never seen before still
                // creates and stores a property.
                property = new Property(this, key, 0f);
                _ftable[key] = property;
            }
            return property;
        }

        /// <summary>
        /// 先取后加val再设置,返回新值
        /// </summary>
        public float AddValue(int id, float val)
        {
            var prop = GetProperty(id);
            // Goes through the value setter, so the validator and change events apply. The
            // returned value is whatever was stored, which may differ from old plus val.
            prop.value = prop.value + val;
            return prop.value;
        }
        /// <summary>
        /// 设置返回新值
        /// </summary>
        public float SetValue(int id, float val)
        {
            var prop = GetProperty(id);
            // The assignment expression yields val itself. If a validator stores something else,
            // the returned number differs from what GetValue reads.
            return prop.value = val;
        }
        /// <summary>
        /// 取值
        /// </summary>
        public float GetValue(int id)
        {
            var prop = GetProperty(id);
            return prop.value;
        }
    }
}
