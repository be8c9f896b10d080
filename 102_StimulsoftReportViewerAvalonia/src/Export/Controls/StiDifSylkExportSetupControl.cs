/*
 * Provides an Avalonia settings panel where the user picks a code page from a fixed list of
 * eleven, or chooses the default system encoding, and toggles a data-only export flag. The
 * constructor loads the XAML, looks up the named controls, applies localized texts and theme
 * colours, and fills the combo box. It then restores the last choices from StiSettings under a key
 * equal to the class name. Callers read the choices through the ExportDataOnly, Encoding and
 * UseDefaultSystemEncoding properties, and call SaveSettings to store them for the next time the
 * panel is built.
 */
using System;
using System.Text;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiDifSylkExportSetupControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Key under which StiSettings keeps this panel's values; it is the runtime type name, so a
        /// subclass would get its own entries.
        /// </summary>
        private string settingsName;

        /// <summary>
        /// Filled by InitializeComponent from the XAML name scope; these fields stay null if the
        /// scope or a name is not found.
        /// </summary>
        internal StackPanel panelEncoding;
        internal TextBlock labelEncoding;
        internal Image labelEncodingImageInfo;
        internal ComboBox comboBoxEncoding;
        internal CheckBox checkBoxUseDefaultSystemEncoding;
        internal CheckBox checkBoxExportDataOnly;
        #endregion

        #region Properties
        public bool ExportDataOnly
        {
            get
            {
                return checkBoxExportDataOnly.IsChecked ?? false;
            }
            set
            {
                checkBoxExportDataOnly.IsChecked = value;
            }
        }

        public Encoding Encoding
        {
            get
            {
                // IsChecked is compared with false, so an indeterminate (null) box also falls back
                // to ASCII. The combo items are code page numbers, so the selected item is cast to
                // int, and any exception from GetEncoding drops through to the ASCII return.
                if ((checkBoxUseDefaultSystemEncoding.IsChecked == false) && (comboBoxEncoding.SelectedItem != null))
                {
                    try
                    {
                        return Encoding.GetEncoding((int)comboBoxEncoding.SelectedItem);
                    }
                    catch (Exception)
                    {
                    }
                }

                return Encoding.ASCII;
            }
            set
            {
                // Maps a code page back to its position in the list built in the constructor, e.g.
                // 852 selects index 2; any other code page leaves the current selection unchanged.
                switch (value.CodePage)
                {
                    case 437: comboBoxEncoding.SelectedIndex = 0; break;
                    case 850: comboBoxEncoding.SelectedIndex = 1; break;
                    case 852: comboBoxEncoding.SelectedIndex = 2; break;
                    case 857: comboBoxEncoding.SelectedIndex = 3; break;
                    case 860: comboBoxEncoding.SelectedIndex = 4; break;
                    case 861: comboBoxEncoding.SelectedIndex = 5; break;
                    case 862: comboBoxEncoding.SelectedIndex = 6; break;
                    case 863: comboBoxEncoding.SelectedIndex = 7; break;
                    case 865: comboBoxEncoding.SelectedIndex = 8; break;
                    case 866: comboBoxEncoding.SelectedIndex = 9; break;
                    case 869: comboBoxEncoding.SelectedIndex = 10; break;
                }
            }
        }

        public bool UseDefaultSystemEncoding
        {
            get
            {
                return checkBoxUseDefaultSystemEncoding.IsChecked ?? false;
            }
            set
            {
                checkBoxUseDefaultSystemEncoding.IsChecked = value;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Each helper gets a visible caption and a help text; the encoding caption is paired
            // with its info image inside panelEncoding.
            StiTextBlockInfoCreator.Do(panelEncoding, labelEncoding, labelEncodingImageInfo, StiLocalization.Get("Export", "Encoding"), null, StiLocalization.Get("HelpViewer", "EncodingData"));
            StiCheckBoxInfoCreator.Do(checkBoxUseDefaultSystemEncoding, StiLocalization.Get("Export", "UseDefaultSystemEncoding"), null, StiLocalization.Get("HelpViewer", "UseDefaultSystemEncoding"));
            StiCheckBoxInfoCreator.Do(checkBoxExportDataOnly, StiLocalization.Get("Export", "ExportDataOnly"), null, StiLocalization.Get("HelpViewer", "ExportDataOnly"));
        }

        private void DoTheming()
        {
            labelEncoding.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        public StiDifSylkExportSetupControl()
        {
            // Must run first, because Localize, DoTheming and the steps below all dereference the
            // control fields it assigns.
            InitializeComponent();

            this.settingsName = this.GetType().Name;

	        Localize();
	        DoTheming();

            var encodings = new int[] { 437, 850, 852, 857, 860, 861, 862, 863, 865, 866, 869 };
            this.comboBoxEncoding.ItemsSource = encodings;
            // The stored value is an index into encodings, not a code page; an index of 11 or more
            // is ignored and the XAML selection is kept.
            var selectedEncodingIndex = StiSettings.GetInt(this.settingsName, "Encoding");
            if (selectedEncodingIndex < encodings.Length)
                this.comboBoxEncoding.SelectedIndex = selectedEncodingIndex;

            // The current checkbox state, with false for indeterminate, is the fallback used when
            // nothing has been stored yet.
            this.checkBoxExportDataOnly.IsChecked = StiSettings.GetBool(this.settingsName, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked ?? false);
            this.checkBoxUseDefaultSystemEncoding.IsChecked = StiSettings.GetBool(this.settingsName, "UseDefaultSystemEncoding", this.checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                panelEncoding = nameScope.Find<StackPanel>("panelEncoding");
                labelEncoding = nameScope.Find<TextBlock>("labelEncoding");
                labelEncodingImageInfo = nameScope.Find<Image>("labelEncodingImageInfo");
                comboBoxEncoding = nameScope.Find<ComboBox>("comboBoxEncoding");
                checkBoxUseDefaultSystemEncoding = nameScope.Find<CheckBox>("checkBoxUseDefaultSystemEncoding");
                checkBoxExportDataOnly = nameScope.Find<CheckBox>("checkBoxExportDataOnly");
            }
        }

        /// <summary>
        /// Stores the combo index rather than the code page, matching how the constructor reads it
        /// back; -1 is stored when nothing is selected.
        /// </summary>
        internal void SaveSettings()
        {
            StiSettings.Set(this.settingsName, "Encoding", this.comboBoxEncoding.SelectedIndex);
            StiSettings.Set(this.settingsName, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked ?? false);
            StiSettings.Set(this.settingsName, "UseDefaultSystemEncoding", this.checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
        }

        /// <summary>
        /// Dims and disables the encoding label and combo box while default system encoding is
        /// chosen, since the Encoding getter ignores the combo in that case.
        /// </summary>
        private void CheckBoxUseDefaultSystemEncoding_Checked(object sender, RoutedEventArgs e)
        {
            // Returns early while any of these controls is still unassigned, as the fields are set
            // only after the XAML has been loaded.
            if (this.checkBoxUseDefaultSystemEncoding == null) return;
            if (this.labelEncoding == null) return;
            if (this.comboBoxEncoding == null) return;

            this.labelEncoding.IsEnabled = !(this.checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
            this.labelEncoding.Opacity = (this.checkBoxUseDefaultSystemEncoding.IsChecked ?? false) ? 0.5 : 1;
            this.comboBoxEncoding.IsEnabled = !(this.checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
        }
        #endregion

        /// <summary>
        /// Unlike the private overload, this one can skip loading the XAML and calls FindNameScope
        /// again for each control, leaving every field null if there is no name scope.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);
            panelEncoding = this.FindNameScope()?.Find<StackPanel>("panelEncoding");
            labelEncoding = this.FindNameScope()?.Find<TextBlock>("labelEncoding");
            labelEncodingImageInfo = this.FindNameScope()?.Find<Image>("labelEncodingImageInfo");
            comboBoxEncoding = this.FindNameScope()?.Find<ComboBox>("comboBoxEncoding");
            checkBoxUseDefaultSystemEncoding = this.FindNameScope()?.Find<CheckBox>("checkBoxUseDefaultSystemEncoding");
            checkBoxExportDataOnly = this.FindNameScope()?.Find<CheckBox>("checkBoxExportDataOnly");
        }
    }
}
