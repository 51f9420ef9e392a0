/*
 * Enums for play direction and when to disable or enable; Direction and DisableCondition both map
 * reverse to -1 and forward to 1.
 */
namespace AnimationOrTween {
    public enum Direction {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }
}
