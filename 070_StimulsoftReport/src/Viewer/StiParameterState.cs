/*
 * Groups one report variable with the WinForms labels and input control shown for it, so a
 * parameter's UI parts travel together.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Viewer
{
    internal sealed class StiParameterState
    {
        public StiVariable Variable { get; set; }

        /// <summary>
        /// Null whenever Variable is null, rather than throwing.
        /// </summary>
        public string Key => this.Variable?.Key;

        public Label Label { get; set; }

        public UserControl Control { get; set; }

        public Label HintLabel { get; set; }

        public Label RequiredIndicator { get; set; }
    }
}
