/*
 * Builds the Print panel of the designer's 2010-style application menu by localizing its captions
 * and routing its three buttons to the quick print, print and preview actions. Each click first
 * unchecks the designer's application menu button. It then invokes the matching main-menu action
 * with the designer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Control for 2010 menu Print item
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiMenuItem2010PrintUserControl : UserControl
    {
        private StiWpfDesignerControl designer = null;

        private void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("Buttons", "Print");

            // Strips the "&" marker and the "..." suffix from the menu caption so it reads as a
            // plain title.
            this.biQuickPrintTitleLabel.Text = StiLocalization.Get("Buttons", "QuickPrint").Replace("&", "").Replace("...", "");
            this.biQuickPrintLabel.Text = StiLocalization.Get("HelpDesigner", "menuPrintQuick");

            // The title reuses the Print button caption and is cleaned the same way.
            this.biPrintTitleLabel.Text = StiLocalization.Get("Buttons", "Print").Replace("&", "").Replace("...", "");
            this.biPrintLabel.Text = StiLocalization.Get("HelpDesigner", "menuPrint");

            this.biPreviewTitleLabel.Text = StiLocalization.Get("MainMenu", "menuFileReportPreview").Replace("&", "").Replace("...", "");
            this.biPreviewLabel.Text = StiLocalization.Get("HelpDesigner", "menuPrintPreview");
        }

        private void biQuickPrint_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportQuickPrint(this.designer);
        }

        private void biPrint_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportPrint(this.designer);
        }

        private void biPreview_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportPreview(this.designer);
        }

        public StiMenuItem2010PrintUserControl() : this(null)
        {

        }

        public StiMenuItem2010PrintUserControl(StiWpfDesignerControl designer)
        {
            InitializeComponent();
            // Localize only sets this control's text blocks, so it can run before designer is
            // assigned; only the click handlers need designer.
            Localize();
            this.designer = designer;
        }
    }
}
