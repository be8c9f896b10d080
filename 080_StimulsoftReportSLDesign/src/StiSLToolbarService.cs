/*
 * Serves as an abstract base for designer toolbar services. It adds an overridable enabled flag
 * and an UpdateEnabledState hook whose base version does nothing, so subclasses decide how
 * enablement is refreshed.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using System.Windows.Controls;
using Stimulsoft.Report.Check;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.SLDesign
{
    public abstract class StiSLToolbarService : StiSLDesignerInitService
    {
        #region Methods
        public virtual void UpdateEnabledState()
        {
        }
        #endregion

        #region Properties
        public virtual bool IsEnabled { get; set; }
        #endregion
    }
}
