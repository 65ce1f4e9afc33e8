/// <summary>
/// UI system choice, plus horizontal and vertical alignment and orientation options for layout.
/// </summary>
public enum IWUISystemType {
    TK2DTOOLKIT,
    IWUI
}

public enum KGFAlignmentHorizontal {
    Left,
    Middle,
    Right
}

public enum KGFAlignmentVertical {
    Top,
    Middle,
    Bottom
}

public enum KGFOrientation {
    Horizontal,
    Vertical
}
