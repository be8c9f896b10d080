/*
 * Declares toolbar border and button styles. Neither enum has a zero member, so a field left at
 * its default holds 0 and matches no name. Most StiToolBarButtonStyle names are aliases of the
 * five base values; for example, Line and Splitter both equal Separator (3).
 */
namespace Stimulsoft.Controls
{
    public enum StiToolBarBorderStyle
    {
        None = 1,		
        All = 2,		
        Bottom = 3,
    }

    public enum StiToolBarButtonStyle
    {
        PushButton = 1,
        ToggleButton = 2,
        Separator = 3,        
        DropDownButton = 4,
        Space = 5,
        Button = PushButton,
        Check = ToggleButton,
        GripLine = Separator,
        Stretch = Separator,
        UX = PushButton,
        Image = PushButton,
        Gray = PushButton,
        RunningMan = PushButton,
        Line = Separator,
        ThinLine = Separator,
        SmallSeparator = Separator,
        VerticalSeparator = Separator,
        LabelSeparator = Separator,
        ListSeparator = Separator,
        Splitter = Separator,
        Empty = Space,
        Toggle = ToggleButton,
        Separator10 = Separator
    }
}
