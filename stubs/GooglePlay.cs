// Stand-in for the Google Play games plug-in (sign-in, achievements, leaderboards). No service is
// reached: it signs in the local player, keeps the scores and achievements it is given and tells
// the host about them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public static T instance => Instance;
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess { get; set; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

    public bool IsConnected { get; private set; }

    /// <summary>Signs in the local player.</summary>
    public void Connect()
    {
        IsConnected = true;
        Engine.Report("play", "signed in");
        ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    /// <summary>The best score submitted to each leaderboard.</summary>
    public readonly Dictionary<string, int> Scores = new Dictionary<string, int>();
    public readonly List<string> Achievements = new List<string>();

    public void UnlockAchievementById(string achievementId)
    {
        if (!Achievements.Contains(achievementId)) Achievements.Add(achievementId);
        Engine.Report("play", "achievement unlocked " + achievementId);
    }

    public void SubmitScoreById(string leaderboardId, int score)
    {
        if (!Scores.TryGetValue(leaderboardId, out int best) || score > best) Scores[leaderboardId] = score;
        Engine.Report("play", "score " + score + " submitted to " + leaderboardId);
    }

    public void ShowAchievementsUI() =>
        Engine.Report("play", "achievements: " + (Achievements.Count == 0 ? "none" : string.Join(", ", Achievements)));
}
