/*
 * Provides the Save page of the 2013-style designer main menu: each button handler first closes
 * the ribbon main tab control through the designer, then passes the designer to a save action.
 * Localize fills the title and button labels from localization resources and removes menu markers
 * so they read as plain captions. The designer field must be set before any handler runs, since
 * every handler reads it.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.SL;
using Stimulsoft.Base.Localization;
using System.IO.IsolatedStorage;
using System.Windows.Threading;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Web;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Blocks;

#endregion

namespace Stimulsoft.Report.SLDesign
{
	public partial class StiMenuItem2013SaveUserControl : UserControl
    {
        #region Methods

        #region Handlers

        internal void biReportSave_Click(object sender, RoutedEventArgs e)
        {
            // The menu is closed before the save action runs, so it is no longer open while that
            // action proceeds.
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeReportSave(this.designer);
        }

        private void biReportSaveAs_Click(object sender, RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeReportSaveAs(this.designer);
        }

        private void biPageSaveAs_Click(object sender, RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokePageSaveAs(this.designer);
        }

        private void biReportSaveAsToGoogleDocs_Click(object sender, RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();

            // Unlike the other save handlers, this one catches errors from the Google Docs save
            // and shows them through the exception provider, so they do not leave the click
            // handler.
            try
            {
                StiReportSaveGoogleDocsDialog.SaveReport(this.designer);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        #endregion

        public void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("Buttons", "Save");

            // Both '&' and '...' are removed here, so a resource text such as '&Save...' becomes
            // 'Save'.
            this.biReportSaveLabel.Text = StiLocalization.Get("MainMenu", "menuFileReportSave").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biReportSaveAsLabel.Text = StiLocalization.Get("MainMenu", "menuFileReportSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);
            // For this label and the next, only '...' is removed; any '&' in their resource text
            // stays in the caption.
            this.biReportSaveAsToGoogleDocsLabel.Text = StiLocalization.Get("MainMenu", "menuFileReportSaveAsToGoogleDocs").Replace("...", string.Empty);
            this.biPageSaveAsLabel.Text = StiLocalization.Get("MainMenu", "menuFilePageSaveAs").Replace("...", string.Empty);
        }
        #endregion
        
        public StiMenuItem2013SaveUserControl()
		{
			InitializeComponent();
		}

        #region Fields
        /// <summary>
        /// Owning designer; every handler uses it to close the ribbon menu and passes it to the
        /// save action.
        /// </summary>
        internal StiSLDesignerControl designer;

        internal TextBlock textBlockTitle;

        internal StiButton biReportSave;
        internal TextBlock biReportSaveLabel;

        internal StiButton biReportSaveAs;
        internal TextBlock biReportSaveAsLabel;

        internal StiButton biReportSaveAsToGoogleDocs;
        internal TextBlock biReportSaveAsToGoogleDocsLabel;

        internal StiButton biPageSaveAs;
        internal TextBlock biPageSaveAsLabel;
        #endregion
    }
}
