/// <summary>
/// Empty model for the loading window; it carries no state of its own.
/// </summary>
public class UILoadingWindowModel : IWWindowModel
{
}
