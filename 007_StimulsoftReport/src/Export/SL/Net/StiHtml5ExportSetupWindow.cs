/*
 * Dialog that gathers options for an HTML5 export: a page range, whether pages run continuously,
 * the image format and the image quality. Each public getter reads the live control state, so a
 * caller gets whatever the controls show at the moment it asks. The constructor localizes the text
 * and restores expander and checkbox states from StiSettings under the window's Name. The Closed
 * handler writes the same keys back, so both sides must keep the same key names and the same
 * negated encoding for expanders.
 */
using Stimulsoft.Report.SL;
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Drawing.Printing;
using System.Drawing.Imaging;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiHtml5ExportSetupWindow : StiWindow
	{
        #region Properties
        /// <summary>
        /// Built on demand from the embedded range control; each read calls GetPagesRange again.
        /// </summary>
        public StiPagesRange PagesRange
        {
            get
            {
                return pagesRange.GetPagesRange();
            }
        }

        /// <summary>
        /// Passes straight through to the range control's CurrentPage in both directions.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return pagesRange.CurrentPage;
            }
            set
            {
                pagesRange.CurrentPage = value;
            }
        }

        public bool ContinuousPages
        {
            get
            {
                return this.checkBoxContinuousPages.IsChecked;
            }
        }
        
        /// <summary>
        /// Maps the combo index to a format: 0 is Jpeg, 1 is Gif and 2 is Bmp. Any other index,
        /// including -1 when nothing is selected, falls through to Png, so the combo's item order
        /// must stay in step with these cases.
        /// </summary>
        public ImageFormat ImageFormat
        {
            get
            {
                switch (this.comboBoxImageFormat.SelectedIndex)
                {
                    case 0:
                        return System.Drawing.Imaging.ImageFormat.Jpeg;

                    case 1:
                        return System.Drawing.Imaging.ImageFormat.Gif;

                    case 2:
                        return System.Drawing.Imaging.ImageFormat.Bmp;
                }

                return System.Drawing.Imaging.ImageFormat.Png;
            }
        }
        
        /// <summary>
        /// Converts the slider's percent scale to a fraction; a slider value of 75 yields 0.75.
        /// </summary>
        public float ImageQuality
        {
            get
            {
                return (float)this.sliderImageQuality.Value / 100;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Export", "title");

            this.labelImageFormat.Text = StiLocalization.Get("Export", "ImageFormat");
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
            this.checkBoxContinuousPages.Content = StiLocalization.Get("Export", "ContinuousPages");

            this.groupBoxImageQuality.Header = StiLocalization.Get("Export", "ImageQuality");
            this.labelResolution.Text = StiLocalization.Get("Export", "ImageResolution");            

            this.labelImageFormat.ToolTipText = StiLocalization.Get("HelpViewer", "ImageFormat");
            this.labelResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
            this.checkBoxContinuousPages.ToolTipText = StiLocalization.Get("HelpViewer", "ContinuousPages");                

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_web_documents_html5.htm");
        }

        /// <summary>
        /// Expander states are stored negated, so the saved flag means collapsed and an expanded
        /// settings panel writes false; the constructor negates again when reading, so both sides
        /// must change together.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);

            StiSettings.Set(this.Name, "ContinuousPages", this.checkBoxContinuousPages.IsChecked);            
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Escape is marked handled so it goes no further, then the window closes without setting
        /// DialogResult, the same outcome as Cancel.
        /// </summary>
        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
        
        public StiHtml5ExportSetupWindow()
        {
            this.InitializeComponent();

            // In the designer the constructor stops here, so no help button, localization or
            // StiSettings reads happen at design time.
            if (StiApplicationHelper.IsInDesignMode)
                return;

            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(ThisHelpButtonClick);
            
            this.AcceptControl = buttonOk;

            this.Localize();
            
            #region Interface
            // The default passed is the negated initial state, so with no stored entry the
            // expander keeps that state; a stored true starts it collapsed.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);

            this.checkBoxContinuousPages.IsChecked = StiSettings.GetBool(this.Name, "ContinuousPages", false);
            #endregion
        }
	}
}
