/*
 * A dialog for picking a culture. When not in design mode, the constructor fills the combo box
 * with cultures from StiCultureInfoHelper.GetCultures(). Each culture is wrapped so the list shows
 * its display name followed by its name in brackets. SelectedCultureName reads back the chosen
 * culture's name, or null when nothing is selected. OK closes the dialog with DialogResult true
 * only once an item is chosen. Cancel and Escape close it without setting a result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SL;

namespace Stimulsoft.Report.SLDesign
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiAddCultureWindow : StiWindow
    {
        #region Class CultureWrapper

        /// <summary>
        /// The combo box displays items through ToString, so this wrapper sets the list text, such
        /// as a display name followed by "[en-US]", while still keeping the CultureInfo for
        /// SelectedCultureName.
        /// </summary>
        private class CultureWrapper
        {
            public System.Globalization.CultureInfo Culture;
            public override string ToString()
            {
                return string.Format("{0} [{1}]", Culture.DisplayName, Culture.Name);
            }

            public CultureWrapper(System.Globalization.CultureInfo culture)
            {
                Culture = culture;
            }
        }
        #endregion

        internal string SelectedCultureName
        {
            get
            {
                var culture = comboBoxCultures.SelectedItem as CultureWrapper;

                if (culture != null)
                {
                    return culture.Culture.Name;
                }

                return null;
            }
        }


        public StiAddCultureWindow()
        {
            this.InitializeComponent();

            // In design mode the method returns before the list is filled and before localization
            // runs, so only the XAML-defined content shows.
            if (StiApplicationHelper.IsInDesignMode)
                return;

            this.AcceptControl = comboBoxCultures;

            var cultures = Report.SLDesign.Helpers.StiCultureInfoHelper.GetCultures();

            foreach (string cultureInfo in cultures)
            {
                // Empty names are skipped. The CultureInfo constructor throws on names it does not
                // know, and the empty catch drops those entries, so the list holds only cultures
                // that could be built.
                if (cultureInfo.Length > 0)
                {
                    try
                    {
                        this.comboBoxCultures.Items.Add(new CultureWrapper(new System.Globalization.CultureInfo(cultureInfo)));
                    }
                    catch { }
                }
            }

            this.Localize();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormGlobalizationEditor", "title");
            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // OK does nothing until an item is selected and its display text is not blank. Focus
            // goes back to the combo box, and the dialog stays open with no DialogResult.
            if (comboBoxCultures.SelectedItem == null ||
                comboBoxCultures.SelectedItem.ToString().Trim().Length == 0)
            {
                this.comboBoxCultures.Focus();
                return;
            }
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
                // Marking Escape as handled stops the key from going on to other handlers. The
                // window then closes, leaving DialogResult unset.
                e.Handled = true;
                this.Close();
            }
        }

        private void comboBoxCulturesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps OK disabled while nothing is selected, which backs up the check in
            // buttonOkClick.
            this.buttonOk.IsEnabled = this.comboBoxCultures.SelectedItem != null;
        }
    }
}
