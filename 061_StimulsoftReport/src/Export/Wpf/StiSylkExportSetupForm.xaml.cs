/*
 * Shows a modal setup dialog for SYLK export and exposes the user's choices (page range,
 * open-after-export, data-only mode and text encoding) as read-only properties for the caller to
 * read after the dialog closes. The constructor names the window, localizes it and restores each
 * control from StiSettings under that name. This_Closed writes the same keys back. The setup
 * therefore persists between sessions. Two expander states are stored inverted, and the encoding
 * is stored as a combo box index rather than as an encoding.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Export.Wpf
{
    public partial class StiSylkExportSetupForm : StiWindow
    {
        /// <summary>
        /// Reads the embedded pagesRange control on every access, so the result reflects the
        /// selection at the moment it is read.
        /// </summary>
        public StiPagesRange PagesRange => pagesRange.GetPagesRange();
        /// <summary>
        /// An indeterminate (null) check state counts as unchecked.
        /// </summary>
        public bool OpenAfterExport => checkBoxOpenAfterExport.IsChecked ?? false;

        public int CurrentPage
        {
            get => pagesRange.CurrentPage;
            set => pagesRange.CurrentPage = value;
        }

        /// <summary>
        /// Hiding uses Collapsed so the checkbox gives up its layout space; the getter also reports
        /// false for Hidden.
        /// </summary>
        public bool OpenAfterExportVisible
        {
            get => checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            set => checkBoxOpenAfterExport.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool OpenAfterExportEnabled
        {
            get => checkBoxOpenAfterExport.IsEnabled;
            set => checkBoxOpenAfterExport.IsEnabled = value;
        }

        public bool ExportDataOnly => checkBoxExportDataOnly.IsChecked ?? false;

        public Encoding Encoding
        {
            get
            {
                // Only an explicit false parses the combo text. A checked or indeterminate box
                // falls through to ASCII.
                if (checkBoxUseDefaultSystemEncoding.IsChecked == false)
                {
                    try
                    {
                        // The combo text must be a numeric code page. Text such as "abc" makes
                        // int.Parse throw, the empty catch swallows it, and ASCII is returned. An
                        // unknown number makes GetEncoding throw and gives the same ASCII result.
                        return Encoding.GetEncoding(int.Parse(comboBoxEncoding.Text));
                    }
                    catch { }
                }

                return Encoding.ASCII;
            }
        }

        public bool UseDefaultSystemEncoding => checkBoxUseDefaultSystemEncoding.IsChecked ?? false;

        #region Methods
        /// <summary>
        /// Localized strings mark access keys with '&amp;', and WPF expects '_', so the character
        /// is swapped on every captioned control.
        /// </summary>
        private void Localize()
        {
            Title = StiLocalization.Get("Export", "title").Replace("&", "_");

            checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
            checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly");
            checkBoxUseDefaultSystemEncoding.Content = StiLocalization.Get("Export", "UseDefaultSystemEncoding");
            // The colon is stripped from the encoding label text.
            labelEncoding.Text = StiLocalization.Get("Export", "Encoding").Replace(":", "");

            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops it routing further; setting DialogResult closes the
            // modal dialog with a true result.
            e.Handled = true;
            DialogResult = true;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Reloads the store, overwrites this window's keys, then saves. The keys are taken
            // from Name, so they must match those the constructor read.
            StiSettings.Load();
            StiSettings.Set(Name, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked ?? false);

            // Both expanders are saved as "collapsed" flags, the inverse of IsExpanded. The
            // constructor negates them back.
            StiSettings.Set(Name, "ExportSettings", !expanderExportSettings.IsExpanded);
            StiSettings.Set(Name, "PagesRanges", !pagesRange.expander.IsExpanded);

            StiSettings.Set(Name, "ExportDataOnly", checkBoxExportDataOnly.IsChecked ?? false);
            // Saves the selected index, not the encoding itself. Reordering the combo items
            // changes what a saved index restores.
            StiSettings.Set(Name, "Encoding", comboBoxEncoding.SelectedIndex, false);
            StiSettings.Set(Name, "UseDefaultSystemEncoding", checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
            StiSettings.Save();
        }
        #endregion

        #region Handlers.Event
        private void CheckBoxUseDefaultSystemEncoding_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can fire while the XAML is still loading, before every named element is
            // assigned, so the handler quits until all three exist.
            if (checkBoxUseDefaultSystemEncoding == null) return;
            if (labelEncoding == null) return;
            if (comboBoxEncoding == null) return;

            // A checked "use default" box disables both the encoding label and the combo box.
            labelEncoding.IsEnabled = !(checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
            comboBoxEncoding.IsEnabled = !(checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
        }
        #endregion

        #region Ctor
        public StiSylkExportSetupForm()
        {
            InitializeComponent();
            // The designer gets only the built visual tree, with no help link, settings or
            // localization.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            HelpUrl = StiHelpProvider.Viewer.ExportsDataSylk;

            Icon = StiAppIconHelper.Get();
            // Name must be set before any settings call, because it is the key prefix for every
            // stored value.
            Name = StiWindowHelper.GetName(this);
            Localize();

            StiSettings.Load();
            // Each saved value defaults to the control's current XAML state, so a missing key
            // leaves the control unchanged.
            checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(Name, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked ?? false);

            // Stored as a collapsed flag, so a saved true gives IsExpanded = false.
            expanderExportSettings.IsExpanded = !StiSettings.GetBool(Name, "ExportSettings", !expanderExportSettings.IsExpanded);
            pagesRange.expander.IsExpanded = !StiSettings.GetBool(Name, "PagesRanges", !pagesRange.expander.IsExpanded);

            checkBoxExportDataOnly.IsChecked = StiSettings.GetBool(Name, "ExportDataOnly", checkBoxExportDataOnly.IsChecked ?? false);
            checkBoxUseDefaultSystemEncoding.IsChecked = StiSettings.GetBool(Name, "UseDefaultSystemEncoding", checkBoxUseDefaultSystemEncoding.IsChecked ?? false);
            // Restores the saved combo index, defaulting to the first item.
            comboBoxEncoding.SelectedIndex = StiSettings.GetInt(Name, "Encoding", 0, false);
        }

        #endregion
    }
}
