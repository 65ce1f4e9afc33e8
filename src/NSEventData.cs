using System.Collections.Generic;

/// <summary>
/// A message between the clients of a network session: a code saying what happened, the id of the
/// client that sent it and named values. The code is a byte, as Photon event codes are.
/// </summary>
public class NSEventData
{
    public NSEventData(int senderId)
    {
        SenderId = senderId;
        Parameters = new Dictionary<string, object>();
    }

    public int SenderId { get; private set; }

    public byte Code { get; set; }

    public Dictionary<string, object> Parameters { get; private set; }
}
