/*
 * Background user control for the 2010-style ribbon main menu; the constructor only loads the
 * XAML-defined layout, and the control has an internal field for a new-item menu control.
 */
#region Using

using System.Windows.Controls;
using System.Windows;
using System.IO.IsolatedStorage;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.SLDesign.Ribbon
{
    public partial class RibbonMainMenu2010Background : UserControl
    {
        #region Fields
        internal StiMenuItem2010NewUserControl MenuItem2010NewUserControl;
        #endregion

        #region Constructors
        public RibbonMainMenu2010Background()
        {
            InitializeComponent();
        }
        #endregion
    }
}
