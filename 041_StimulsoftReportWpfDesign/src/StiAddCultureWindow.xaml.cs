/*
 * Shows a dialog where the user picks or types a culture name. The constructor fills the drop-down
 * list and then localizes the captions. Picking a list item closes the popup and copies that
 * culture's Name into the text box. OK closes the dialog with a true result only when the text box
 * holds non-blank text, and the caller then reads SelectedCultureName. In design mode the list is
 * not built and no captions are localized.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiAddCultureWindow : StiWindow
    {
        #region Classes.CultureWrapper
        /// <summary>
        /// Wraps a CultureInfo so the list box shows its display name followed by its code in
        /// parentheses, through ToString.
        /// </summary>
        private class CultureWrapper
        {
            public CultureInfo Culture { get; }

            public override string ToString() => $"{Culture.DisplayName}  ({Culture.Name})";

            public CultureWrapper(CultureInfo culture)
            {
                Culture = culture;
            }
        }
        #endregion


        #region Properties
        /// <summary>
        /// Returns the text box content untrimmed, so any surrounding whitespace reaches the
        /// caller; the OK check trims only to test for emptiness.
        /// </summary>
        internal string SelectedCultureName => this.textBoxCultures.Text;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormGlobalizationEditor", "title");

            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");

            // Every ampersand is stripped from the localized button captions before they are
            // shown.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }

        private void BuildCultures()
        {
            // Cultures named here are moved to the top of the list in this order, and names that
            // GetCultures does not return are skipped.
            string[] topCultures = new string[]
            {
                "en-US", "en-GB", "zh-CN", "nb-NO", "el-GR", "fr-FR", "de-DE", "it-IT", "ko-KR", "pt-BR", "pt-PT", "es-ES", "ja-JP", "cs-CZ", "ar-SA"
            };

            var listTopCultures = new List<CultureWrapper>();
            // For example, if de-DE and en-US are both available, en-US still comes first because
            // the loop follows topCultures; the remaining cultures keep the order GetCultures
            // gave.
            var listCultures = GetCultures().Select(c => new CultureWrapper(c)).ToList();

            foreach (var topCulture in topCultures)
            {
                var culture = listCultures.FirstOrDefault(x => x.Culture.Name == topCulture);
                if (culture != null)
                {
                    // Removing the culture here keeps it from appearing a second time when the
                    // rest of the list is appended below.
                    listCultures.Remove(culture);
                    listTopCultures.Add(culture);
                }
            }

            listTopCultures.AddRange(listCultures);

            this.listBoxItems.ItemsSource = listTopCultures;
        }

        private static CultureInfo[] GetCultures()
        {
            // If the options hook returns null, all specific cultures are used instead; cultures
            // with a blank Name, such as the invariant culture, are then dropped.
            var cultures = StiOptions.Designer.InvokeGetCulturesListForGlobalizationEditor() ?? CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            return cultures.Where(c => !string.IsNullOrWhiteSpace(c.Name)).ToArray();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Text that is only whitespace counts as empty, so focus goes back to the text box and
            // the dialog stays open.
            if (this.textBoxCultures.Text.Trim().Length == 0)
            {
                this.textBoxCultures.Focus();
                return;
            }

            this.DialogResult = true;
        }

        private void ListBoxCultures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The popup closes on any selection change, even when nothing is selected afterwards.
            this.dropDownButton.ClosePopup();
            if (this.listBoxItems.SelectedItem is CultureWrapper comboCulture)
                this.textBoxCultures.Text = comboCulture.Culture.Name;
        }

        public StiAddCultureWindow()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            BuildCultures();
            Localize();
        }
        #endregion
    }
}
