/*
 * Theme loading modes: once for the whole app, or for every opened window.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiLoadThemeMode
    {
        OnceForTheWholeApp,

        ForEveryOpenedWindow
    }
}
