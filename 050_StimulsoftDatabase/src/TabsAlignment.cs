/*
 * Two alignment choices; Left is 0 and so is the default.
 */
namespace Stimulsoft.Database;

public enum TabsAlignment
    {
    Left,
    Right
    }
