// Stand-in for Prism's navigation and dialog parameters: a keyed bag of values with typed reads.
using System.Collections;
using System.Collections.Generic;

namespace Prism.Common
{
    public interface IParameters
    {
        bool ContainsKey(string key);

        T GetValue<T>(string key);

        bool TryGetValue<T>(string key, out T value);
    }

    public abstract class ParametersBase : IParameters, IEnumerable
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void Add(string key, object value) => _values[key] = value;

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public T GetValue<T>(string key)
        {
            TryGetValue(key, out T value);
            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            // Only a value already of type T is found; unlike Prism, this stub does no type
            // conversion.
            var found = _values.TryGetValue(key, out var raw) && raw is T;
            value = found ? (T)raw : default;
            return found;
        }

        IEnumerator IEnumerable.GetEnumerator() => _values.GetEnumerator();
    }
}
