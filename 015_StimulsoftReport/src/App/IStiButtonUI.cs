/*
 * Contract for a button control: its text, icon alignment and icon color, plus shadow, border and
 * text alignment from inherited interfaces.
 */
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.App
{
    public interface IStiButtonUI : IStiControlUI, IStiSimpleShadow, IStiSimpleBorder, IStiTextAlignment
    {
        #region Properties
        string Text { get; set; }
        StiIconAlignment IconAlignment { get; set; }
        Color IconColor { get; set; }
        #endregion
    }
}
