namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Position of the icon relative to the text of an element; None shows no icon.
    /// </summary>
    public enum StiIconAlignment
    {
        None,

        Left,

        Center,

        Right,

        Top,

        Bottom,

        /// <summary>The icon fills the whole element behind no text.</summary>
        Background,

        /// <summary>The name other versions give to Background.</summary>
        Fill = Background,
        /// <summary>The name the WPF button painter gives to Background.</summary>
        OnlyIcon = Background
    }
}
