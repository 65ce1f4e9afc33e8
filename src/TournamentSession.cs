/*
 * Holds one player's rank in one tournament and converts it to and from a string-keyed dictionary
 * for storage; Deserialize reads back the same four keys that Serialize writes.
 */
using System.Collections.Generic;


public class TournamentSession : IDataStorageSerializable
{
    private string uid;
    private string playerId;
    private string tournamentId;
    private int rank;

    public TournamentSession()
    {
    }

    public string Uid { get => uid; set => uid = value; }
    public string TournamentId { get => tournamentId; set => tournamentId = value; }
    public string PlayerId { get => playerId; set => playerId = value; }
    public int Rank { get => rank; set => rank = value; }

    public IDictionary<string, object> Serialize()
    {
        IDictionary<string, object> dict = new Dictionary<string, object>();
        // Keys here must match those Deserialize checks, or that field reloads as its default.
        dict.Add("uid", Uid);
        dict.Add("playerId", PlayerId);
        dict.Add("tournamentId", TournamentId);
        dict.Add("rank", Rank);

        return dict;
    }

    /// <summary>
    /// A missing key leaves its field null or zero instead of throwing; present values pass through
    /// Convert, so a stored long 3 or string "3" both become Rank 3.
    /// </summary>
    public void Deserialize(IDictionary<string, object> sourceObject)
    {
        Uid = sourceObject.ContainsKey("uid") ? System.Convert.ToString(sourceObject["uid"]) : default(string);
        PlayerId = sourceObject.ContainsKey("playerId") ? System.Convert.ToString(sourceObject["playerId"]) : default(string);
        TournamentId = sourceObject.ContainsKey("tournamentId") ? System.Convert.ToString(sourceObject["tournamentId"]) : default(string);
        Rank = sourceObject.ContainsKey("rank") ? System.Convert.ToInt32(sourceObject["rank"]) : default(int);
    }

    public override string ToString()
    {
        return string.Format("[TournamentSession: Uid={0}, TournamentId={1}, PlayerId={2}, Rank={3}]", Uid, TournamentId, PlayerId, Rank);
    }
}
