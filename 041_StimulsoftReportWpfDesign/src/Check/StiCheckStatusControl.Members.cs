using System;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Report.WpfDesign.Check
{
    /// <summary>
    /// The members the checker's window (CheckControl) sets and reads on the status control: the error tool bar with its
    /// buttons and counters, the status text, whether the report changed since the last check, and the jump to the code.
    /// </summary>
    public partial class StiCheckStatusControl
    {
        #region Properties
        public StiToolBarErrorUserControl ToolStripError { get; set; }

        public RibbonToggleButton ButtonErrors { get; set; }

        public RibbonToggleButton ButtonMessages { get; set; }

        public RibbonToggleButton ButtonInformations { get; set; }

        public RibbonToggleButton ButtonReportRenderingMessages { get; set; }

        public TextBlock TBCountErrors { get; set; }

        public TextBlock TBCountWarning { get; set; }

        public TextBlock TBCountInformation { get; set; }

        public TextBlock TBCountReportRenderingMessage { get; set; }

        /// <summary>
        /// True while the report has changed since it was last checked.
        /// </summary>
        public bool IsChanges { get; set; } = true;

        /// <summary>
        /// The text that tells what the checker is doing (compiling, checking).
        /// </summary>
        public TextBlock textBlockCheckStatus { get; } = new TextBlock();
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a check's action moved the designer to the code of the report.
        /// </summary>
        public event EventHandler GoToCode;

        public void InvokeGoToCode() => GoToCode?.Invoke(this, EventArgs.Empty);
        #endregion
    }
}
