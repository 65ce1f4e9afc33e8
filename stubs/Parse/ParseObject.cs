// Stand-in for the Parse SDK's ParseObject (the Parse SDK is not on these machines): a named class of fields kept in a dictionary, saved to and deleted from the in-process store (ParseStore).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();

        public ParseObject(string className) { ClassName = className; }

        public string ClassName { get; private set; }
        public string ObjectId { get; set; }
        /// <summary>False for a pointer that has not been fetched: it has an id and no fields yet.</summary>
        public bool IsDataAvailable { get; private set; } = true;
        public ICollection<string> Keys { get { return m_fields.Keys; } }

        public object this[string key] { get { return m_fields[key]; } set { m_fields[key] = value; } }
        public bool ContainsKey(string key) { return m_fields.ContainsKey(key); }
        public T Get<T>(string key) { object v = m_fields[key]; return v is T t ? t : (T)System.Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>A reference to an existing object by its id, without its fields.</summary>
        public static ParseObject CreateWithoutData(string className, string objectId)
        {
            return new ParseObject(className) { ObjectId = objectId, IsDataAvailable = false };
        }

        /// <summary>Writes the fields set on this object over the stored ones; a new object gets its id.</summary>
        public virtual Task SaveAsync()
        {
            ObjectId = ParseStore.Save(ClassName, ObjectId, m_fields);
            IsDataAvailable = true;
            return Task.CompletedTask;
        }

        public Task DeleteAsync()
        {
            if (!ParseStore.Delete(ClassName, ObjectId))
            {
                return Task.FromException(new ParseException(ParseException.ErrorCode.ObjectNotFound, "Object not found."));
            }
            return Task.CompletedTask;
        }

        /// <summary>Fills the fields from the store, as the server sends them (hidden fields, named with a leading '_', left out).</summary>
        internal void Fill(string objectId, IDictionary<string, object> fields)
        {
            ObjectId = objectId;
            m_fields.Clear();
            foreach (var field in fields)
            {
                if (!field.Key.StartsWith("_"))
                {
                    m_fields[field.Key] = field.Value;
                }
            }
            IsDataAvailable = true;
        }
    }
}
