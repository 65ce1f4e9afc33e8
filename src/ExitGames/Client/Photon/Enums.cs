using System;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Byte-backed with implicit values 0 to 2, so reordering changes what is stored.
    /// </summary>
    public enum MatchmakingMode: byte
    {
        FillRoom,
        SerialMatching,
        RandomMatching
    }

    public enum JoinMode: byte
    {
        /// <summary>
        /// Default mode, no rejoin support.
        /// </summary>
        Default,
        /// <summary>
        /// Counts up implicitly from Default = 0: CreateIfNotExists is 1 and RejoinOnly is 3.
        /// </summary>
        CreateIfNotExists,
        JoinOrRejoin,
        RejoinOnly
    }
    /// <summary>Lightweight reference for Room properties vs. Player properties.</summary>
    [Flags]
    public enum PropertyTypeFlag : byte
    {
        /// <summary>No Properties</summary>
        None = 0x00,
        /// <summary>Game (Room) Properties</summary>
        Game = 0x01,
        /// <summary>Player Properties</summary>
        Actor = 0x02,
        /// <summary>Property types Game and Actor</summary>
        GameAndActor = Game | Actor,
    }
}
