/*
 * A modal dialog for editing a border in either a simple or an advanced tab. Each tab works on its
 * own clone of the given border, so the caller's object is left unchanged. On OK, the result of
 * the selected tab is exposed through Border and the dialog returns true. Cancel and Escape close
 * it without setting Border. Window state is loaded on construction and saved on close.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace ObtaFen.Editors
{
    public sealed partial class StiBorderEditorWindow : StiWindow
    {
        private StiDesignerControl designerControl;
        public StiBorder Border { get; private set; }

        public StiBorderEditorWindow(StiDesignerControl designerControl, StiBorder border)
        {
            InitializeComponent();
            // At design time the window stops here, so no icon, state or border setup runs.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.SimpleBorders;
            this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(300, 300), false);

            this.designerControl = designerControl;
            // Separate clones keep edits in one tab from showing up in the other.
            this.simpleBorder.CurrentBorder = (StiBorder)border.Clone();
            this.advancedBorder.CurrentBorder = (StiBorder)border.Clone();

            // An advanced border opens on the advanced tab; otherwise the tab selected by default
            // stays.
            if (border is StiAdvancedBorder)
                this.tabItemAdvanced.IsSelected = true;

            Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Border");
            this.tabItemSimple.Header = StiLocalization.Get("PropertyMain", "Simple");
            this.tabItemAdvanced.Header = StiLocalization.Get("PropertyMain", "Advanced");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The report is flagged as modified on OK even when the border was not changed.
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            // The simple tab yields CurrentBorder, while the advanced tab yields ResultBorder.
            this.Border = this.tabItemSimple.IsSelected ? this.simpleBorder.CurrentBorder : this.advancedBorder.ResultBorder;

            // For a window shown with ShowDialog, setting DialogResult also closes it.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops further handlers from acting on Escape.
                e.Handled = true;
                Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(300, 300));
        }
    }
}
