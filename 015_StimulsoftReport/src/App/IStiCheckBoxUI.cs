/*
 * Contract for a check box control with text, check placement, checked state, check color and
 * size, plus fore color, back color and text alignment.
 */
using System;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.App
{
    public interface IStiCheckBoxUI : IStiControlUI, IStiForeColor, IStiBackColor, IStiTextAlignment
    {
        #region Properties
        string Text { get; set; }
        StiCheckAlignment CheckAlignment { get; set; }
        bool Checked { get; set; }
        Color CheckColor { get; set; }
        int CheckSize { get; set; }
        #endregion


        void InvokeCheckedChanged(object sender, EventArgs e);
    }
}
