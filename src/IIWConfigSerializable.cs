/*
 * Reads a T from an IWConfig and writes one back, keyed by Uid.
 */
using System;


public interface IIWConfigSerializable<T> {
    T Deserialize(IWConfig configSource);
    IWConfig Serialize(IWConfig configTarget = null);
    String Uid { get; set; }
}
