// Stand-in for the Parse SDK's ParseQuery<T>: equality conditions and included pointers, answered from the in-process store (ParseStore).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    /// <summary>
    /// Answers queries from ParseStore on this device rather than from the server. Each stored
    /// object of the class is tested against every equality condition.
    /// </summary>
    public class ParseQuery<T> where T : ParseObject
    {
        readonly string m_className;
        readonly List<KeyValuePair<string, object>> m_conditions = new List<KeyValuePair<string, object>>();
        readonly List<string> m_includes = new List<string>();

        public ParseQuery(string className)
        {
            m_className = className;
        }

        ParseQuery(ParseQuery<T> source) : this(source.m_className)
        {
            m_conditions.AddRange(source.m_conditions);
            m_includes.AddRange(source.m_includes);
        }

        /// <summary>"objectId" matches the object's id.</summary>
        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            var query = new ParseQuery<T>(this);
            query.m_conditions.Add(new KeyValuePair<string, object>(key, value));
            return query;
        }

        /// <summary>The pointer under the key comes back fetched, with its fields.</summary>
        public ParseQuery<T> Include(string key)
        {
            var query = new ParseQuery<T>(this);
            query.m_includes.Add(key);
            return query;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return Task.FromResult(Find());
        }

        public Task<T> FirstAsync()
        {
            T first = Find().FirstOrDefault();
            return first != null ? Task.FromResult(first) : Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
        }

        public Task<T> GetAsync(string objectId)
        {
            return WhereEqualTo("objectId", objectId).FirstAsync();
        }

        /// <summary>
        /// Every match is returned, whereas the server limits a query to 100 results by default.
        /// </summary>
        IEnumerable<T> Find()
        {
            var results = new List<T>();
            foreach (var stored in ParseStore.All(m_className))
            {
                if (m_conditions.All(c => c.Key == "objectId" ? stored.Key == (string)c.Value : stored.Value.ContainsKey(c.Key) && ParseStore.ValuesEqual(stored.Value[c.Key], c.Value)))
                {
                    T result = (T)(m_className == "_User" ? new ParseUser() : new ParseObject(m_className));
                    result.Fill(stored.Key, stored.Value);
                    foreach (string key in m_includes)
                    {
                        ParseObject pointer = result.ContainsKey(key) ? result[key] as ParseObject : null;
                        Dictionary<string, object> fields = pointer != null ? ParseStore.Get(pointer.ClassName, pointer.ObjectId) : null;
                        if (fields != null)
                        {
                            pointer.Fill(pointer.ObjectId, fields);
                        }
                    }
                    results.Add(result);
                }
            }
            return results;
        }
    }
}
