using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// Base of the report wizard forms: the report the wizard is started from (its dictionary and
    /// data are offered) and the report that the wizard builds on Finish.
    /// </summary>
    [ToolboxItem(false)]
    public class StiReportWizardForm : Form
    {
        #region Properties
        /// <summary>
        /// The report the wizard was started from.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report { get; set; }

        /// <summary>
        /// The report built by the wizard; null until the wizard is finished.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport CreatedReport { get; set; }
        #endregion
    }
}
