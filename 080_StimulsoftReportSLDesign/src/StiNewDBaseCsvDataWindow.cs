/*
 * A dialog that asks the user for the path to a data source of the type passed to the constructor,
 * which is named in its title and label. Path reads and writes the path text box directly. OK
 * marks the dialog as accepted, while Cancel and Escape close it without doing so. Saved window
 * state is restored at construction and written back when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.SLDesign
{
    public partial class StiNewDBaseCsvDataWindow : StiWindow
    {
        #region Properties
        public string Path
        {
            get
            {
                return this.tbPath.Text;
            }
            set
            {
                this.tbPath.Text = value;
            }
        }               
        #endregion

        #region Methods
        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Marks the dialog as accepted, which Cancel and Escape never do.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marks Escape as handled so it does not travel on to other key handlers.
                e.Handled = true;
                Close();
            }
        }

        private void StiWindow_Closed(object sender, EventArgs e)
        {
            // Settings are loaded, updated with this window's state, then saved, in that order.
            StiSettings.Load();
            StiWindowHelper.SaveStateWindow(this);
            StiSettings.Save();
        }
        #endregion

        public StiNewDBaseCsvDataWindow(string dbType)
        {
            this.InitializeComponent();
            if (!StiApplicationHelper.IsInDesignMode)
            {
                this.Name = StiWindowHelper.GetName(this);
                // dbType fills the placeholder in the localized title and label texts.
                this.Title = string.Format(Loc.Get("Wizards", "NewData"), dbType);
                this.lbPath.Content = string.Format(Loc.Get("Wizards", "PathTo"), dbType);

				StiSettings.Load();
				StiWindowHelper.LoadStateWindow(this);

                // Focus is set only once the window has loaded, and the text box's layout is
                // updated first.
                this.Loaded += (d, e) =>
                {
                    this.tbPath.UpdateLayout();
                    this.tbPath.Focus();
                };
            }
        }
    }
}
