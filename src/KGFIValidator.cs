/// <summary>
/// Validates an object, returning its findings as a KGFMessageList.
/// </summary>
public interface KGFIValidator
{
	KGFMessageList        Validate();
}
