/*
 * Pairs a report variable with the label, input control, hint label and required marker shown for
 * it; Key is null without a variable.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Viewer
{
    internal sealed class StiParameterState
    {
        public StiVariable Variable { get; set; }

        public string Key => Variable?.Key;

        public Label Label { get; set; }

        public UserControl Control { get; set; }

        public Label HintLabel { get; set; }

        public Label RequiredIndicator { get; set; }
    }
}
