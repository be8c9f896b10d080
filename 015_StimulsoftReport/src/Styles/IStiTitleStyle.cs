/*
 * Lets a style supply title colors and a title font, used when AllowUseTitle is set.
 */
using System.Drawing;

namespace Stimulsoft.Report.Styles;

public interface IStiTitleStyle
{
    bool AllowUseTitle { get; set; }

    Color TitleForeColor { get; set; }

    Color TitleBackColor { get; set; }

    Font TitleFont { get; set; }
}
