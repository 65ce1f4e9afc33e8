/// <summary>
/// A configuration that IIWConfigSerializable objects are written into and read back from.
/// </summary>
public class IWConfig
{
}
