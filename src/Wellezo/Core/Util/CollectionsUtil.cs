using System;
using System.Collections.Generic;
using System.Globalization;

namespace Wellezo.Core.Util
{
    public static class CollectionsUtil
    {
        /// <summary>
        /// The value under key as a string, or null where the key is absent or its value is null.
        /// </summary>
        public static string GetString(IDictionary<string, object> dictionary, string key)
        {
            object value;
            if (!dictionary.TryGetValue(key, out value) || value == null)
                return null;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// As GetString, but throws KeyNotFoundException where the key is absent.
        /// </summary>
        public static string GetStringOrThrow(IDictionary<string, object> dictionary, string key)
        {
            if (!dictionary.ContainsKey(key))
                throw new KeyNotFoundException("Key not found: " + key);
            return GetString(dictionary, key);
        }
    }
}
