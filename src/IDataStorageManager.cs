/*
 * Declares a callback-based contract for a remote data store: setup, account creation and sign-in,
 * reading, saving and deleting records by table name, filtered queries, and named server-side
 * actions. Records travel as string-keyed dictionaries or lists of them. Every method returns
 * void, so any result arrives through a callback, which receives an error string alongside or
 * instead of the data.
 */
using System;

using System.Collections.Generic;

public interface IDataStorageManager
{
    /// <summary>
    /// Read-only here, since the interface gives no way to set it.
    /// </summary>
    string SessionId { get; }
    bool IsConnected { get; }
	
    /// <summary>
    /// Takes the endpoint and identifiers as plain strings and, unlike the other operations, has no
    /// callback to report success or failure.
    /// </summary>
    void Init (string serverURL, string appId, string dotNetId);

    // account manipulation
    void SignUp (string username, string password, string email, Action<string, string> onComplete); // onComplete(userId, error)
    void SignIn (string username, string password, Action<string, string> onComplete); // onComplete(userId, error)
    /// <summary>
    /// One call covering both account paths above, with the same callback shape.
    /// </summary>
    void SignInOrSignUp (string username, string password, Action<string, string> onComplete); // onComplete(userId, error)

    // typical data manipulation
    void GetObject (string tableName, string objectId, Action<IDictionary<string, object>, string> onComplete); // onComplete(object, error)
    void SaveObject (IDictionary<string, object> targetObject, string tableName, Action<IDictionary<string, object>, string> onComplete); // onComplete(object, error)

    // query
    void GetObjectsWithFilter (string tableName, IDictionary<string, object> filter, Action<IList<IDictionary<string, object>>, string> onComplete); // onComplete(list of matched IDictionaries, error)
    /// <summary>
    /// This overload also takes a list of strings named relations; the result shape is unchanged.
    /// </summary>
    void GetObjectsWithFilter (string tableName, IDictionary<string, object> filter, IList<string> relations, Action<IList<IDictionary<string, object>>, string> onComplete); // onComplete(list of matched IDictionaries, error)
    /// <summary>
    /// Singular counterpart of the query overloads, passing one dictionary to the callback instead
    /// of a list.
    /// </summary>
    void GetObjectWithFilter (string tableName, IDictionary<string, object> filter, Action<IDictionary<string, object>, string> onComplete); // onComplete(object, error)
    void GetObjectWithFilter (string tableName, IDictionary<string, object> filter, IList<string> relations, Action<IDictionary<string, object>, string> onComplete); // onComplete(object, error)

    // delete
    void DeleteObject (IDictionary<string, object> targetObject, string tableName, Action<string> onComplete); // onComplete(error)

    // execute logic code on server
    void PerformCustomActionWithSingleParseObjectResult(string actionName, IDictionary<string, object> parameters, Action<IDictionary<string, object>> onSuccess, Action<string> onFail);
    /// <summary>
    /// These four custom-action methods split the outcome into separate success and failure
    /// callbacks. Two pairs share identical delegate types, so callers choose between them by name,
    /// not by signature.
    /// </summary>
    void PerformCustomActionWithSingleDictionaryResult(string actionName, IDictionary<string, object> parameters, Action<IDictionary<string, object>> onSuccess, Action<string> onFail);   
    void PerformCustomActionWithMultipleParseObjectResults(string actionName, IDictionary<string, object> parameters, Action<IList<IDictionary<string, object>>> onSuccess, Action<string> onFail);
    void PerformCustomActionWithMultipleDictionaryResults(string actionName, IDictionary<string, object> parameters, Action<IList<IDictionary<string, object>>> onSuccess, Action<string> onFail);
}
