/*
 * Declares the title, position and size that an infographics component exposes, with left, top,
 * width and height as doubles that can all be read and written.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Components
{
    public interface IStiInfographicsSize
    {
        string InfographicsTitle { get; set; }
        double InfographicsLeft { get; set; }
        double InfographicsTop { get; set; }
        double InfographicsWidth { get; set; }
        double InfographicsHeight { get; set; }
    }
}
