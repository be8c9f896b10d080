/*
 * Shows a DBF export setting that lets the user pick a text encoding from the export service's
 * list of code page names. The constructor loads the XAML, binds the named controls, applies
 * localized label text and the theme colour, then fills the combo box and restores the last saved
 * index. SaveSettings stores the current index under the same key, so loading and saving share the
 * stored choice.
 */
using Avalonia;
using Avalonia.Markup.Xaml;
using Avalonia.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Text;
using Avalonia.Markup.Xaml;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiDbfExportSetupControl : UserControl
    {
        #region Fields

        private string settingsName;

        internal StackPanel panelEncoding;
        internal TextBlock labelEncoding;
        internal Image labelEncodingImageInfo;
        internal ComboBox comboBoxEncoding;

        #endregion

        #region Constructors

        public StiDbfExportSetupControl()
        {
            this.InitializeComponent();
            // The key is the runtime type name, so a derived control would keep its choice under
            // its own name.
            this.settingsName = this.GetType().Name;
            this.Localize();
            this.DoTheming();

            this.comboBoxEncoding.ItemsSource = StiDbfExportService.copePageNames;
            // Index 0 is selected first, so a stored index beyond the list keeps the first entry;
            // for example, a saved 12 with 10 names.
            this.comboBoxEncoding.SelectedIndex = 0;
            int index = StiSettings.GetInt(this.settingsName, "Encoding", 0);
            if (index < StiDbfExportService.copePageNames.Length) this.comboBoxEncoding.SelectedIndex = index;
        }

        #endregion

        #region Properties

        public Encoding Encoding
        {
            get
            {
                // Turns the displayed code page name back into an Encoding through the export
                // helper.
                return Stimulsoft.Report.Export.StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem.ToString());
            }
            set
            {
                this.comboBoxEncoding.SelectedItem = value.EncodingName;
            }
        }

        public int EncodingSelectedIndex => this.comboBoxEncoding.SelectedIndex;

        #endregion

        #region Methods

        /// <summary>
        /// NoDefine resets to the first entry; otherwise the first name that starts with the
        /// numeric code page is selected, such as 866 for an entry beginning "866". If no name
        /// matches, the selection is left as it was.
        /// </summary>
        internal void SetCodePage(StiDbfCodePages codePage)
        {
            if (codePage == StiDbfCodePages.NoDefine)
                this.comboBoxEncoding.SelectedIndex = 0;
            else
            {
                int index = 0;
                foreach (string codePageStr in StiDbfExportService.copePageNames)
                {
                    if (codePageStr.StartsWith(((int)codePage).ToString()))
                    {
                        this.comboBoxEncoding.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
        }

        private void Localize()
        {
            StiTextBlockInfoCreator.Do(this.panelEncoding, this.labelEncoding, this.labelEncodingImageInfo, StiLocalization.Get("Export", "Encoding"), null,
                StiLocalization.Get("HelpViewer", "EncodingData"));
        }

        private void DoTheming()
        {
            this.labelEncoding.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        internal void SaveSettings()
        {
            StiSettings.Set(this.settingsName, "Encoding", this.comboBoxEncoding.SelectedIndex);
        }

        /// <summary>
        /// Passing false skips loading the XAML and only binds the fields from the current name
        /// scope; without a name scope they stay null.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }

            panelEncoding = this.FindNameScope()?.Find<StackPanel>("panelEncoding");
            labelEncoding = this.FindNameScope()?.Find<TextBlock>("labelEncoding");
            labelEncodingImageInfo = this.FindNameScope()?.Find<Image>("labelEncodingImageInfo");
            comboBoxEncoding = this.FindNameScope()?.Find<ComboBox>("comboBoxEncoding");
        }


        #endregion
    }
}
