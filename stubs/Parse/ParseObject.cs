// Stand-in for the Parse SDK's ParseObject (the Parse SDK is not on these machines): a named class of fields kept in a dictionary.
using System.Collections.Generic;

namespace Parse
{
    public class ParseObject
    {
        readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();

        public ParseObject(string className) { ClassName = className; }

        public string ClassName { get; private set; }
        public string ObjectId { get; set; }

        public object this[string key] { get { return m_fields[key]; } set { m_fields[key] = value; } }
        public bool ContainsKey(string key) { return m_fields.ContainsKey(key); }
        public T Get<T>(string key) { object v = m_fields[key]; return v is T t ? t : (T)System.Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
    }
}
