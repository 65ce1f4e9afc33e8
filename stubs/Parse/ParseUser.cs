// Stand-in for the Parse SDK's ParseUser: accounts kept as "_User" objects in the in-process store (ParseStore), the password as a hidden hash; the signed-in user is kept in the store, as the SDK keeps it on the device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseUser : ParseObject
    {
        const string PasswordKey = "_hashed_password";

        string m_password;

        public ParseUser() : base("_User")
        {
        }

        /// <summary>Where the store keeps the signed-in user's id.</summary>
        const string CurrentUserClass = "_CurrentUser";
        const string CurrentUserKey = "current";

        /// <summary>The signed-in user of this store, also after a restart; another data folder's store has none yet.</summary>
        public static ParseUser CurrentUser
        {
            get
            {
                var current = ParseStore.Get(CurrentUserClass, CurrentUserKey);
                var fields = current != null ? ParseStore.Get("_User", (string)current["userId"]) : null;
                if (fields == null)
                {
                    return null;
                }
                var user = new ParseUser();
                user.Fill((string)current["userId"], fields);
                return user;
            }
            private set { ParseStore.Save(CurrentUserClass, CurrentUserKey, new Dictionary<string, object> { { "userId", value.ObjectId } }); }
        }

        public string Username
        {
            get { return ContainsKey("username") ? (string)this["username"] : null; }
            set { this["username"] = value; }
        }

        public string Email
        {
            get { return ContainsKey("email") ? (string)this["email"] : null; }
            set { this["email"] = value; }
        }

        public string Password
        {
            set { m_password = value; }
        }

        /// <summary>Fails with UsernameTaken ("Account already exists for this username.") when the name is in use.</summary>
        public Task SignUpAsync()
        {
            if (string.IsNullOrEmpty(Username))
            {
                return Task.FromException(new ParseException(ParseException.ErrorCode.UsernameMissing, "Cannot sign up user with an empty name."));
            }
            if (string.IsNullOrEmpty(m_password))
            {
                return Task.FromException(new ParseException(ParseException.ErrorCode.PasswordMissing, "Cannot sign up user with an empty password."));
            }
            if (ParseStore.All("_User").Any(u => Equals(u.Value.ContainsKey("username") ? u.Value["username"] : null, Username)))
            {
                return Task.FromException(new ParseException(ParseException.ErrorCode.UsernameTaken, "Account already exists for this username."));
            }
            this[PasswordKey] = Hash(m_password);
            base.SaveAsync();
            m_password = null;
            CurrentUser = this;
            return Task.CompletedTask;
        }

        /// <summary>Fails with ObjectNotFound ("invalid login parameters") for an unknown name or a wrong password.</summary>
        public static Task<ParseUser> LogInAsync(string username, string password)
        {
            var stored = ParseStore.All("_User").FirstOrDefault(u => Equals(u.Value.ContainsKey("username") ? u.Value["username"] : null, username)
                && u.Value.ContainsKey(PasswordKey) && Equals(u.Value[PasswordKey], Hash(password ?? string.Empty)));
            if (stored.Value == null)
            {
                return Task.FromException<ParseUser>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "invalid login parameters"));
            }
            var user = new ParseUser();
            user.Fill(stored.Key, stored.Value);
            CurrentUser = user;
            return Task.FromResult(user);
        }

        static string Hash(string password)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
        }
    }
}
