// Stand-in for Photon PUN's PhotonStream and PhotonMessageInfo (Photon is not on these machines): the serialize-view stream as a real queue.
using System.Collections.Generic;

/// <summary>Written values queue up in order; a reading stream hands them back in the same order.</summary>
public class PhotonStream
{
    readonly Queue<object> m_data = new Queue<object>();
    bool m_write;

    public PhotonStream(bool write, object[] incomingData)
    {
        m_write = write;
        if (incomingData != null) foreach (object o in incomingData) m_data.Enqueue(o);
    }

    public bool isWriting { get { return m_write; } }
    public bool isReading { get { return !m_write; } }

    public void SendNext(object obj) { if (m_write) m_data.Enqueue(obj); }
    public object ReceiveNext() { return m_write ? null : m_data.Dequeue(); }
}

public struct PhotonMessageInfo
{
}
