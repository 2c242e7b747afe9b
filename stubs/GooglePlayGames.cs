// Stand-in for the Google Play Games sign-in and leaderboard service (not the service): the local
// player signs in unless a test sets signInFails, and reported scores are kept, the best per board,
// in a file in the save folder.
// Below it, empty declarations of the plug-in's types that src/GooglePlayGames and src/Com name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser { }

        static PlayGamesPlatform instance;
        public static bool signInFails;
        public static bool DebugLogEnabled;

        public ILocalUser localUser { get; } = new LocalUser();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void Authenticate(ILocalUser user, Action<bool> callback) { callback(!signInFails); }

        /// <summary>The best score per board, kept across launches in a file in the save folder.</summary>
        static Dictionary<string, long> Best()
        {
            Dictionary<string, long> best = new Dictionary<string, long>();
            if (File.Exists(BoardsFile))
                foreach (string[] fields in File.ReadAllLines(BoardsFile).Select(line => line.Split('\t'))) best[fields[0]] = long.Parse(fields[1]);
            return best;
        }

        static string BoardsFile { get { return Application.persistentDataPath + "/leaderboards.txt"; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Dictionary<string, long> best = Best();
            if (!best.TryGetValue(board, out long kept) || score > kept) best[board] = score;
            File.WriteAllLines(BoardsFile, best.Select(entry => entry.Key + "\t" + entry.Value));
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Dictionary<string, long> best = Best();
            Debug.Log("Leaderboards" + (best.Count == 0 ? ": no score yet" : ""));
            foreach (KeyValuePair<string, long> entry in best) Debug.Log("Leaderboard " + entry.Key + ": " + entry.Value);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public class EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}
