/*
 * An empty user control kept out of the toolbox: its constructor only runs InitializeComponent,
 * which creates the components container and sets font-based auto-scaling, and Dispose releases
 * that container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Report.Design.Gauges.Editor
{
    [ToolboxItem(false)]
    public class StiCloudGaugeTypesControl : UserControl
    {
        #region Fields
        private IContainer components = null;
        #endregion

        #region Methods
        /// <summary>
        /// The container is disposed only when disposing is true; otherwise only the base cleanup
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Constructor
        public StiCloudGaugeTypesControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            this.components = new Container();
            base.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}
