/// <summary>
/// Order of the enemies list in the enemies editor.
/// </summary>
public enum EnemySortingType
{
    ByName,
    ByRating
}
