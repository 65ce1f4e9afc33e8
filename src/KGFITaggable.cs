/// <summary>
/// Exposes an object's tags as a string array.
/// </summary>
public interface KGFITaggable
{
  string[]            GetTags();
}
