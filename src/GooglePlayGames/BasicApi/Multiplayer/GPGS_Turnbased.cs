namespace GooglePlayGames.BasicApi.Multiplayer
{
  /// <summary>
  /// Match delegate, used for communicating when a turn based match
  /// has been selected or has been tapped.
  /// </summary>
  public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
