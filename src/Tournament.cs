using System.Collections.Generic;

/// <summary>
/// A folder of the campaign map: holds levels and further tournaments, each of which has this as
/// its parent.
/// </summary>
[System.Serializable]
public class Tournament : BaseLevelStructure
{
    public List<BaseLevelStructure> children = new List<BaseLevelStructure>();
}
