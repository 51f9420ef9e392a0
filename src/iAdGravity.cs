/// <summary>
/// Gives two vertical placements, TOP or BOTTOM.
/// </summary>
public enum iAdGravity {
    TOP,
    BOTTOM
}
