// Stand-in for MiniJSON (ANMiniJSON.Json): objects as Dictionary<string, object>, arrays as List<object>,
// numbers as long or double; the reading and writing itself is handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ANMiniJSON
{
    public static class Json
    {
        // Null for text that is not one whole JSON value.
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json))) {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    JToken token = JToken.ReadFrom(reader);
                    if (reader.Read()) return null;
                    return FromToken(token);
                }
            } catch (JsonException) {
                return null;
            }
        }

        // A value that is not null, a string, a bool, a number, a dictionary or a list is written as its ToString().
        public static string Serialize(object obj)
        {
            return ToToken(obj).ToString(Formatting.None);
        }

        static object FromToken(JToken token)
        {
            if (token is JObject) {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                foreach (JProperty property in ((JObject)token).Properties())
                    dict[property.Name] = FromToken(property.Value);
                return dict;
            }
            if (token is JArray) {
                List<object> list = new List<object>();
                foreach (JToken item in (JArray)token) list.Add(FromToken(item));
                return list;
            }
            object value = ((JValue)token).Value;
            if (value is long || value is double || value is string || value is bool || value == null) return value;
            // An integer too big for a long.
            return Convert.ToDouble(value);
        }

        static JToken ToToken(object obj)
        {
            if (obj == null) return JValue.CreateNull();
            if (obj is string || obj is bool) return new JValue(obj);
            if (obj is char) return new JValue(obj.ToString());
            if (obj is sbyte || obj is byte || obj is short || obj is ushort || obj is int || obj is uint
                || obj is long || obj is ulong || obj is float || obj is double || obj is decimal)
                return new JValue(obj);
            if (obj is IDictionary) {
                JObject jobject = new JObject();
                foreach (DictionaryEntry entry in (IDictionary)obj)
                    jobject[entry.Key.ToString()] = ToToken(entry.Value);
                return jobject;
            }
            if (obj is IList) {
                JArray array = new JArray();
                foreach (object item in (IList)obj) array.Add(ToToken(item));
                return array;
            }
            return new JValue(obj.ToString());
        }
    }
}
