// Stand-in for the Casual.GameCenter game-service library (sign-in, leaderboards, achievements): no network; keeps best scores and released achievements.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Casual.GameCenter
{
    public class GameCenterServiceManager
    {
        public static readonly GameCenterServiceManager Instance = new GameCenterServiceManager();
        public bool IsInitialized { get; private set; }

        public void Init()
        {
            IsInitialized = true;
            Debug.Log("[GameCenter stand-in] signed in");
        }
    }

    public class LeaderboardManager
    {
        public static readonly LeaderboardManager Instance = new LeaderboardManager();
        public readonly Dictionary<int, int> BestScores = new Dictionary<int, int>();
        public int ShowCount;

        public void SubmitScore(int score, int leaderboard)
        {
            int best;
            if (!BestScores.TryGetValue(leaderboard, out best) || score > best) BestScores[leaderboard] = score;
            Debug.Log("[GameCenter stand-in] score " + score + " to board " + leaderboard);
        }

        public void ShowLeaderboard()
        {
            ShowCount++;
            Debug.Log("[GameCenter stand-in] leaderboard shown");
        }
    }

    public abstract class AbstractAchievementManager
    {
        public abstract class AbstractAchievementData { }
    }

    // Achievements are the host's list; the released ones are kept in PlayerPrefs.
    public class AchievementManager : AbstractAchievementManager
    {
        const string Key = "Casual.GameCenter.Released";

        public class AchievementData : AbstractAchievementData { public int no; public string title; }

        public static readonly AchievementManager Instance = new AchievementManager();
        public readonly List<AchievementData> Achievements = new List<AchievementData>();
        public readonly List<int> Released = new List<int>();

        public List<AbstractAchievementData> GetNewReleaseAchievementList()
        {
            return Achievements.Where(a => !Released.Contains(a.no)).Cast<AbstractAchievementData>().ToList();
        }

        public void Add(AbstractAchievementData data)
        {
            Released.Add(((AchievementData)data).no);
            PlayerPrefs.SetString(Key, string.Join(",", Released));
        }

        public void ResetAchievements()
        {
            Released.Clear();
            PlayerPrefs.DeleteKey(Key);
        }

        public void LoadAchievementsData()
        {
            Released.Clear();
            foreach (string no in PlayerPrefs.GetString(Key, "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)) Released.Add(int.Parse(no));
        }
    }
}
