/// <summary>
/// Holds tag name constants for comparing against Unity object tags.
/// </summary>
public class Tags : UnityEngine.MonoBehaviour {
    public const string player = "Player";
    public const string gameController = "GameController";

    public Tags() {
    }
}
