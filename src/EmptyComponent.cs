using UnityEngine;

/// <summary>
/// A component with no behaviour of its own. Added to a fresh GameObject so plain classes can run
/// coroutines on it.
/// </summary>
public class EmptyComponent : MonoBehaviour
{
}
