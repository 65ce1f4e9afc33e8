/// <summary>
/// Exposes one read-only flag, isSingletonObject, for singleton behaviours.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
