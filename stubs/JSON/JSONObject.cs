// Stand-in for the JSONObject kit's JSONObject (that JSON kit is not on these machines): a parsed JSON node, handing on to System.Text.Json for parsing and printing.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement m_element;

    /// <summary>An array's elements, or an object's values in the order of keys.</summary>
    public List<JSONObject> list = new List<JSONObject>();
    /// <summary>An object's keys; empty for other nodes.</summary>
    public List<string> keys = new List<string>();

    public JSONObject(string json) : this(ParseText(json)) { }

    JSONObject(JsonElement element)
    {
        m_element = element;
        if (element.ValueKind == JsonValueKind.Array)
            foreach (JsonElement e in element.EnumerateArray()) list.Add(new JSONObject(e));
        else if (element.ValueKind == JsonValueKind.Object)
            foreach (JsonProperty p in element.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
    }

    static JsonElement ParseText(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json)) return doc.RootElement.Clone();
    }

    /// <summary>The value under the key, or null when absent.</summary>
    public JSONObject this[string key] { get { int i = keys.IndexOf(key); return i < 0 ? null : list[i]; } }

    /// <summary>The number's value; 0 for other nodes.</summary>
    public float f { get { return m_element.ValueKind == JsonValueKind.Number ? m_element.GetSingle() : 0f; } }

    /// <summary>The node printed as compact JSON.</summary>
    public override string ToString()
    {
        using (var ms = new MemoryStream())
        {
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) m_element.WriteTo(w);
            return System.Text.Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
