namespace ThinkingAnalytics {
/// <summary>
/// APP_CRASH uses bit 4 and APP_INSTALL bit 5, so bits 2 and 3 stay unused; ALL is the union of
/// those four flags.
/// </summary>
[System.Flags]
public enum AUTO_TRACK_EVENTS {
    /**No Events */
    NONE        = 0,
    /**App Start Events */
    APP_START   = 1,
    /**App End Events */
    APP_END     = 1 << 1,
    /**App Crash Events */
    APP_CRASH   = 1 << 4,
    /**App Install Events*/
    APP_INSTALL = 1 << 5,
    /**All Auto Track Events*/
    ALL         = APP_START | APP_END | APP_INSTALL | APP_CRASH
}
}
