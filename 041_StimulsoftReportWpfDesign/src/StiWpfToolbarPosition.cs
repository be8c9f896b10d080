/*
 * Gives designer toolbar positions explicit numbers from 1 to 8, so the default value 0 matches no
 * member.
 */
namespace Stimulsoft.Report.WpfDesign
{
    public enum StiWpfToolbarPosition
    {
        Standard = 1,
        Borders = 2,
        Style = 3,
        Formatting = 4,
        Layout = 5,
        Zoom = 6,
        StatusBar = 7,
        Toolbox = 8
    }

}
