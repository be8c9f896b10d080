/*
 * Contract for a radio control: check color and size, fore and back colors, text alignment, and a
 * method that raises its checked-changed notification.
 */
using System;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.App
{
    public interface IStiRadioUI : IStiControlUI, IStiForeColor, IStiBackColor, IStiTextAlignment
    {
        #region Properties
        Color CheckColor { get; set; }
        int CheckSize { get; set; }
        #endregion

        void InvokeCheckedChanged(object sender, EventArgs e);
    }
}
