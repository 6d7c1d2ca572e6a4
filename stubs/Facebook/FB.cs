// Stand-in for the Facebook SDK (Facebook.Unity), written from the game's calls: login is the host's one local user (none: cancelled); the Graph API answers "me" with that user, "me/friends" with the friends who play (the other players the cloud database stand-in holds), anything else (scores) with an empty list; callbacks come at the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }

        public static Result Of(Dictionary<string, object> data) => new Result { ResultDictionary = data, RawResult = JsonConvert.SerializeObject(data) };
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; internal set; }

        internal string UserId;
    }

    public static class FB
    {
        static FB() => Engine.OnInit += () => { IsInitialized = false; AccessToken.CurrentAccessToken = null; };

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            Later(() => onInitComplete?.Invoke());
        }

        /// <summary>
        /// The body is empty in this stub, so nothing is sent, unlike the SDK, which logs an app
        /// activation event.
        /// </summary>
        public static void ActivateApp()
        {
        }

        /// <summary>
        /// The permissions argument is ignored and no login dialog appears. The call succeeds
        /// whenever there is a local user, unlike the SDK, where the user is asked to grant these
        /// permissions and can refuse.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string id = Engine.LocalUserId;
            Result result = new Result { Cancelled = true };
            if (id != null)
            {
                AccessToken.CurrentAccessToken = new AccessToken { TokenString = "local-" + id, UserId = id };
                result = Result.Of(new Dictionary<string, object> { { "user_id", id }, { "access_token", AccessToken.CurrentAccessToken.TokenString } });
            }
            Later(() => callback?.Invoke(result));
        }

        /// <summary>
        /// The method and formData arguments are ignored, so a POST stores nothing and is answered
        /// like a GET. The SDK sends both to the Graph API.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            AccessToken token = AccessToken.CurrentAccessToken;
            Result result;
            if (token == null) result = new Result { Error = "not logged in" };
            else if (query.Split('?')[0].Trim('/') == "me")
            {
                Dictionary<string, object> picture = new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", "" } } } };
                result = Result.Of(new Dictionary<string, object> { { "id", token.UserId }, { "name", Engine.LocalUserName }, { "picture", picture } });
            }
            else if (query.Split('?')[0].Trim('/') == "me/friends") result = Result.Of(new Dictionary<string, object> { { "data", Friends(token.UserId) } });
            else result = Result.Of(new Dictionary<string, object> { { "data", new List<object>() } });
            Later(() => callback?.Invoke(result));
        }

        // Facebook lists the friends who use the app: here, the other players who signed in with Facebook into the same cloud.
        static List<object> Friends(string me)
        {
            JObject users = Firebase.Database.FirebaseDatabase.Load()["users"] as JObject;
            return (users?.Properties().Select(p => p.Value as JObject) ?? Enumerable.Empty<JObject>())
                .Where(u => u != null && (string)u["_FB_ID"] != null && (string)u["_FB_ID"] != "null" && (string)u["_FB_ID"] != me)
                .Select(u => (object)new Dictionary<string, object> { { "id", (string)u["_FB_ID"] }, { "name", (string)u["_Name"] },
                    { "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", (string)u["_AvatarURL"] ?? "" } } } } } })
                .ToList();
        }

        static void Later(Action action)
        {
            Action handler = null;
            handler = () =>
            {
                Engine.OnFrame -= handler;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            };
            Engine.OnFrame += handler;
        }
    }
}
