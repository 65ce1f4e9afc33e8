// Stand-in for the Facebook SDK for Unity's FB facade and its login and graph results (the SDK is not on these machines, and there is no network): sign-in gives a local user with an id and a name.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET
    }

    public interface ILoginResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public static class FB
    {
        /// <summary>The local user that signing in gives: a fixed name of its own, not the machine's account.</summary>
        public static string LocalUserId = "100000000000001";
        public static string LocalUserName = "Local Knight";

        static bool s_isInitialized;
        static bool s_isLoggedIn;

        public static void Init(InitDelegate onInitComplete = null)
        {
            s_isInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!s_isInitialized)
                throw new InvalidOperationException("FB.Init() has not been called");
            s_isLoggedIn = true;
            callback(new Result(null, null));
        }

        /// <summary>Answers "/me" queries (fields id and name) with the local user; other queries fail.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (!s_isLoggedIn)
            {
                callback(new Result("Not logged in", null));
                return;
            }
            if (!query.StartsWith("/me"))
            {
                callback(new Result("Unsupported query " + query, null));
                return;
            }
            callback(new Result(null, new Dictionary<string, object> { { "id", LocalUserId }, { "name", LocalUserName } }));
        }

        class Result : ILoginResult, IGraphResult
        {
            public Result(string error, IDictionary<string, object> resultDictionary)
            {
                Error = error;
                ResultDictionary = resultDictionary;
            }

            public string Error { get; private set; }
            public bool Cancelled { get { return false; } }
            public IDictionary<string, object> ResultDictionary { get; private set; }
        }
    }
}
