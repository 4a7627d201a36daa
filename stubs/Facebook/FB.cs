// Stand-in for the Facebook SDK's sign-in (Facebook.Unity): logs in as the user its setting names, else the log-in is cancelled.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId)
        {
            UserId = userId;
        }
    }

    public interface ILoginResult
    {
        bool Cancelled { get; }
        string Error { get; }
        AccessToken AccessToken { get; }
    }

    internal class LoginResult : ILoginResult
    {
        public bool Cancelled { get; internal set; }
        public string Error { get; internal set; }
        public AccessToken AccessToken { get; internal set; }
    }

    public static class FB
    {
        /// <summary>
        /// The setting: the user who signs in at the log-in prompt. Starts from the environment
        /// variable FB_STANDIN_USER_ID; null or empty means the user cancels the prompt.
        /// </summary>
        public static string StandInUserId { get; set; }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        static FB()
        {
            StandInUserId = Environment.GetEnvironmentVariable("FB_STANDIN_USER_ID");
            StandIn.Host.OnReset += OnReset;
        }

        // A new world is a new app start: not initialized, nobody logged in.
        private static void OnReset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>Initializes on the next frame, then calls onInitComplete.</summary>
        public static void Init(Action onInitComplete)
        {
            StandIn.Host.Defer(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                    onInitComplete();
            });
        }

        /// <summary>
        /// Answers on the next frame: logged in as StandInUserId (CurrentAccessToken set), or
        /// Cancelled when no user is set. As in the SDK, FB.Init must have completed first.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");

            StandIn.Host.Defer(() =>
            {
                LoginResult result = new LoginResult();
                string userId = StandInUserId;
                if (string.IsNullOrEmpty(userId))
                {
                    result.Cancelled = true;
                }
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken(userId);
                    result.AccessToken = AccessToken.CurrentAccessToken;
                }
                if (callback != null)
                    callback(result);
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }
    }
}
