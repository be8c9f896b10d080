/*
 * Lets a style switch the use of its own Font on or off.
 */
using System.Drawing;

namespace Stimulsoft.Report.Styles;

public interface IStiFontStyle
{
    bool AllowUseFont { get; set; }

    Font Font { get; set; }
}
