/*
 * Shows a dialog for choosing the data settings of a band component through the embedded
 * DataSelection control, which gets the component and the tab to open first. Confirming, by the OK
 * button or by double-clicking an item in the data source, master component or relation tree,
 * saves the selection, redraws the component in the WPF designer and closes with a true result.
 * Escape closes without saving. The window size is restored on open and stored on close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Images;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiBandWindow.xaml
    /// </summary>
    public partial class StiBandWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        private Report.Components.StiComponent component;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = Base.Localization.StiLocalization.Get("Components", "StiDataBand");
            // WPF marks access keys with an underscore, so the ampersand from the localized text
            // is turned into one.
            this.buttonOk.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void WindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The key is marked handled before closing so it does not travel on to other
                // handlers.
                e.Handled = true;
                this.Close();
            }
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            // The same default size is passed to LoadStateWindow in the constructor; keep the two
            // values equal.
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(697, 464));
        }

        private void buttonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Data must be saved before the designer update so the redraw shows the new settings;
            // setting DialogResult then closes the dialog.
            this.DataSelection.SaveData();

            // The component must belong to a report whose designer control is a
            // StiWpfDesignerControl, or this cast fails.
            StiWpfDesignerUpdate.Update((StiWpfDesignerControl)this.component.Report.Designer.DesignerControl, this.component);
            this.DialogResult = true;
        }
        #endregion

        #region Constructors
        public StiBandWindow(Stimulsoft.Report.Components.StiComponent component, StiDataSelectionControl.StartTab startTab)
        {
            this.InitializeComponent();
            // In the XAML designer there is no component to edit, so setup stops here.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.component = component;
            this.HelpUrl = StiHelpProvider.Report.CreatingListsDataSourceOfDataBand;
            this.Name = StiWindowHelper.GetName(this);

            Localize();

            this.DataSelection.Component = component;
            this.DataSelection.TabulatorTabIndex = startTab;

            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(697, 464), true);
            // A double-click in any of the three trees acts like OK, with a null sender, and
            // confirms the current selection.
            this.DataSelection.tvDataSources.MouseDoubleClick += (a, b) => buttonOkClick(null, new RoutedEventArgs());
            this.DataSelection.tvMasterComponent.MouseDoubleClick += (a, b) => buttonOkClick(null, new RoutedEventArgs());
            this.DataSelection.tvRelations.MouseDoubleClick += (a, b) => buttonOkClick(null, new RoutedEventArgs());
        }
        #endregion
    }
}
