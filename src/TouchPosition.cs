/// <summary>
/// Nine screen regions: the top, middle and bottom rows, then left and right variants of each row.
/// </summary>
public enum TouchPosition
{
    Top,
    Middle,
    Bottom,
    TopLeft,
    TopRight,
    MiddleLeft,
    MiddleRight,
    BottomLeft,
    BottomRight
}
