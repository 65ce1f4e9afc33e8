// Stand-in for the Parse SDK's ParseCloud and the backend's cloud code behind it: the cloud functions the game calls are answered here from the in-process store's classes (ParseStore): "Rewards", "SurvivalLeaderboard" and "UserPvPData".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    /// <summary>
    /// Runs three cloud functions itself against ParseStore's data on this device, where the SDK's
    /// version sends each call to the server for its cloud code to run. So a result reflects only
    /// what that store holds, and never what other devices saved.
    /// </summary>
    public static class ParseCloud
    {
        static readonly Random s_random = new Random();

        /// <summary>
        /// The returned task is already complete, or already faulted with a ParseException, when
        /// this method returns. The SDK's task completes only once the server answers, so
        /// continuations here may run at once.
        /// </summary>
        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            object result;
            switch (name)
            {
                case "getRewardsForPlayer":
                    result = GetRewardsForPlayer(parameters);
                    break;
                case "updateSurvivalLeaderboard":
                    result = UpdateSurvivalLeaderboard(parameters);
                    break;
                case "getRandomPvPDataForRatingRange":
                    result = GetRandomPvPDataForRatingRange(parameters);
                    break;
                default:
                    return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ScriptFailed, "Invalid function: \"" + name + "\""));
            }
            if (result is ParseException error)
            {
                return Task.FromException<T>(error);
            }
            return Task.FromResult(Convert<T>(result));
        }

        /// <summary>A list result comes as the list type asked for, its items cast one by one.</summary>
        static T Convert<T>(object result)
        {
            if (result is T same)
            {
                return same;
            }
            Type listType = typeof(T).IsGenericType ? typeof(T).GetGenericArguments()[0] : typeof(object);
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(listType));
            foreach (object item in (IEnumerable)result)
            {
                list.Add(item);
            }
            return (T)list;
        }

        static string Text(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null ? parameters[key].ToString() : string.Empty;
        }

        /// <summary>
        /// The "Rewards" objects waiting for the player (matched by "userId" or "userName"), each given once: it is marked
        /// "received" as it is handed out.
        /// </summary>
        static object GetRewardsForPlayer(IDictionary<string, object> parameters)
        {
            string userId = Text(parameters, "userId");
            string userName = Text(parameters, "userName");
            var rewards = new List<IDictionary<string, object>>();
            foreach (var stored in ParseStore.All("Rewards"))
            {
                bool forPlayer = (stored.Value.ContainsKey("userId") && Equals(stored.Value["userId"], userId))
                    || (stored.Value.ContainsKey("userName") && Equals(stored.Value["userName"], userName));
                bool received = stored.Value.ContainsKey("received") && Equals(stored.Value["received"], true);
                if (forPlayer && !received)
                {
                    rewards.Add(stored.Value);
                    ParseStore.Save("Rewards", stored.Key, new Dictionary<string, object> { { "received", true } });
                }
            }
            return rewards;
        }

        /// <summary>The player's "SurvivalLeaderboard" entry (one per "userId") keeps the best score sent.</summary>
        static object UpdateSurvivalLeaderboard(IDictionary<string, object> parameters)
        {
            string userId = Text(parameters, "userId");
            var entry = ParseStore.All("SurvivalLeaderboard").FirstOrDefault(e => e.Value.ContainsKey("userId") && Equals(e.Value["userId"], userId));
            long score = System.Convert.ToInt64(parameters["score"], CultureInfo.InvariantCulture);
            if (entry.Value != null && entry.Value.ContainsKey("score"))
            {
                score = Math.Max(score, System.Convert.ToInt64(entry.Value["score"], CultureInfo.InvariantCulture));
            }
            var fields = new Dictionary<string, object>
            {
                { "userId", userId },
                { "userName", Text(parameters, "userName") },
                { "facebookId", Text(parameters, "facebookId") },
                { "score", score }
            };
            ParseStore.Save("SurvivalLeaderboard", entry.Key, fields);
            return fields;
        }

        /// <summary>
        /// A random "UserPvPData" object whose "rating" lies in [minRating, maxRating], other than the asking player's own
        /// (by "userName" or "facebookId") and the opponents already played (by "userName").
        /// </summary>
        static object GetRandomPvPDataForRatingRange(IDictionary<string, object> parameters)
        {
            double minRating = System.Convert.ToDouble(parameters["minRating"], CultureInfo.InvariantCulture);
            double maxRating = System.Convert.ToDouble(parameters["maxRating"], CultureInfo.InvariantCulture);
            string requestUserName = Text(parameters, "requestUserName");
            string requestUserFacebookId = Text(parameters, "requestUserFacebookId");
            var playedOpponents = parameters.ContainsKey("playedOpponents") && parameters["playedOpponents"] is IEnumerable played
                ? played.Cast<object>().Select(o => o.ToString()).ToList()
                : new List<string>();

            var candidates = ParseStore.All("UserPvPData").Where(d =>
            {
                string userName = d.Value.ContainsKey("userName") ? (string)d.Value["userName"] : string.Empty;
                string facebookId = d.Value.ContainsKey("facebookId") ? (string)d.Value["facebookId"] : string.Empty;
                double rating = d.Value.ContainsKey("rating") ? System.Convert.ToDouble(d.Value["rating"], CultureInfo.InvariantCulture) : double.NaN;
                return rating >= minRating && rating <= maxRating
                    && userName != requestUserName
                    && (string.IsNullOrEmpty(requestUserFacebookId) || facebookId != requestUserFacebookId)
                    && !playedOpponents.Contains(userName);
            }).ToList();
            if (candidates.Count == 0)
            {
                return new ParseException(ParseException.ErrorCode.ScriptFailed, "No PvP data found for the rating range " + minRating + " - " + maxRating);
            }
            var chosen = candidates[s_random.Next(candidates.Count)];
            var result = new ParseObject("UserPvPData");
            result.Fill(chosen.Key, chosen.Value);
            return result;
        }
    }
}
