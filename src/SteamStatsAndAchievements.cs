/*
 * Sets up the social platform session on enable and keeps a local cache of achievement progress
 * keyed by platform achievement id. OnEnable activates Google Play Games, saves a locale taken
 * from the system language on first run, then authenticates. The success callback fills the
 * achievement cache, the friend id list and the id-to-name map, all asynchronously.
 * CheckAchievement reads only the cache, so it answers false until LoadAchievements has called
 * back. UnlockAchievement maps the enum to its id, reports progress only when that would raise the
 * cached value, and writes the cache back once the platform confirms; other code reaches the
 * component through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

class SteamStatsAndAchievements : MonoBehaviour
{
    #region Achievements
    /// <summary>
    /// Translates each Achievement member to its platform id. Every member of the enum has exactly
    /// one entry, so the indexer lookups in CheckAchievement and UnlockAchievement find a key for
    /// any defined value.
    /// </summary>
    private Dictionary<Achievement, string> gameCenterAchievementMap = new Dictionary<Achievement, string> {
        { Achievement.ALL_LEVELS,             "ACHIEVEMENT_ID_ALL_LEVELS" },
        { Achievement.ALL_PASSES,             "ACHIEVEMENT_ID_ALL_PASSES" },
        { Achievement.ASSASSIN,               "ACHIEVEMENT_ID_ASSASSIN" },
        { Achievement.BEAM_ME_UP_SCOTTY,      "ACHIEVEMENT_ID_BEAM_ME_UP_SCOTTY" },
        { Achievement.CHAPTER_1_ALL_LEVELS,   "ACHIEVEMENT_ID_CHAPTER_1_ALL_LEVELS" },
        { Achievement.CHAPTER_1_ALL_PASSES,   "ACHIEVEMENT_ID_CHAPTER_1_ALL_PASSES" },
        { Achievement.CHAPTER_2_ALL_LEVELS,   "ACHIEVEMENT_ID_CHAPTER_2_ALL_LEVELS" },
        { Achievement.CHAPTER_2_ALL_PASSES,   "ACHIEVEMENT_ID_CHAPTER_2_ALL_PASSES" },
        { Achievement.CHAPTER_2_UNLOCKED,     "ACHIEVEMENT_ID_CHAPTER_2_UNLOCKED" },
        { Achievement.CHAPTER_3_ALL_LEVELS,   "ACHIEVEMENT_ID_CHAPTER_3_ALL_LEVELS" },
        { Achievement.CHAPTER_3_ALL_PASSES,   "ACHIEVEMENT_ID_CHAPTER_3_ALL_PASSES" },
        { Achievement.CHAPTER_3_UNLOCKED,     "ACHIEVEMENT_ID_CHAPTER_3_UNLOCKED" },
        { Achievement.CHAPTER_4_ALL_LEVELS,   "ACHIEVEMENT_ID_CHAPTER_4_ALL_LEVELS" },
        { Achievement.CHAPTER_4_ALL_PASSES,   "ACHIEVEMENT_ID_CHAPTER_4_ALL_PASSES" },
        { Achievement.CHAPTER_4_UNLOCKED,     "ACHIEVEMENT_ID_CHAPTER_4_UNLOCKED" },
        { Achievement.CHAPTER_5_ALL_LEVELS,   "ACHIEVEMENT_ID_CHAPTER_5_ALL_LEVELS" },
        { Achievement.CHAPTER_5_ALL_PASSES,   "ACHIEVEMENT_ID_CHAPTER_5_ALL_PASSES" },
        { Achievement.CHAPTER_5_UNLOCKED,     "ACHIEVEMENT_ID_CHAPTER_5_UNLOCKED" },
        { Achievement.CRASHED_ON_SENTINEL,    "ACHIEVEMENT_ID_CRASHED_ON_SENTINEL" },
        { Achievement.CUTTING_CORNERS,        "ACHIEVEMENT_ID_CUTTING_CORNERS" },
        { Achievement.FIRST_ELEMENT,          "ACHIEVEMENT_ID_FIRST_ELEMENT" },
        { Achievement.FIRST_RATED_LEVEL,      "ACHIEVEMENT_ID_FIRST_RATED_LEVEL" },
        { Achievement.FIRST_RATED_SOLUTION,   "ACHIEVEMENT_ID_FIRST_RATED_SOLUTION" },
        { Achievement.FIRST_SOLUTION,         "ACHIEVEMENT_ID_FIRST_SOLUTION" },
        { Achievement.KAMIKAZE,               "ACHIEVEMENT_ID_KAMIKAZE" },
        { Achievement.LEVEL_CONSTRUCTOR,      "ACHIEVEMENT_ID_LEVEL_CONSTRUCTOR" },
        { Achievement.PAINTER_AUTOMATON,      "ACHIEVEMENT_ID_PAINTER_AUTOMATON" },
        { Achievement.PUZZLE_ADDICT,          "ACHIEVEMENT_ID_PUZZLE_ADDICT" },
        { Achievement.SCRIPT_KIDDIE,          "ACHIEVEMENT_ID_SCRIPT_KIDDIE" },
        { Achievement.CRASHED_ON_SECURITY_WALL,          "ACHIEVEMENT_ID_CRASHED_ON_SECURITY_WALL" },
        { Achievement.SMOOTH_OPERATOR,          "ACHIEVEMENT_ID_SMOOTH_OPERATOR" },
        { Achievement.CRASHED_ON_WALL,          "ACHIEVEMENT_ID_CRASHED_ON_WALL" },
    };

    /// <summary>
    /// Percent complete per platform achievement id, filled from LoadAchievements and from
    /// confirmed ReportProgress calls; 100 means done.
    /// </summary>
    public Dictionary<string, double> achievements = new Dictionary<string, double>();
    #endregion

    /// <summary>
    /// Game-side names for achievements, turned into platform ids only through
    /// gameCenterAchievementMap.
    /// </summary>
    public enum Achievement : int
    {
        ALL_LEVELS,
        ALL_PASSES,
        ASSASSIN,
        BEAM_ME_UP_SCOTTY,
        CHAPTER_1_ALL_LEVELS,
        CHAPTER_1_ALL_PASSES,
        CHAPTER_2_ALL_LEVELS,
        CHAPTER_2_ALL_PASSES,
        CHAPTER_2_UNLOCKED,
        CHAPTER_3_ALL_LEVELS,
        CHAPTER_3_ALL_PASSES,
        CHAPTER_3_UNLOCKED,
        CHAPTER_4_ALL_LEVELS,
        CHAPTER_4_ALL_PASSES,
        CHAPTER_4_UNLOCKED,
        CHAPTER_5_ALL_LEVELS,
        CHAPTER_5_ALL_PASSES,
        CHAPTER_5_UNLOCKED,
        CRASHED_ON_SENTINEL,
        CUTTING_CORNERS,
        FIRST_ELEMENT,
        FIRST_RATED_LEVEL,
        FIRST_RATED_SOLUTION,
        FIRST_SOLUTION,
        KAMIKAZE,
        LEVEL_CONSTRUCTOR,
        PAINTER_AUTOMATON,
        PUZZLE_ADDICT,
        SCRIPT_KIDDIE,
        CRASHED_ON_SECURITY_WALL,
        SMOOTH_OPERATOR,
        CRASHED_ON_WALL,
    };

    /// <summary>
    /// Set to the most recently enabled component in OnEnable; callers such as SwitchBehaviour use
    /// it directly, so this component must be enabled before they call it.
    /// </summary>
    public static SteamStatsAndAchievements instance;

    /// <summary>
    /// Becomes true once LoadAchievements has called back, whether or not it returned any
    /// achievements; it stays false if authentication fails.
    /// </summary>
    public bool m_bStatsValid;

    /// <summary>
    /// Comma-separated user ids: "0" until sign-in, then the local user's id, extended with ",id"
    /// per friend, e.g. "11,22,33".
    /// </summary>
    public string sFriendsList = "0";
    /// <summary>
    /// User id to display name for the local user and for each loaded friend.
    /// </summary>
    public Dictionary<string, string> friendNames = new Dictionary<string, string>();

    void OnEnable()
    {
        // Keeps this object across scene loads so the achievement cache and friend data survive
        // level changes.
        DontDestroyOnLoad(gameObject);

        instance = this;

        // Builds a default Play Games configuration and activates that platform so the Social
        // calls below go through it.
        var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
            .Build();
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();

        // Only on first run: a saved locale is never overwritten, and a system language missing
        // from the table leaves the key unset, so this check repeats on every enable.
        if (!PlayerPrefs.HasKey("currentLocale"))
        {
            Dictionary<SystemLanguage, string> languages = new Dictionary<SystemLanguage, string> {
                { SystemLanguage.English, "EN" },
                { SystemLanguage.Polish, "PL" },
                { SystemLanguage.Italian, "IT" },
                { SystemLanguage.German, "DE" },
                { SystemLanguage.Spanish, "ES" },
                { SystemLanguage.Portuguese, "PT" },
                { SystemLanguage.Russian, "RU" },
                { SystemLanguage.French, "FR" }
            };

            if (languages.ContainsKey(Application.systemLanguage))
            {
                PlayerPrefs.SetString("currentLocale", languages[Application.systemLanguage]);
                // Reinit is called only when a locale was written, so the translator picks up the
                // new choice right away.
                Translator.Reinit();
            }
        }

        // authenticate user:
        Social.localUser.Authenticate((bool success) =>
        {
            // Everything below runs inside the authentication callback; on failure nothing is
            // loaded and the friend list stays "0".
            if (success)
            {
                GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

                // Restarts the list from the local id, so friends appended later follow it.
                sFriendsList = Social.localUser.id;
                friendNames.Add(Social.localUser.id, Social.localUser.userName);

                // Loads progress asynchronously; until this callback runs the cache is empty and
                // CheckAchievement returns false.
                Social.LoadAchievements((achis) =>
                {
                    m_bStatsValid = true;

                    // A null result still marks stats as valid but leaves the cache as it was.
                    if (achis != null)
                        foreach (IAchievement achi in achis)
                        {
                            // An id already reported in this session is set, not added again.
                            achievements[achi.id] = achi.percentCompleted;
                        }
                });

                // Friend loading runs alongside achievement loading; neither waits for the other.
                Social.localUser.LoadFriends((bool success2) => {
                    Debug.Log("LoadFriends success = " + success2.ToString());

                    if (success2)
                    {
                        foreach (IUserProfile friend in Social.localUser.friends)
                        {
                            // Appends with a leading comma, e.g. "11" plus friends 22 and 33 gives
                            // "11,22,33".
                            sFriendsList += "," + friend.id;
                            friendNames.Add(friend.id, friend.userName);
                        }
                    }
                });
            }
        });
    }

    /// <summary>
    /// Returns true only when the cached percent is exactly 100; unknown ids and partial progress
    /// both give false.
    /// </summary>
    public bool CheckAchievement(Achievement achievement)
    {
        string name = gameCenterAchievementMap[achievement];
        return (achievements.ContainsKey(name) && achievements[name] == 100);
    }

    /// <summary>
    /// Progress defaults to 100, which completes the achievement; a lower value reports partial
    /// progress.
    /// </summary>
    public void UnlockAchievement(Achievement achievement, double progress = 100)
    {
        // Without a signed-in user the call is dropped silently and is not queued for later.
        if (!Social.localUser.authenticated)
            return;

        string name = gameCenterAchievementMap[achievement];
        // Reports only when progress would rise: cached 50 with progress 100 reports, cached 100
        // with progress 100 does nothing. The cache changes only in the callback, so a second call
        // made before it runs compares against the old value and reports again.
        if (!achievements.ContainsKey(name) || achievements[name] < progress)
        {
            Social.ReportProgress(name, progress, (bool success) =>
            {
                Debug.Log(string.Format("ReportProgress {0}={1} {2}", name, progress, success ? "success" : "failed"));

                // A failed report leaves the cache unchanged, so the next call with the same
                // progress tries again.
                if (success)
                {
                    if (achievements.ContainsKey(name))
                        achievements[name] = progress;
                    else
                        achievements.Add(name, progress);
                }
            });
        }
    }
}
