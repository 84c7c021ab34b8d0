namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Event handles turn based match events.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
