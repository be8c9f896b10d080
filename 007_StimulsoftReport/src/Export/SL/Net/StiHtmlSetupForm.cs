/*
 * Shows a dialog for choosing an HTML export type and its options, restoring the previous choices
 * from StiSettings when it is built and writing them back in Window_Closed. The type combo box
 * drives CheckState, which sets ExportFormat and shows either the table/div options control or the
 * HTML5 one. The public and internal properties forward the chosen values from those two controls.
 * ImageFormat and CompressToArchive choose their source control by ExportFormat, so they are only
 * meaningful after CheckState has run on load or on a selection change.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls.SL;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Export.SL.Net
{
    [DesignTimeVisible(false)]
    public class StiHtmlSetupForm : StiWindow
    {
        #region Fields
        internal StiToolTipService tooltipService;
        internal StiPagesRangeControl pagesRange;
        internal Expander expanderExportSettings;
        internal StiTextBlockInfo labelType;
        internal StiComboBox comboBoxType;
        internal StiHtmlExportSetupControl htmlExportSetupControl;
        internal StiHtml5ExportSetupControl html5ExportSetupControl;
        internal StiButton buttonOk;
        internal StiButton buttonCancel;
        private bool _contentLoaded;

        /// <summary>
        /// Stays HtmlTable until CheckState maps the combo box index to a format.
        /// </summary>
        private StiExportFormat exportFormat = StiExportFormat.HtmlTable;
        #endregion

        #region Constructor
        public StiHtmlSetupForm()
        {
            this.InitializeComponent();
            // In the designer only the XAML is loaded: no handlers are attached and no saved
            // settings are read.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.Loaded += new RoutedEventHandler(Windows_Loaded);
            
            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(ThisHelpButtonClick);

            this.tooltipService = new StiToolTipService();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);

            this.AcceptControl = this.buttonOk;

            this.Localize();

            // The handler is attached before the saved Type index is restored below, so a restored
            // index that differs from the XAML default already runs CheckState.
            this.comboBoxType.SelectionChanged +=new SelectionChangedEventHandler(ComboBoxTypeSelectionChanged);

            // Expander states are stored inverted, so a stored true means collapsed. The default
            // is inverted too, so with no saved value an expander that starts expanded reads
            // false, is negated back to true, and stays as the XAML set it.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            this.comboBoxType.SelectedIndex = StiSettings.GetInt(this.Name, "Type", this.comboBoxType.SelectedIndex);

            this.htmlExportSetupControl.checkBoxAddPageBreaks.IsChecked = StiSettings.GetBool(this.Name, "AddPageBreaks", this.htmlExportSetupControl.checkBoxAddPageBreaks.IsChecked);
            this.htmlExportSetupControl.comboBoxScale.SelectedIndex = StiSettings.GetInt(this.Name, "Scale", this.htmlExportSetupControl.comboBoxScale.SelectedIndex);
            // Both option controls share one CompressToArchive key and one ImageFormat key, so the
            // value saved for whichever format was active last is applied to both controls.
            this.html5ExportSetupControl.checkBoxCompressToArchive.IsChecked = StiSettings.GetBool(this.Name, "CompressToArchive", false);
            this.htmlExportSetupControl.checkBoxCompressToArchive.IsChecked = StiSettings.GetBool(this.Name, "CompressToArchive", false);
            this.htmlExportSetupControl.checkBoxEmbeddedImagesData.IsChecked = StiSettings.GetBool(this.Name, "UseEmbeddedImages", false);
            this.html5ExportSetupControl.comboBoxImageFormat.SelectedIndex = StiSettings.GetInt(this.Name, "ImageFormat", this.htmlExportSetupControl.comboBoxImageFormat.SelectedIndex);
            this.htmlExportSetupControl.comboBoxImageFormat.SelectedIndex = StiSettings.GetInt(this.Name, "ImageFormat", this.htmlExportSetupControl.comboBoxImageFormat.SelectedIndex);
            this.htmlExportSetupControl.comboBoxExportMode.SelectedIndex = StiSettings.GetInt(this.Name, "ExportMode", this.htmlExportSetupControl.comboBoxExportMode.SelectedIndex);
            this.html5ExportSetupControl.checkBoxContinuousPages.IsChecked = StiSettings.GetBool(this.Name, "ContinuousPages", false);
            this.html5ExportSetupControl.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolution", this.html5ExportSetupControl.comboBoxImageResolution.SelectedIndex);
            this.htmlExportSetupControl.checkBoxCompressToArchive.IsChecked = StiSettings.GetBool(this.Name, "CompressToArchive", false);
        }
        #endregion

        #region Properties
        public StiExportFormat ExportFormat
        {
            get
            {
                return this.exportFormat;
            }
            set
            {
                this.exportFormat = value;
            }
        }

        /// <summary>
        /// Builds a fresh range from the pages control on every read rather than caching it.
        /// </summary>
        internal StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
        }

        public int CurrentPage
        {
            get
            {
                return this.pagesRange.CurrentPage;
            }
            set
            {
                this.pagesRange.CurrentPage = value;
            }
        }
        
        public bool ContinuousPages
        {
            get
            {
                return html5ExportSetupControl.ContinuousPages;
            }
        }

        public float Resolution
        {
            get
            {
                return html5ExportSetupControl.Resolution;
            }
        }

        public float ImageQuality
        {
            get
            {
                return html5ExportSetupControl.ImageQuality;
            }
        }
        
        internal bool UseEmbeddedImages
        {
            get
            {
                return htmlExportSetupControl.UseEmbeddedImages;
            }
        }

        public bool AddPageBreaks
        {
            get
            {
                return htmlExportSetupControl.AddPageBreaks;
            }
        }

        public float Zoom
        {
            get
            {
                return htmlExportSetupControl.Zoom;
            }
        }

        public StiHtmlExportMode ExportMode
        {
            get
            {
                return htmlExportSetupControl.ExportMode;
            }
        }

        /// <summary>
        /// HTML5 has its own image format combo box. HtmlTable and HtmlDiv both read the one on the
        /// table/div control.
        /// </summary>
        public ImageFormat ImageFormat
        {
            get
            {
                if (this.exportFormat == StiExportFormat.Html5)
                    return this.html5ExportSetupControl.ImageFormat;

                else
                    return this.htmlExportSetupControl.ImageFormat;
            }
        }

        /// <summary>
        /// Chooses its source control the same way ImageFormat does.
        /// </summary>
        internal bool CompressToArchive
        {
            get
            {
                if (this.exportFormat == StiExportFormat.Html5)
                    return this.html5ExportSetupControl.CompressToArchive;

                else
                    return this.htmlExportSetupControl.CompressToArchive;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Strips "..." from the export type caption and turns "&" into "_" in the title text,
            // then joins the two with " - ".
            this.Title = string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypeHtmlFile").Replace("...", ""), StiLocalization.Get("Export", "title").Replace("&", "_"));
            
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
            this.labelType.Text = StiLocalization.Get("Export", "Type");
            this.labelType.ToolTipText = StiLocalization.Get("HelpViewer", "TypeExport");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            // Releases the tooltip service created in the constructor once the window leaves the
            // visual tree.
            this.tooltipService.Clean();
        }

        private void ComboBoxTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckState();
        }

        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            // Relative help path handed to the online help viewer.
            const string helpUrl = "online/user-manual/exports_web_documents_html.htm";
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer(helpUrl);
        }

        private void Windows_Loaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Runs CheckState once on load so that visibility and ExportFormat match the restored
            // combo box index even when the restore raised no SelectionChanged.
            CheckState();
        }

        /// <summary>
        /// Saves the choices under this window's name, mirroring the keys read in the constructor,
        /// and then persists them with Save.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Negated to match the inverted storage that the constructor reads back.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "ContinuousPages", this.html5ExportSetupControl.checkBoxContinuousPages.IsChecked);
            // ImageFormat and CompressToArchive are taken from the control of the format active at
            // close, so reopening restores the values last shown to the user.
            if (this.exportFormat == StiExportFormat.Html5)
            {
                StiSettings.Set(this.Name, "ImageFormat", this.html5ExportSetupControl.comboBoxImageFormat.SelectedIndex);
                StiSettings.Set(this.Name, "CompressToArchive", this.html5ExportSetupControl.checkBoxCompressToArchive.IsChecked);
            }
            else
            {
                StiSettings.Set(this.Name, "ImageFormat", this.htmlExportSetupControl.comboBoxImageFormat.SelectedIndex);
                StiSettings.Set(this.Name, "CompressToArchive", this.htmlExportSetupControl.checkBoxCompressToArchive.IsChecked);
                StiSettings.Set(this.Name, "UseEmbeddedImages", this.htmlExportSetupControl.checkBoxEmbeddedImagesData.IsChecked);
            }
            StiSettings.Set(this.Name, "ImageResolution", this.html5ExportSetupControl.comboBoxImageResolution.SelectedIndex);
            StiSettings.Set(this.Name, "AddPageBreaks", this.htmlExportSetupControl.checkBoxAddPageBreaks.IsChecked);
            StiSettings.Set(this.Name, "Type", this.comboBoxType.SelectedIndex);

            // These keys are written again from the table/div control, and within this call the
            // later Set of a key replaces the earlier one.
            StiSettings.Set(this.Name, "Scale", this.htmlExportSetupControl.comboBoxScale.SelectedIndex);
            StiSettings.Set(this.Name, "ExportMode", this.htmlExportSetupControl.comboBoxExportMode.SelectedIndex);
            StiSettings.Set(this.Name, "CompressToArchive", this.htmlExportSetupControl.checkBoxCompressToArchive.IsChecked);
            StiSettings.Set(this.Name, "UseEmbeddedImages", this.htmlExportSetupControl.checkBoxEmbeddedImagesData.IsChecked);
            StiSettings.Save();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Only the OK path sets DialogResult to true. Cancel and Escape close without it, so
            // callers can tell acceptance apart.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from reaching other handlers before the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }
        
        /// <summary>
        /// Maps the type index to a format: 0 is HtmlTable, 1 is Html5 and 2 is HtmlDiv. Any other
        /// index, such as -1 with nothing selected, leaves the format and visibility unchanged.
        /// </summary>
        private void CheckState()
        {
            switch (this.comboBoxType.SelectedIndex)
            {
                case 0:
                    this.ExportFormat = StiExportFormat.HtmlTable;

                    this.htmlExportSetupControl.Visibility = Visibility.Visible;
                    // The embedded image option is shown for the table layout and hidden for the
                    // div layout in case 2, even though both use the same control.
                    this.htmlExportSetupControl.EmbeddedImageDataVisible = true;
                    this.html5ExportSetupControl.Visibility = Visibility.Collapsed;
                    break;

                case 1:
                    this.ExportFormat = StiExportFormat.Html5;

                    this.htmlExportSetupControl.Visibility = Visibility.Collapsed;
                    this.html5ExportSetupControl.Visibility = Visibility.Visible;                  
                    break;

                case 2:
                    this.ExportFormat = StiExportFormat.HtmlDiv;

                    this.htmlExportSetupControl.Visibility = Visibility.Visible;
                    this.htmlExportSetupControl.EmbeddedImageDataVisible = false;
                    this.html5ExportSetupControl.Visibility = Visibility.Collapsed;
                    break;
            }
        }
        #endregion

        #region Methods.InitializeComponent
        /// <summary>
        /// Loads the XAML once and binds the named elements to the fields. The _contentLoaded guard
        /// makes later calls do nothing, and tooltipService is not looked up here because the
        /// constructor creates it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.Viewer.SL;component/Export/Net/Categories/StiHtmlSetupForm.xaml", System.UriKind.Relative));
            this.pagesRange = ((StiPagesRangeControl)(this.FindName("pagesRange")));
            this.expanderExportSettings = ((Expander)(this.FindName("expanderExportSettings")));
            this.labelType = ((StiTextBlockInfo)(this.FindName("labelType")));
            this.comboBoxType = ((StiComboBox)(this.FindName("comboBoxType")));
            this.htmlExportSetupControl = ((StiHtmlExportSetupControl)(this.FindName("htmlExportSetupControl")));
            this.html5ExportSetupControl = ((StiHtml5ExportSetupControl)(this.FindName("html5ExportSetupControl")));
            this.buttonOk = ((StiButton)(this.FindName("buttonOk")));
            this.buttonCancel = ((StiButton)(this.FindName("buttonCancel")));
        }
        #endregion
    }
}
