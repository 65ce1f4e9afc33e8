using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

/// <summary>
/// The data storage over Parse: tables are Parse classes, an object's "uid" is its objectId, and the
/// signed-in ParseUser is the session. Each answer is handed to its callback on the main thread, by a
/// coroutine that waits for the Parse task.
/// </summary>
public class ParseManager : IWManager<ParseManager>, IDataStorageManager
{
    private const string UidKey = "uid";

    private bool m_isInitialized;

    #region IDataStorageManager implementation

    /// <summary>
    /// The signed-in user's id, or null before a sign-in.
    /// </summary>
    public string SessionId
    {
        get { return ParseUser.CurrentUser != null ? ParseUser.CurrentUser.ObjectId : null; }
    }

    /// <summary>
    /// True once Init has set up the Parse client.
    /// </summary>
    public bool IsConnected
    {
        get { return m_isInitialized; }
    }

    public void Init(string serverURL, string appId, string dotNetId)
    {
        ParseClient.Initialize(new ParseClient.Configuration
        {
            ApplicationId = appId,
            WindowsKey = dotNetId,
            Server = serverURL
        });
        m_isInitialized = true;
    }

    public void SignUp(string username, string password, string email, Action<string, string> onComplete)
    {
        ParseUser user = new ParseUser
        {
            Username = username,
            Password = password,
            Email = email
        };
        WhenDone(user.SignUpAsync(),
            () => onComplete.SafeInvoke(user.ObjectId, null),
            error => onComplete.SafeInvoke(null, error));
    }

    public void SignIn(string username, string password, Action<string, string> onComplete)
    {
        Task<ParseUser> logIn = ParseUser.LogInAsync(username, password);
        WhenDone(logIn,
            () => onComplete.SafeInvoke(logIn.Result.ObjectId, null),
            error => onComplete.SafeInvoke(null, error));
    }

    /// <summary>
    /// Signs up, and signs in when the name is already taken; a wrong password then fails as a
    /// sign-in does.
    /// </summary>
    public void SignInOrSignUp(string username, string password, Action<string, string> onComplete)
    {
        ParseUser user = new ParseUser
        {
            Username = username,
            Password = password
        };
        Task signUp = user.SignUpAsync();
        WhenDone(signUp,
            () => onComplete.SafeInvoke(user.ObjectId, null),
            error =>
            {
                ParseException parseError = signUp.Exception.InnerException as ParseException;
                if (parseError != null && parseError.Code == ParseException.ErrorCode.UsernameTaken)
                {
                    SignIn(username, password, onComplete);
                }
                else
                {
                    onComplete.SafeInvoke(null, error);
                }
            });
    }

    public void GetObject(string tableName, string objectId, Action<IDictionary<string, object>, string> onComplete)
    {
        Task<ParseObject> get = new ParseQuery<ParseObject>(tableName).GetAsync(objectId);
        WhenDone(get,
            () => onComplete.SafeInvoke(ToDictionary(get.Result), null),
            error => onComplete.SafeInvoke(null, error));
    }

    /// <summary>
    /// A dictionary without a "uid" (or with an empty one) makes a new object; otherwise its fields
    /// are written over the stored object's. The callback gets the object with its "uid".
    /// </summary>
    public void SaveObject(IDictionary<string, object> targetObject, string tableName, Action<IDictionary<string, object>, string> onComplete)
    {
        ParseObject parseObject = ToParseObject(targetObject, tableName);
        WhenDone(parseObject.SaveAsync(),
            () => onComplete.SafeInvoke(ToDictionary(parseObject), null),
            error => onComplete.SafeInvoke(null, error));
    }

    public void GetObjectsWithFilter(string tableName, IDictionary<string, object> filter, Action<IList<IDictionary<string, object>>, string> onComplete)
    {
        GetObjectsWithFilter(tableName, filter, new List<string>(), onComplete);
    }

    /// <summary>
    /// The filter's pairs must all be equal ("uid" is the object id); each relation names a pointer
    /// field that comes back as the dictionary of the object it points to.
    /// </summary>
    public void GetObjectsWithFilter(string tableName, IDictionary<string, object> filter, IList<string> relations, Action<IList<IDictionary<string, object>>, string> onComplete)
    {
        Task<IEnumerable<ParseObject>> find = BuildQuery(tableName, filter, relations).FindAsync();
        WhenDone(find,
            () => onComplete.SafeInvoke(find.Result.Select(o => ToDictionary(o)).ToList(), null),
            error => onComplete.SafeInvoke(null, error));
    }

    public void GetObjectWithFilter(string tableName, IDictionary<string, object> filter, Action<IDictionary<string, object>, string> onComplete)
    {
        GetObjectWithFilter(tableName, filter, new List<string>(), onComplete);
    }

    /// <summary>
    /// The first match; no match is an error.
    /// </summary>
    public void GetObjectWithFilter(string tableName, IDictionary<string, object> filter, IList<string> relations, Action<IDictionary<string, object>, string> onComplete)
    {
        Task<ParseObject> first = BuildQuery(tableName, filter, relations).FirstAsync();
        WhenDone(first,
            () => onComplete.SafeInvoke(ToDictionary(first.Result), null),
            error => onComplete.SafeInvoke(null, error));
    }

