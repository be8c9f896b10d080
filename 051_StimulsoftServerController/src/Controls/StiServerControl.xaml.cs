using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Server.Controller.Controls
{
    /// <summary>
    /// The manager window's tabs: the storage (database and binary storage), SMTP and alarm settings of the
    /// current configuration.
    /// </summary>
    public partial class StiServerControl : UserControl
    {
        #region Properties
        public StiManagerWindow ManagerWindow { get; set; }

        /// <summary>
        /// Set when the server reports errors that nobody has viewed yet.
        /// </summary>
        public bool IsAlarmed { get; set; }
        #endregion

        #region Constructors
        public StiServerControl()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.smtpControl.ServerControl = this;
        }
        #endregion
    }
}
