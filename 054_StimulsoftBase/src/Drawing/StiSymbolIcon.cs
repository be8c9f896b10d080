namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// A glyph of the icon font (StiFontAwesome) with the size it is drawn at: the symbols of the
    /// viewer's action buttons, drawn where no picture of the icon set is used.
    /// </summary>
    public class StiSymbolIcon
    {
        #region Icons
        public static readonly StiSymbolIcon Edit = new StiSymbolIcon("\uf044");
        public static readonly StiSymbolIcon Filter = new StiSymbolIcon("\uf0b0");
        public static readonly StiSymbolIcon FilterOff = new StiSymbolIcon("\uf0b0");
        public static readonly StiSymbolIcon FilterOn = new StiSymbolIcon("\uf0b0");
        public static readonly StiSymbolIcon FilterRemove = new StiSymbolIcon("\uf00d");
        public static readonly StiSymbolIcon FullScreenOpen = new StiSymbolIcon("\uf065");
        public static readonly StiSymbolIcon Open = new StiSymbolIcon("\uf07c");
        public static readonly StiSymbolIcon Parameters = new StiSymbolIcon("\uf1de");
        public static readonly StiSymbolIcon Refresh = new StiSymbolIcon("\uf021");
        public static readonly StiSymbolIcon Save = new StiSymbolIcon("\uf0c7");
        #endregion

        #region Properties
        public string Icon { get; }

        public float Size { get; }
        #endregion

        public StiSymbolIcon(string icon, float size = 9)
        {
            Icon = icon;
            Size = size;
        }
    }
}
