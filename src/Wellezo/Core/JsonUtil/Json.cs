/*
 * Turns JSON text into plain objects that callers index by key, such as the dictionaries
 * CollectionsUtil reads. Deserialize parses the text, and ToObject walks the tree recursively,
 * building new dictionaries and lists. The result keeps no reference to the parsed document, which
 * is disposed before Deserialize returns.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Wellezo.Core.JsonUtil
{
    public static class Json
    {
        /// <summary>
        /// Parses JSON text: an object as Dictionary&lt;string, object&gt;, an array as List&lt;object&gt;,
        /// then strings, numbers (long where whole, else double), booleans and null.
        /// </summary>
        public static object Deserialize(string json)
        {
            // Invalid JSON makes Parse throw JsonException, and nothing here catches it.
            using (var document = JsonDocument.Parse(json))
            {
                return ToObject(document.RootElement);
            }
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    // If a property name repeats, the last value wins, because the indexer
                    // overwrites.
                    foreach (var property in element.EnumerateObject())
                        dictionary[property.Name] = ToObject(property.Value);
                    return dictionary;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    // 42 becomes long 42; 2.5, or a whole number beyond the long range, becomes
                    // double.
                    return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
