/*
 * Dialog that edits a report page's paper size, orientation and margins. The constructor fills the
 * text boxes from the page using the invariant culture and lists paper sizes after a leading
 * Custom entry. It then clears _lock, so later combo selections rewrite width and height. OK
 * parses and validates all six boxes in order and writes them to the page only if every one
 * passes, while switching orientation swaps width and height and rotates the margins. The
 * apply-to, scale and rebuild choices are restored from settings when the window opens and saved
 * when it closes.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SL.MessageBox;
using Stimulsoft.Report.Units;
#endregion

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Интерфейс редактирования параметров страницы.
    /// </summary>
    [DesignTimeVisible(false)]
    internal sealed partial class StiPageSizeWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The page being edited; only ButtonOkClick changes it.
        /// </summary>
        private readonly StiPage _page = null;

        /// <summary>
        /// Stays true until the constructor has filled the combo box, so selection changes made
        /// during Scan do not overwrite the text boxes.
        /// </summary>
        private readonly Boolean _lock = true;
        #endregion

        #region Methods
        /// <summary>
        /// When parsing failed or the value is out of range, shows an error naming propName,
        /// focuses the box and returns false. With lessThanEqual true, zero is rejected as well as
        /// negatives (width and height); with false, zero is allowed (margins). For example, "0"
        /// fails for Width but passes for Margins.Left.
        /// </summary>
        private Boolean CheckValue(bool result, double outValue, string propName, StiTextBox textBox, bool lessThanEqual)
        {
            bool isValid = true;

            if ((!result) ||
                (lessThanEqual && (outValue <= 0)) ||
                (!lessThanEqual && (outValue < 0)))
            {
                isValid = false;
                IStiMessageBox messageBox = StiMessageBoxHelper.GetMessageBox();
                messageBox.Show(string.Format("The property value '{0}' is not correct", propName),
                    StiLocalization.Get("FormPageSetup", "title"), StiMessageBoxButton.Ok, StiMessageBoxImage.Error, this);
                textBox.Focus();
            }

            return isValid;
        }

        private void ThemeInitialize()
        {
            // The margin and border adjustments apply only when the advanced settings window
            // option is on; otherwise the XAML layout is kept.
            if (!StiWindowInternalHelper.Options.AllowAdvancedSettingsWindow)
                return;

            stackPanel.Margin = new Thickness(0, 0, 0, 0);
            groupBoxPaper.Margin = new Thickness(0, 2, 0, 2);
            groupBoxPaper.BorderThickness = new Thickness(0, 1, 0, 1);
            groupBoxPaper.HeaderHorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            groupBoxOrientation.Margin = new Thickness(0, 2, 0, 2);
            groupBoxOrientation.BorderThickness = new Thickness(0, 1, 0, 1);
            groupBoxOrientation.HeaderHorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            groupBoxMargins.Margin = new Thickness(0, 2, 0, 2);
            groupBoxMargins.BorderThickness = new Thickness(0, 1, 0, 1);
            groupBoxMargins.HeaderHorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            groupBoxApplyTo.Margin = new Thickness(0, 2, 0, 2);
            groupBoxApplyTo.BorderThickness = new Thickness(0, 1, 0, 1);
            groupBoxApplyTo.HeaderHorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        }

        private void Localize()
        {
            Title = StiLocalization.Get("FormTitles", "PageSizeForm");

            buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok", 0);
            buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel", 0);

            groupBoxPaper.Header = StiLocalization.Get("PropertyMain", "Paper");
            labelSize.Text = StiLocalization.Get("PropertyMain", "Size");
            labelWidth.Text = StiLocalization.Get("FormPageSetup", "Width");
            labelHeight.Text = StiLocalization.Get("FormPageSetup", "Height");

            groupBoxOrientation.Header = StiLocalization.Get("PropertyMain", "Orientation");
            radioButtonPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            radioButtonLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");

            groupBoxMargins.Header = StiLocalization.Get("PropertyMain", "Margins");
            labelLeft.Text = StiLocalization.Get("FormPageSetup", "Left");
            labelRight.Text = StiLocalization.Get("FormPageSetup", "Right");
            labelTop.Text = StiLocalization.Get("FormPageSetup", "Top");
            labelBottom.Text = StiLocalization.Get("FormPageSetup", "Bottom");

            groupBoxApplyTo.Header = StiLocalization.Get("FormPageSetup", "ApplyTo");
            radioButtonAll.Content = StiLocalization.Get("Report", "RangeAll");
            radioButtonCurrentPage.Content = StiLocalization.Get("Report", "RangeCurrentPage");
            checkBoxScaleContent.Content = StiLocalization.Get("FormPageSetup", "ScaleContent");
            checkBoxRebuildReport.Content = StiLocalization.Get("FormPageSetup", "RebuildReport");
        }

        private void Scan()
        {
            double w = _page.PageWidth;
            double h = _page.PageHeight;

            comboBoxSize.Items.Clear();
            // Index 0 is a Custom entry holding the page's current size in page units. Standard
            // sizes follow it, so a match at array index i is combo index i + 1.
            comboBoxSize.Items.Add(new PaperSize("Custom", w, h));
            PaperSize[] paperSizes = PaperSize.PaperSizes;

            int sizeIndex = -1;
            int selectedIndex = 0;
            bool found = false;
            while (++sizeIndex < paperSizes.Length)
            {
                PaperSize aSize = paperSizes[sizeIndex];

                comboBoxSize.Items.Add(aSize);
                if (!found)
                {
                    // Standard sizes are in hundredths of an inch, so they are converted to the
                    // page unit and rounded to one decimal before an exact comparison. The first
                    // match is selected, and Custom stays selected when nothing matches.
                    double sizeWidth = System.Math.Round(_page.Unit.ConvertFromHInches(aSize.Width), 1);
                    double sizeHeight = System.Math.Round(_page.Unit.ConvertFromHInches(aSize.Height), 1);
                    if (w == sizeWidth && h == sizeHeight)
                    {
                        selectedIndex = sizeIndex + 1;
                        found = true;
                    }
                }
            }
            // Any selection change raised here is ignored by ComboBoxSizeSelectionChanged because
            // _lock is still true.
            comboBoxSize.SelectedIndex = selectedIndex;
        }
        #endregion

        #region Handlers.Events
        private void ComboBoxSizeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early during construction and when nothing is selected.
            if (this._lock || this.comboBoxSize.SelectedIndex == -1)
                return;

            PaperSize paperSize = (PaperSize)this.comboBoxSize.SelectedItem;
            double width = (double)paperSize.Width;
            double height = (double)paperSize.Height;
            // The standard values are in hundredths of an inch, so conversion is only needed for
            // other units; the Custom entry already holds page-unit values.
            if (!(this._page.Unit is StiHundredthsOfInchUnit) && this.comboBoxSize.SelectedIndex != 0)
            {
                width = System.Math.Round(this._page.Unit.ConvertFromHInches(width), 1);
                height = System.Math.Round(this._page.Unit.ConvertFromHInches(height), 1);
            }
            // Written with the invariant culture, which ButtonOkClick also uses to parse them.
            this.textBoxWidth.Text = width.ToString((IFormatProvider)CultureInfo.InvariantCulture);
            this.textBoxHeight.Text = height.ToString((IFormatProvider)CultureInfo.InvariantCulture);
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // Each box is parsed with the invariant culture and validated in turn. The first
            // invalid value shows a message and returns, leaving the page untouched.
            double tempValue = 0;

            bool result = false;

            double width = 0;
            double height = 0;
            double left = 0;
            double right = 0;
            double top = 0;
            double bottom = 0;

            result = Double.TryParse(textBoxWidth.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
            if (CheckValue(result, tempValue, "Width", textBoxWidth, true))
            {
                width = tempValue;
            }
            else return;

            result = Double.TryParse(textBoxHeight.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
            if (CheckValue(result, tempValue, "Height", textBoxHeight, true))
            {
                height = tempValue;
            }
            else return;

            result = Double.TryParse(textBoxLeft.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
            if (CheckValue(result, tempValue, "Margins.Left", textBoxLeft, false))
            {
                left = tempValue;
            }
            else return;

            result = Double.TryParse(textBoxRight.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
            if (CheckValue(result, tempValue, "Margins.Right", textBoxRight, false))
            {
                right = tempValue;
            }
            else return;

            result = Double.TryParse(textBoxTop.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
            if (CheckValue(result, tempValue, "Margins.Top", textBoxTop, false))
            {
                top = tempValue;
            }
            else return;

            result = Double.TryParse(textBoxBottom.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
            if (CheckValue(result, tempValue, "Margins.Bottom", textBoxBottom, false))
            {
                bottom = tempValue;
            }
            else return;

            // All six values have passed, so the page is updated in one go. Orientation comes from
            // the portrait radio button, and DialogResult is then set to true.
            _page.Orientation = radioButtonPortrait.IsChecked ? StiPageOrientation.Portrait : StiPageOrientation.Landscape;
            _page.PageWidth = width;
            _page.PageHeight = height;
            _page.Margins = new StiMargins(left, right, top, bottom);
            
            DialogResult = true;
        }

        private void RadioButtonPortraitCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // The landscape button is read as the new orientation. Width and height are swapped,
            // and the margins rotate: with Left 1, Right 2, Top 3, Bottom 4, switching to
            // landscape gives Left 3, Right 4, Top 2, Bottom 1, and switching back to portrait
            // restores 1, 2, 3, 4.
            string srcLeft = textBoxLeft.Text;
            string srcRight = textBoxRight.Text;
            string srcTop = textBoxTop.Text;
            string srcBottom = textBoxBottom.Text;

            string srcHeight = textBoxHeight.Text;

            textBoxHeight.Text = textBoxWidth.Text;
            textBoxWidth.Text = srcHeight;

            if (radioButtonLandscape.IsChecked)
            {
                textBoxLeft.Text = srcTop;
                textBoxRight.Text = srcBottom;
                textBoxTop.Text = srcRight;
                textBoxBottom.Text = srcLeft;
            }
            else
            {
                textBoxLeft.Text = srcBottom;
                textBoxRight.Text = srcTop;
                textBoxTop.Text = srcLeft;
                textBoxBottom.Text = srcRight;
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            comboBoxSize.Focus();
        }

        private void ChildWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Escape is marked handled and closes the window just as Cancel does, leaving the page
            // unchanged.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void StiWindowClosed(object sender, EventArgs e)
        {
            // Saves the apply-to, scale and rebuild choices under the window's Name however the
            // window was closed, so the constructor can restore them next time.
            StiSettings.Set(this.Name, "ScaleContent", this.checkBoxScaleContent.IsChecked);
            StiSettings.Set(this.Name,	"All", this.radioButtonAll.IsChecked);
			StiSettings.Set(this.Name, "CurrentPage", this.radioButtonCurrentPage.IsChecked);
			StiSettings.Set(this.Name, "RebuildReport", this.checkBoxRebuildReport.IsChecked);
			StiSettings.Save();
        }
        #endregion

        public StiPageSizeWindow(StiPage page)
        {
            this.InitializeComponent();

            // In the designer, only the XAML is initialised.
            if (StiApplicationHelper.IsInDesignMode)
                return;

            this.ThemeInitialize();
            this.AcceptControl = this.buttonOk;

            this.Localize();

            this._page = page;

            // Rebuilding the report is offered only when the report is not a loaded document.
            this.checkBoxRebuildReport.IsEnabled = !page.Report.IsDocument;
            this.radioButtonPortrait.IsChecked = page.Orientation == StiPageOrientation.Portrait;
            this.radioButtonLandscape.IsChecked = page.Orientation == StiPageOrientation.Landscape;

            // Values are shown in the page's own units with the invariant culture, matching how
            // ButtonOkClick parses them.
            this.textBoxWidth.Text = page.PageWidth.ToString(CultureInfo.InvariantCulture);
            this.textBoxHeight.Text = page.PageHeight.ToString(CultureInfo.InvariantCulture);

            this.textBoxLeft.Text = page.Margins.Left.ToString(CultureInfo.InvariantCulture);
            this.textBoxRight.Text = page.Margins.Right.ToString(CultureInfo.InvariantCulture);
            this.textBoxTop.Text = page.Margins.Top.ToString(CultureInfo.InvariantCulture);
            this.textBoxBottom.Text = page.Margins.Bottom.ToString(CultureInfo.InvariantCulture);

            // Scan runs while _lock is still true; only after this are combo selections allowed to
            // rewrite width and height.
            this.Scan();
            this._lock = false;

			StiWindowSettings.Load(this);

			// Stored choices override the window's state. When nothing is stored, scale content
			// and All default to true, and Current page and Rebuild default to false.
			this.checkBoxScaleContent.IsChecked = StiSettings.GetBool(this.Name, "ScaleContent", true);
            this.radioButtonAll.IsChecked = StiSettings.GetBool(this.Name, "All", true);
			this.radioButtonCurrentPage.IsChecked = StiSettings.GetBool(this.Name, "CurrentPage", false);
			this.checkBoxRebuildReport.IsChecked = StiSettings.GetBool(this.Name, "RebuildReport", false);
        }
    }
}
