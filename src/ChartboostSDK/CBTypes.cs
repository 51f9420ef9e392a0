/*
 * Enums for click error kinds, level types and status bar behavior.
 */
namespace ChartboostSDK {
    public enum CBClickError {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal,
    }

    public enum CBLevelType {
        /// <summary>
        /// Level types start at 1, not 0, so zero matches no named member.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5,
    }

    public enum CBStatusBarBehavior {
        Ignore,
        RespectButtons,
        Respect,
    }
}
