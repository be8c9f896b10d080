namespace Stimulsoft.Base
{
    /// <summary>
    /// The user interface for which painters and designers are looked up.
    /// </summary>
    public enum StiGuiMode
    {
        Gdi,
        Wpf,

        /// <summary>
        /// The XBAP (browser) interface; its painters are named by StiXbapPainterAttribute.
        /// </summary>
        Open,

        /// <summary>
        /// The WinForms interface under the name the designer's menus read (the same value as Gdi).
        /// </summary>
        Gui = Gdi
    }
}
