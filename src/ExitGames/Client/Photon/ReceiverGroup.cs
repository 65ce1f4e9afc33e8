namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Selects which clients receive an event: all others, all, or the master client.
    /// </summary>
    public enum ReceiverGroup : byte
    {
        /// <summary>
        /// Explicit byte values; keep them fixed when adding members.
        /// </summary>
        Others = 0,
        All = 1,
        MasterClient = 2,
    }
}
