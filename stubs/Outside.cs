// Stand-ins for outside code the game calls: the image effects (components with `enabled` only),
// the sign-in platform behind Social (a local user named by the PLAYER_NAME setting, achievement
// progress kept in memory and reported as succeeded, no friends), Game Center's banner (nothing to
// show) and EncryptedPlayerPrefs (the value kept for the key through PlayerPrefs).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : Behaviour { }
    public class MotionBlur : Behaviour { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement { string id { get; } double percentCompleted { get; } }
    public interface IUserProfile { string id { get; } string userName { get; } }
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
    }
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadAchievements(Action<IAchievement[]> callback);
        void ReportProgress(string id, double progress, Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
        public static void ReportProgress(string id, double progress, Action<bool> callback) => Active.ReportProgress(id, progress, callback);
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder { public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration(); }
    }
}

namespace GooglePlayGames
{
    /// <summary>The sign-in stand-in. Reports are kept for the run; `reports` lists each call.</summary>
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled;
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly List<string> reports = new List<string>();
        bool signedIn;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config) { if (Instance == null) Instance = new PlayGamesPlatform(); }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public ILocalUser localUser => this;
        public string id => "1";
        public string userName => Environment.GetEnvironmentVariable("PLAYER_NAME") ?? "Player";
        public bool authenticated => signedIn;
        public IUserProfile[] friends => new IUserProfile[0];
        public void Authenticate(Action<bool> callback) { signedIn = true; callback(true); }
        public void LoadFriends(Action<bool> callback) => callback(true);

        class Achievement : IAchievement { public string id { get; set; } public double percentCompleted { get; set; } }
        public void LoadAchievements(Action<IAchievement[]> callback) =>
            callback(progress.Select(kv => (IAchievement)new Achievement { id = kv.Key, percentCompleted = kv.Value }).ToArray());
        public void ReportProgress(string id, double value, Action<bool> callback)
        {
            reports.Add(id);
            progress[id] = Math.Max(value, progress.TryGetValue(id, out var v) ? v : 0);
            callback(true);
        }
        /// <summary>Forgets the signed-in session (a fresh start of the program).</summary>
        public static void Reset() => Instance = null;
    }
}

public static class EncryptedPlayerPrefs
{
    public static string GetString(string key, string defaultValue) =>
        PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, defaultValue) : defaultValue;
}
