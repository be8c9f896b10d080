/*
 * Lets the user pick one of the HTML, HTML5 or MHT export formats and set its options, then turns
 * those choices into an export settings object. The format combo box picks which child setup
 * control the presenter shows: HTML and MHT share one child control and HTML5 has its own. The
 * ExportFormat property follows the combo selection through CheckState, and the ImageFormat and
 * CompressToArchive properties read from the matching child control based on it. Values come from
 * StiSettings when the control is built, and SaveSettings writes them back under a section named
 * after the control's type.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Plans;
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Text;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    /// <summary>
    /// Composite export page for the HTML family; most public properties forward to one of the two
    /// child setup controls created in the constructor.
    /// </summary>
    public class StiHtmlGroupExportSetupControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Kept in step with the combo box by CheckState; ImageFormat, CompressToArchive and
        /// SaveSettings use it to choose which child control to read.
        /// </summary>
        public StiExportFormat ExportFormat { get; set; } = StiExportFormat.Html;
        #endregion

        #region Fields
        /// <summary>
        /// Section name for StiSettings, taken from the runtime type name, so every value this
        /// control stores or reads is grouped under it.
        /// </summary>
        string settingsName;
        StiHtmlExportSetupControl htmlExportSetupControl;
        StiHtml5ExportSetupControl html5ExportSetupControl;
        #endregion

        #region Methods
        public StiHtmlGroupExportSetupControl()
        {
            // Must run first: it loads the XAML and fills the named element fields that every
            // later step uses.
            this.InitializeComponent();

            settingsName = this.GetType().Name;

            // Both child controls are created up front and kept alive, so switching formats only
            // swaps the presenter content and keeps each control's state.
            htmlExportSetupControl = new StiHtmlExportSetupControl { Margin = new Thickness(0, 12, 0, 0) };
            html5ExportSetupControl = new StiHtml5ExportSetupControl { Margin = new Thickness(0, 12, 0, 0) };

            this.Localize();
            this.DoTheming();

            // Only formats enabled in the viewer options are listed, so the list can hold zero to
            // three entries in a fixed HTML, HTML5, MHT order.
            var items = new System.Collections.Generic.List<ExportInfo>();
            if (StiOptions.Viewer.Windows.Exports.ShowHtml)
                items.Add(new ExportInfo(StiExportFormat.Html, "HTML"));

            if (StiOptions.Viewer.Windows.Exports.ShowHtml5)
                items.Add(new ExportInfo(StiExportFormat.Html5, "HTML5"));

            if (StiOptions.Viewer.Windows.Exports.ShowMht)
                items.Add(new ExportInfo(StiExportFormat.Mht, "MHT"));

            this.comboBoxType.ItemsSource = items;
            // Subscribed before the stored type is applied below, so setting SelectedIndex also
            // runs CheckState.
            this.comboBoxType.SelectionChanged += this.ComboBoxType_SelectionChanged;

            // load export settings
            StiSettings.Load();

            // Each value falls back to the given default when the section has no stored entry.
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(settingsName, "PagesRanges", true);
            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(settingsName, "ExportSettings", false);
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(settingsName, "OpenAfterExport", false);
            this.htmlExportSetupControl.checkBoxAddPageBreaks.IsChecked = StiSettings.GetBool(settingsName, "AddPageBreaks", false);
            this.htmlExportSetupControl.comboBoxScale.SelectedIndex = StiSettings.GetInt(settingsName, "Scale", 3);
            this.htmlExportSetupControl.checkBoxEmbeddedImagesData.IsChecked = StiSettings.GetBool(settingsName, "UseEmbeddedImages", false);
            // Both child controls read the same "ImageFormat" key; SaveSettings writes it from
            // whichever control matches the current format.
            this.html5ExportSetupControl.comboBoxImageFormat.SelectedIndex = StiSettings.GetInt(settingsName, "ImageFormat", 0);
            this.htmlExportSetupControl.comboBoxImageFormat.SelectedIndex = StiSettings.GetInt(settingsName, "ImageFormat", 0);

            // The stored format is an enum value, not a list index, because the list changes with
            // the viewer options.
            var type = StiSettings.GetInt(settingsName, "Type", (int)StiExportFormat.Html);
            var index = 0;
            // Finds the position of the stored format. Example: with HTML hidden, the list is
            // HTML5, MHT and a stored MHT gives index 1. If the stored format is not listed, the
            // loop ends with index equal to the item count.
            foreach (ExportInfo info in this.comboBoxType.Items)
            {
                if ((int)info.Format == type)
                    break;

                index++;
            }

            // Falls back to the first entry when the stored format was not found among the listed
            // items.
            this.comboBoxType.SelectedIndex = index < items.Count ? index : 0;

            // The presenter content is set again once the template is applied; the handler
            // unsubscribes itself after one run.
            this.TemplateApplied += this.This_TemplateApplied;
        }

        /// <summary>
        /// Casts the current selection, so a format must be selected when this is called.
        /// </summary>
        public StiExportFormat GetExportFormat()
        {
            return ((ExportInfo)this.comboBoxType.SelectedItem).Format;
        }

        /// <summary>
        /// Builds a new settings object from the current UI state on every call; the concrete type
        /// depends on the selected format.
        /// </summary>
        public StiHtmlExportSettings GetExportSettings()
        {
            // Selecting the first entry when nothing is selected also fires the selection handler,
            // which updates ExportFormat before ImageFormat is read below.
            if (this.comboBoxType.SelectedItem == null)
                this.comboBoxType.SelectedIndex = 0;

            switch (((ExportInfo)this.comboBoxType.SelectedItem).Format)
            {
                case StiExportFormat.Html:
                    {
                        // HTML takes zoom, mode, page breaks and embedded images from the HTML
                        // child control; quality is always High.
                        return new StiHtmlExportSettings
                        {
                            CompressToArchive = true,
                            HtmlType = StiHtmlType.Html,
                            PageRange = this.PagesRange,
                            Zoom = this.Zoom,
                            ExportMode = this.ExportMode,
                            ExportQuality = StiHtmlExportQuality.High,
                            AddPageBreaks = this.AddPageBreaks,
                            UseEmbeddedImages = this.UseEmbeddedImages,
                            ImageFormat = ImageFormat
                        };
                    }

                case StiExportFormat.Html5:
                    {
                        // HTML5 takes resolution, image quality and continuous pages from the
                        // HTML5 child control, and none of the HTML zoom or mode options.
                        return new StiHtml5ExportSettings
                        {
                            CompressToArchive = true,
                            HtmlType = StiHtmlType.Html5,
                            PageRange = this.PagesRange,
                            ImageResolution = Resolution,
                            ImageQuality = ImageQuality,
                            ContinuousPages = ContinuousPages,
                            ImageFormat = ImageFormat
                        };
                    }

                case StiExportFormat.Mht:
                    {
                        // MHT uses the same HTML child control options as HTML, without embedded
                        // images, and always writes UTF-8.
                        return new StiMhtExportSettings
                        {
                            CompressToArchive = true,
                            HtmlType = StiHtmlType.Mht,
                            PageRange = this.PagesRange,
                            Zoom = this.Zoom,
                            ExportMode = this.ExportMode,
                            ExportQuality = StiHtmlExportQuality.High,
                            AddPageBreaks = this.AddPageBreaks,
                            Encoding = Encoding.UTF8,
                            ImageFormat = ImageFormat
                        };
                    }
            }

            // Reached only for a format outside the three cases above.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Persists the current UI state under settingsName. The store is loaded before the values
        /// are set and then saved at the end.
        /// </summary>
        public void SaveSettings()
        {
            StiSettings.Load();

            StiSettings.Set(settingsName, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(settingsName, "PagesRanges", this.pagesRange.expander.IsExpanded);
            StiSettings.Set(settingsName, "ExportSettings", this.expanderExportSettings.IsExpanded);
            // Options from both child controls are written whatever format is selected, except the
            // image format, which depends on the format.
            StiSettings.Set(settingsName, "ContinuousPages", this.html5ExportSetupControl.checkBoxContinuousPages.IsChecked.GetValueOrDefault());

            if (this.ExportFormat == StiExportFormat.Html5)
            {
                StiSettings.Set(settingsName, "ImageFormat", this.html5ExportSetupControl.comboBoxImageFormat.SelectedIndex);
            }
            else
            {
                StiSettings.Set(settingsName, "ImageFormat", this.htmlExportSetupControl.comboBoxImageFormat.SelectedIndex);
                StiSettings.Set(settingsName, "UseEmbeddedImages", this.htmlExportSetupControl.checkBoxEmbeddedImagesData.IsChecked);
            }

            StiSettings.Set(settingsName, "ImageResolution", this.html5ExportSetupControl.comboBoxImageResolution.SelectedIndex);

            // Image quality is stored as text, and only when the selected item is a float.
            if (this.html5ExportSetupControl.comboBoxImageQuality.SelectedItem is float quality)
                StiSettings.Set(settingsName, "ImageQuality", quality.ToString());

            StiSettings.Set(settingsName, "AddPageBreaks", this.htmlExportSetupControl.checkBoxAddPageBreaks.IsChecked.GetValueOrDefault());

            // The format is saved as its enum value, matching how the constructor reads "Type"
            // back.
            if (this.comboBoxType.SelectedItem is ExportInfo info)
                StiSettings.Set(settingsName, "Type", (int)info.Format);

            StiSettings.Set(settingsName, "Scale", this.htmlExportSetupControl.comboBoxScale.SelectedIndex);
            StiSettings.Set(settingsName, "ExportMode", this.htmlExportSetupControl.comboBoxExportMode.SelectedIndex);
            StiSettings.Set(settingsName, "UseEmbeddedImages", this.htmlExportSetupControl.checkBoxEmbeddedImagesData.IsChecked.GetValueOrDefault());

            StiSettings.Save();
        }

        /// <summary>
        /// Delegates to the page range control, which owns parsing and showing the range.
        /// </summary>
        public StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
            set
            {
                this.pagesRange.SetPagesRange(value);
            }
        }

        public bool OpenAfterExport
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();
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

        /// <summary>
        /// Lets the host hide or disable the open-after-export option without touching the check
        /// box directly.
        /// </summary>
        public bool OpenAfterExportVisible
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsVisible;
            }
            set
            {
                this.checkBoxOpenAfterExport.IsVisible = value;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsEnabled;
            }
            set
            {
                this.checkBoxOpenAfterExport.IsEnabled = value;
            }
        }

        public bool ContinuousPages
        {
            get
            {
                return html5ExportSetupControl.ContinuousPages;
            }
            set
            {
                html5ExportSetupControl.ContinuousPages = value;
            }
        }

        public float Resolution
        {
            get
            {
                return html5ExportSetupControl.Resolution;
            }
            set
            {
                // The setter checks for a null child control; the getter reads it directly and so
                // expects the constructor to have run.
                if (this.html5ExportSetupControl != null)
                    this.html5ExportSetupControl.Resolution = value;
            }
        }

        public float ImageQuality
        {
            get
            {
                return html5ExportSetupControl.ImageQuality;
            }
            set
            {
                html5ExportSetupControl.ImageQuality = value;
            }
        }

        /// <summary>
        /// Read only here; it feeds UseEmbeddedImages in the HTML settings built by
        /// GetExportSettings.
        /// </summary>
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
            set
            {
                htmlExportSetupControl.AddPageBreaks = value;
            }
        }

        public float Zoom
        {
            get
            {
                return htmlExportSetupControl.Zoom;
            }
            set
            {
                htmlExportSetupControl.Zoom = value;
            }
        }

        public StiHtmlExportMode ExportMode
        {
            get
            {
                return htmlExportSetupControl.ExportMode;
            }
            set
            {
                htmlExportSetupControl.ExportMode = value;
            }
        }

        /// <summary>
        /// Any format other than HTML5 uses the HTML child control, so MHT shares the image format
        /// with HTML.
        /// </summary>
        public ImageFormat ImageFormat
        {
            get
            {
                if (this.ExportFormat == StiExportFormat.Html5)
                    return html5ExportSetupControl.ImageFormat;
                else
                    return htmlExportSetupControl.ImageFormat;
            }
            set
            {
                if (this.ExportFormat == StiExportFormat.Html5)
                {
                    if (this.html5ExportSetupControl != null)
                        this.html5ExportSetupControl.ImageFormat = value;
                }
                else
                {
                    if (this.htmlExportSetupControl != null)
                        this.htmlExportSetupControl.ImageFormat = value;
                }
            }
        }

        /// <summary>
        /// Chooses its child control the same way as ImageFormat.
        /// </summary>
        internal bool CompressToArchive
        {
            get
            {
                if (this.ExportFormat == StiExportFormat.Html5)
                    return html5ExportSetupControl.CompressToArchive;
                else
                    return htmlExportSetupControl.CompressToArchive;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Each change of the format selection reruns CheckState so the presenter and ExportFormat
        /// match the new choice.
        /// </summary>
        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.CheckState();
        }

        /// <summary>
        /// Maps the selected format onto the presenter content and ExportFormat; with no selection
        /// it leaves both unchanged.
        /// </summary>
        internal void CheckState()
        {
            if (this.comboBoxType.SelectedIndex == -1)
                return;

            var type = this.comboBoxType.SelectedItem as ExportInfo;
            if (type != null)
            {
                switch (type.Format)
                {
                    case StiExportFormat.Html:
                        {
                            this.settingsPresenter.Content = this.htmlExportSetupControl;
                            this.ExportFormat = StiExportFormat.Html;
                            this.htmlExportSetupControl.EmbeddedImageDataVisible = true;
                            break;
                        }
                    case StiExportFormat.Mht:
                        {
                            // MHT reuses the HTML child control but hides the embedded image data
                            // option. The HTML case above turns it back on.
                            this.settingsPresenter.Content = this.htmlExportSetupControl;
                            this.ExportFormat = StiExportFormat.Mht;
                            this.htmlExportSetupControl.EmbeddedImageDataVisible = false;
                            break;
                        }
                    case StiExportFormat.Html5:
                        {
                            this.settingsPresenter.Content = this.html5ExportSetupControl;
                            this.ExportFormat = StiExportFormat.Html5;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Runs CheckState once after the template is applied, then removes itself so later
        /// template changes do not repeat it.
        /// </summary>
        private void This_TemplateApplied(object sender, TemplateAppliedEventArgs e)
        {
            this.TemplateApplied -= this.This_TemplateApplied;

            this.CheckState();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The label color comes from the current viewer theme.
        /// </summary>
        private void DoTheming()
        {
            this.labelType.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Combo box item that pairs a format with its display text; ToString returns the text so
        /// the combo box shows it.
        /// </summary>
        private class ExportInfo
        {
            #region Properties
            public StiExportFormat Format { get; set; }

            public string Text { get; set; }
            #endregion

            #region Methods
            public ExportInfo(StiExportFormat format, string text)
            {
                this.Format = format;
                this.Text = text;
            }

            public override string ToString()
            {
                return this.Text;
            }
            #endregion
        }
        #endregion

        #region Methods.Localize
        /// <summary>
        /// Localizes the components  of this 'UserControl'.
        /// </summary>
        private void Localize()
        {
            // Sets the type label text and its help hint from localized strings.
            Helpers.StiTextBlockInfoCreator.Do(
                this.panelType,
                this.labelType,
                this.labelTypeImageInfo,
                StiLocalization.Get("Export", "Type"),
                null,
                StiLocalization.Get("HelpViewer", "TypeExport"));

            Helpers.StiCheckBoxInfoCreator.Do(
                this.checkBoxOpenAfterExport,
                StiLocalization.Get("Export", "OpenAfterExport"),
                null,
                StiLocalization.Get("HelpViewer", "OpenAfterExport"));

            // Turns the '&' mnemonic marker in the localized text into the underscore that
            // Avalonia uses for access keys.
            var expanderExportSettingsHeader = StiLocalization.Get("Export", "Settings").Replace("&", "_");
            this.expanderExportSettings.Header = expanderExportSettingsHeader;
        }
        #endregion

        /// <summary>
        /// Loads the XAML and resolves each named element from the name scope. If there is no name
        /// scope, the fields stay null.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.pagesRange = nameScope.Find<StiPagesRangeControl>("pagesRange");
                this.expanderExportSettings = nameScope.Find<Expander>("expanderExportSettings");
                this.panelType = nameScope.Find<StackPanel>("panelType");
                this.labelType = nameScope.Find<TextBlock>("labelType");
                this.labelTypeImageInfo = nameScope.Find<Image>("labelTypeImageInfo");
                this.comboBoxType = nameScope.Find<ComboBox>("comboBoxType");
                this.settingsPresenter = nameScope.Find<ContentPresenter>("settingsPresenter");
                this.checkBoxOpenAfterExport = nameScope.Find<CheckBox>("checkBoxOpenAfterExport");
            }
        }

        /// <summary>
        /// Overload that can skip loading the XAML. Each lookup gets the name scope again and
        /// yields null when none is found.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml) AvaloniaXamlLoader.Load(this);

            this.pagesRange = this.FindNameScope()?.Find<StiPagesRangeControl>("pagesRange");
            this.expanderExportSettings = this.FindNameScope()?.Find<Expander>("expanderExportSettings");
            this.panelType = this.FindNameScope()?.Find<StackPanel>("panelType");
            this.labelType = this.FindNameScope()?.Find<TextBlock>("labelType");
            this.labelTypeImageInfo = this.FindNameScope()?.Find<Image>("labelTypeImageInfo");
            this.comboBoxType = this.FindNameScope()?.Find<ComboBox>("comboBoxType");
            this.settingsPresenter = this.FindNameScope()?.Find<ContentPresenter>("settingsPresenter");
            this.checkBoxOpenAfterExport = this.FindNameScope()?.Find<CheckBox>("checkBoxOpenAfterExport");
        }
        /// <summary>
        /// Named elements from the XAML, filled by InitializeComponent and used by the constructor
        /// and all the forwarding members.
        /// </summary>
        internal StiPagesRangeControl pagesRange;
        internal Expander expanderExportSettings;
        internal StackPanel panelType;
        internal TextBlock labelType;
        internal Image labelTypeImageInfo;
        internal ComboBox comboBoxType;
        internal ContentPresenter settingsPresenter;
        internal CheckBox checkBoxOpenAfterExport;
    }
}