    /// <summary>
    /// Deletes the object named by the dictionary's "uid".
    /// </summary>
    public void DeleteObject(IDictionary<string, object> targetObject, string tableName, Action<string> onComplete)
    {
        ParseObject parseObject = ToParseObject(targetObject, tableName);
        WhenDone(parseObject.DeleteAsync(),
            () => onComplete.SafeInvoke(null),
            error => onComplete.SafeInvoke(error));
    }

    public void PerformCustomActionWithSingleParseObjectResult(string actionName, IDictionary<string, object> parameters, Action<IDictionary<string, object>> onSuccess, Action<string> onFail)
    {
        Task<ParseObject> call = ParseCloud.CallFunctionAsync<ParseObject>(actionName, parameters);
        WhenDone(call, () => onSuccess.SafeInvoke(ToDictionary(call.Result)), onFail);
    }

    public void PerformCustomActionWithSingleDictionaryResult(string actionName, IDictionary<string, object> parameters, Action<IDictionary<string, object>> onSuccess, Action<string> onFail)
    {
        Task<IDictionary<string, object>> call = ParseCloud.CallFunctionAsync<IDictionary<string, object>>(actionName, parameters);
        WhenDone(call, () => onSuccess.SafeInvoke(call.Result), onFail);
    }

    public void PerformCustomActionWithMultipleParseObjectResults(string actionName, IDictionary<string, object> parameters, Action<IList<IDictionary<string, object>>> onSuccess, Action<string> onFail)
    {
        Task<IList<ParseObject>> call = ParseCloud.CallFunctionAsync<IList<ParseObject>>(actionName, parameters);
        WhenDone(call, () => onSuccess.SafeInvoke(call.Result.Select(o => ToDictionary(o)).ToList()), onFail);
    }

    public void PerformCustomActionWithMultipleDictionaryResults(string actionName, IDictionary<string, object> parameters, Action<IList<IDictionary<string, object>>> onSuccess, Action<string> onFail)
    {
        Task<IList<IDictionary<string, object>>> call = ParseCloud.CallFunctionAsync<IList<IDictionary<string, object>>>(actionName, parameters);
        WhenDone(call, () => onSuccess.SafeInvoke(call.Result), onFail);
    }

    #endregion

    private ParseQuery<ParseObject> BuildQuery(string tableName, IDictionary<string, object> filter, IList<string> relations)
    {
        ParseQuery<ParseObject> query = new ParseQuery<ParseObject>(tableName);
        foreach (KeyValuePair<string, object> condition in filter)
        {
            query = query.WhereEqualTo(condition.Key == UidKey ? "objectId" : condition.Key, condition.Value);
        }
        foreach (string relation in relations)
        {
            query = query.Include(relation);
        }
        return query;
    }

    private static ParseObject ToParseObject(IDictionary<string, object> source, string tableName)
    {
        string uid = source.ContainsKey(UidKey) ? source[UidKey] as string : null;
        ParseObject result = string.IsNullOrEmpty(uid) ? new ParseObject(tableName) : ParseObject.CreateWithoutData(tableName, uid);
        foreach (KeyValuePair<string, object> field in source)
        {
            if (field.Key != UidKey)
            {
                result[field.Key] = field.Value;
            }
        }
        return result;
    }

    /// <summary>
    /// The object's fields with its id as "uid"; a fetched pointer becomes its object's dictionary, an
    /// unfetched one its id.
    /// </summary>
    private static IDictionary<string, object> ToDictionary(ParseObject source)
    {
        IDictionary<string, object> result = new Dictionary<string, object>();
        result.Add(UidKey, source.ObjectId);
        foreach (string key in source.Keys)
        {
            result[key] = ToValue(source[key]);
        }
        return result;
    }

    private static object ToValue(object value)
    {
        ParseObject parseObject = value as ParseObject;
        if (parseObject != null)
        {
            return parseObject.IsDataAvailable ? (object)ToDictionary(parseObject) : parseObject.ObjectId;
        }
        IList list = value as IList;
        if (list != null)
        {
            return list.Cast<object>().Select(ToValue).ToList();
        }
        return value;
    }

    private void WhenDone(Task task, Action onSuccess, Action<string> onFail)
    {
        // The runner outlives the scene: a level scene's calls reach the menu's manager.
        CoroutineRunner.Instance.StartCoroutine(WaitForTask(task, onSuccess, onFail));
    }

    private IEnumerator WaitForTask(Task task, Action onSuccess, Action<string> onFail)
    {
        while (!task.IsCompleted)
        {
            yield return null;
        }

        if (task.IsFaulted || task.IsCanceled)
        {
            Exception error = task.Exception != null ? task.Exception.InnerException ?? task.Exception : null;
            onFail.SafeInvoke(error != null ? error.Message : "The request was cancelled.");
        }
        else
        {
            onSuccess();
        }
    }
}
