// Stand-in for the Parse server's database (the Parse SDK and its server are not on these machines): every class's objects kept in one JSON file under Application.persistentDataPath, read at first use and written on every change; a new store starts with the server's data from StreamingAssets/parse_seed.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Parse
{
    /// <summary>
    /// Keeps the Parse server's database on this device. Each class's objects are held by id in one
    /// dictionary, loaded from the JSON file once for each persistentDataPath and rewritten in full
    /// after every save or delete. Unlike the server's data, none of it is shared with other
    /// devices, so other players' objects are only those that the seed or this device wrote.
    /// </summary>
    internal static class ParseStore
    {
        const string FileName = "parse_store.json";
        /// <summary>The server's data ({"ClassName": [ {field: value, ...}, ... ]}; a row's "objectId" is its id).</summary>
        const string SeedFileName = "parse_seed.json";

        static string s_path;

        internal static string StorePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }
        static Dictionary<string, Dictionary<string, Dictionary<string, object>>> s_classes;
        static readonly System.Random s_random = new System.Random();

        /// <summary>The objects of every class by id; read again when persistentDataPath names another folder.</summary>
        static Dictionary<string, Dictionary<string, Dictionary<string, object>>> Classes
        {
            get
            {
                string path = StorePath;
                if (s_classes == null || s_path != path)
                {
                    s_path = path;
                    s_classes = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
                    if (File.Exists(path))
                    {
                        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                        {
                            foreach (JsonProperty cls in doc.RootElement.EnumerateObject())
                            {
                                var objects = new Dictionary<string, Dictionary<string, object>>();
                                foreach (JsonProperty obj in cls.Value.EnumerateObject())
                                {
                                    objects[obj.Name] = (Dictionary<string, object>)Decode(obj.Value);
                                }
                                s_classes[cls.Name] = objects;
                            }
                        }
                    }
                    else
                    {
                        LoadSeed();
                    }
                }
                return s_classes;
            }
        }

        /// <summary>A new store holds the server's data: each seed row becomes an object of its class.</summary>
        static void LoadSeed()
        {
            string seedPath = Path.Combine(Application.streamingAssetsPath, SeedFileName);
            if (!File.Exists(seedPath))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(seedPath)))
            {
                foreach (JsonProperty cls in doc.RootElement.EnumerateObject())
                {
                    var table = Table(cls.Name);
                    foreach (JsonElement row in cls.Value.EnumerateArray())
                    {
                        var fields = (Dictionary<string, object>)Decode(row);
                        object objectId;
                        string id = fields.TryGetValue("objectId", out objectId) ? (string)objectId : NewId(table);
                        fields.Remove("objectId");
                        table[id] = fields;
                    }
                }
            }
            Write();
        }

        static Dictionary<string, Dictionary<string, object>> Table(string className)
        {
            Dictionary<string, Dictionary<string, object>> table;
            if (!Classes.TryGetValue(className, out table))
            {
                table = new Dictionary<string, Dictionary<string, object>>();
                Classes[className] = table;
            }
            return table;
        }

        /// <summary>A copy of the object's fields, or null when there is no such object.</summary>
        public static Dictionary<string, object> Get(string className, string objectId)
        {
            Dictionary<string, object> fields;
            return objectId != null && Table(className).TryGetValue(objectId, out fields) ? Copy(fields) : null;
        }

        /// <summary>Copies of the objects of a class, with their ids.</summary>
        public static List<KeyValuePair<string, Dictionary<string, object>>> All(string className)
        {
            return Table(className).Select(p => new KeyValuePair<string, Dictionary<string, object>>(p.Key, Copy(p.Value))).ToList();
        }

        /// <summary>Writes the given fields over the object's (a new object when objectId is null) and returns its id.</summary>
        public static string Save(string className, string objectId, IDictionary<string, object> fields)
        {
            // Unlike the server, saving records no creation or update time on the object; only the
            // given fields are written.
            var table = Table(className);
            Dictionary<string, object> stored;
            if (objectId == null || !table.TryGetValue(objectId, out stored))
            {
                objectId = objectId ?? NewId(table);
                stored = new Dictionary<string, object>();
                table[objectId] = stored;
            }
            foreach (var field in fields)
            {
                stored[field.Key] = Decode(Encode(field.Value));
            }
            Write();
            return objectId;
        }

        public static bool Delete(string className, string objectId)
        {
            bool removed = objectId != null && Table(className).Remove(objectId);
            if (removed)
            {
                Write();
            }
            return removed;
        }

        /// <summary>Equality as the server compares: numbers by value, pointers by class and id.</summary>
        public static bool ValuesEqual(object stored, object wanted)
        {
            return Json(stored) == Json(wanted);
        }

        static string Json(object value)
        {
            var node = Encode(value);
            return node == null ? "null" : node.ToJsonString();
        }

        static Dictionary<string, object> Copy(Dictionary<string, object> fields)
        {
            return (Dictionary<string, object>)Decode(Encode(fields));
        }

        static string NewId(Dictionary<string, Dictionary<string, object>> table)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            string id;
            do
            {
                var sb = new StringBuilder();
                for (int i = 0; i < 10; i++)
                {
                    sb.Append(chars[s_random.Next(chars.Length)]);
                }
                id = sb.ToString();
            }
            while (table.ContainsKey(id));
            return id;
        }

        static void Write()
        {
            var root = new Dictionary<string, object>();
            foreach (var cls in s_classes)
            {
                root[cls.Key] = cls.Value.ToDictionary(o => o.Key, o => (object)o.Value);
            }
            File.WriteAllText(s_path, Encode(root).ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        /// <summary>A value in the server's JSON form: dates and pointers as {"__type": ...} objects.</summary>
        static System.Text.Json.Nodes.JsonNode Encode(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string s:
                    return System.Text.Json.Nodes.JsonValue.Create(s);
                case bool b:
                    return System.Text.Json.Nodes.JsonValue.Create(b);
                case DateTime d:
                    return new System.Text.Json.Nodes.JsonObject { ["__type"] = "Date", ["iso"] = d.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) };
                case ParseObject o:
                    return new System.Text.Json.Nodes.JsonObject { ["__type"] = "Pointer", ["className"] = o.ClassName, ["objectId"] = o.ObjectId };
                case IDictionary<string, object> dict:
                    var obj = new System.Text.Json.Nodes.JsonObject();
                    foreach (var p in dict)
                    {
                        obj[p.Key] = Encode(p.Value);
                    }
                    return obj;
                case IEnumerable list:
                    var array = new System.Text.Json.Nodes.JsonArray();
                    foreach (object item in list)
                    {
                        array.Add(Encode(item));
                    }
                    return array;
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _:
                    return System.Text.Json.Nodes.JsonValue.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                case float _: case double _: case decimal _:
                    double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    return number == Math.Floor(number) && Math.Abs(number) < 1e15 ? System.Text.Json.Nodes.JsonValue.Create((long)number) : System.Text.Json.Nodes.JsonValue.Create(number);
                default:
                    throw new ArgumentException("Unable to encode objects of type " + value.GetType());
            }
        }

        /// <summary>Integers come back as long and other numbers as double, as the SDK decodes them.</summary>
        static object Decode(System.Text.Json.Nodes.JsonNode node)
        {
            return node == null ? null : Decode(JsonDocument.Parse(node.ToJsonString()).RootElement);
        }

        static object Decode(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Number:
                    long l;
                    return element.TryGetInt64(out l) ? (object)l : element.GetDouble();
                case JsonValueKind.Array:
                    return element.EnumerateArray().Select(Decode).ToList();
                case JsonValueKind.Object:
                    JsonElement type;
                    if (element.TryGetProperty("__type", out type))
                    {
                        if (type.GetString() == "Date")
                        {
                            return DateTime.Parse(element.GetProperty("iso").GetString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                        }
                        if (type.GetString() == "Pointer")
                        {
                            return ParseObject.CreateWithoutData(element.GetProperty("className").GetString(), element.GetProperty("objectId").GetString());
                        }
                    }
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        dict[p.Name] = Decode(p.Value);
                    }
                    return dict;
                default:
                    return null;
            }
        }
    }
}
