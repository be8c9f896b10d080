namespace Stimulsoft.Controls
{
    /// <summary>
    /// Transparent is 0, so it is the default fill.
    /// </summary>
    public enum StiFill
    {
        Transparent = 0,
        Background = 1,
        BackgroundDark = 2,
        ButtonBackground = 3,
        ButtonForeground = 4,
        Foreground = 5,
        RibbonWorkspace = 6,
        InputBackground = 7,
        ItemBackground = 8,
        Default = 9,
        ForeColor = 10,
        Color = 11,
        Empty = Transparent,
        None = Transparent,
        Back = Background,
        Solid = Background,
        App = Background,
        Control = Background,
        Dark = BackgroundDark,
        Input = InputBackground,
        Window = InputBackground,
        TransparentBackground = Transparent,
        Theme3Background = Background,
        Selected = 12,
        White = 13,
        WhiteFill = White,
        // The names of the fills of other versions: the category boxes' header (Horizontal) and the old look of the buttons.
        Horizontal = Background,
        OldStyle = ButtonBackground,
        // The names of other versions for the filled back of the export forms' check boxes.
        Opaque = Background,
        Gray = BackgroundDark
    }
}
