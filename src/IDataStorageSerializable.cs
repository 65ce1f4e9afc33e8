using System.Collections.Generic;

/// <summary>
/// An object that the data storage backend saves and loads as a dictionary of its fields.
/// </summary>
public interface IDataStorageSerializable
{
    IDictionary<string, object> Serialize();
    void Deserialize(IDictionary<string, object> sourceObject);
}
