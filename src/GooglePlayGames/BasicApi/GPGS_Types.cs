using System;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native.PInvoke;
using Com.Google.Android.Gms.Common.Api;

namespace GooglePlayGames.BasicApi
{
  // Determines how we treat cached data. If source is set to Cached, we then
  // return the data we already have when fetching events/achievements/leaderboards
  // If source is set to NetworkOnly then we fetch fresh data from the network when
  // fetching events/achievements/leaderboards
  public enum DataSource
  {
    /// <summary>
    /// The numeric values are fixed explicitly, so they must not be renumbered or reordered.
    /// </summary>
    ReadCacheOrNetwork = 0, ReadNetworkOnly = 1
  };

  // How we restrict the fetch results when requesting the leaderboards,
  // either to only people with the logged in user is connected to in
  // some way, or all players
  public enum LeaderboardCollection
  {
    /// <summary>
    /// Values start at 1, so default(LeaderboardCollection) is 0 and names no member.
    /// </summary>
    Public = 1,
    Social = 2
  };

  // How we start the leaderboard collection
  public enum LeaderboardStart
  {
    TopScores = 1,
    PlayerCentered = 2
  };

  /// <summary>
  /// Daily, Weekly and AllTime are 1 to 3. A default value of 0 is not a named span.
  /// </summary>
  public enum LeaderboardTimeSpan
  {
    Daily = 1,
    Weekly = 2,
    AllTime = 3
  };

  [Obsolete("Realtime based multiplayer is deprecated.  Please use turn based.")]
  public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
