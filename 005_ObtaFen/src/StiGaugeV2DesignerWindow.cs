/*
 * Edits a report gauge in place from a small dialog placed beside the component on the designer
 * page. The user picks the gauge type, the value expression for its indicators, and an automatic
 * or custom scale range. The constructor clones the gauge, locks the designer panels and fills the
 * controls from the gauge's first scale. Only after that does it clear lockInit, so the change
 * handlers start writing back. Each handler edits the live gauge and redraws it at once. On close
 * the designer is unlocked, and unless OK set ResDialogResult the clone is put back in the gauge's
 * place.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Report.Help;
using Stimulsoft.Base;

namespace ObtaFen
{
    /// <summary>
    /// A design window for the second version the gauge – StiGaugeV2.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiGaugeV2DesignerWindow : StiWindow
    {
        #region State
        
        /// <summary>
        /// Panel state returned by DesignerControl.Lock in the constructor and passed back to
        /// Unlock in This_Closed; the two calls are paired through this field.
        /// </summary>
        StiPanelsState windowState;

        /// <summary>
        /// The live gauge on the page; every handler edits it directly, so changes show in the
        /// designer before OK is pressed.
        /// </summary>
        StiGauge gauge;

        /// <summary>
        /// Copy taken before any edit; This_Closed swaps it back into the parent container when the
        /// dialog ends without OK.
        /// </summary>
        StiGauge cloneGauge;

        /// <summary>
        /// True while the constructor is filling the controls, so the ValueChanged,
        /// SelectionChanged and LostFocus handlers raised by that filling return without touching
        /// the gauge.
        /// </summary>
        bool lockInit = true;
        #endregion

        #region Properties
        /// <summary>
        /// Reads the expression of the first indicator in the first scale, or an empty string when
        /// that scale has no indicator; the setter writes the expression to every indicator in that
        /// scale.
        /// </summary>
        private string IndicatorColumn
        {
            get
            {
                // The as-cast yields null when FirstOrDefault finds nothing, which is the
                // empty-string case below.
                var indicator = gauge.Scales[0].Items.ToArray().FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;
                if (indicator == null)
                {
                    return string.Empty;
                }

                return indicator.Value.Value;
            }
            set
            {
                // Every indicator in the first scale gets the same expression. With a needle and a
                // bar, for example, both follow one value.
                foreach (StiIndicatorBase indicator in gauge.Scales[0].Items.ToArray().Where(x => x is StiIndicatorBase))
                {
                    indicator.Value.Value = value;
                    // The numeric value is reset to 0 together with the expression on each
                    // indicator.
                    indicator.ValueObj = 0f;
                }
            }
        }

        public StiDesignerControl DesignerControl { get; private set; }

        /// <summary>
        /// Set to true only by the OK button; This_Closed reads it to choose between keeping the
        /// edits and restoring the clone.
        /// </summary>
        public bool ResDialogResult { get; private set; }

        #endregion

        #region Methods

        public StiGaugeV2DesignerWindow(StiDesignerControl designerControl, StiGauge gauge)
        {
            InitializeComponent();
            // When hosted in the XAML designer, everything after this is skipped and the fields
            // stay null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.DesignerControl = designerControl;
            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Designer.GaugeEditor;

            this.gauge = gauge;
            // The clone is taken before any control writes to the gauge, so it holds the state as
            // it was when the window opened.
            this.cloneGauge = (StiGauge)gauge.Clone();

            //lock designer
            this.windowState = this.DesignerControl.Lock(true, false, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.DesignerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            // Localize adds the two calculation-mode items, so it must run before SelectedIndex is
            // set below, or index 0 or 1 would have nothing to select.
            this.Localize();
            this.DoScaling();

            var scale = this.gauge.Scales[0];

            // The int casts drop fractions, so a scale minimum of 10.7 shows as 10. These
            // assignments happen while lockInit is still true, so the ValueChanged handlers ignore
            // them.
            this.numericMinimum.Value = (int)scale.Minimum;
            this.numericMaximum.Value = (int)scale.Maximum;

            // Index 0 is Auto and 1 is Custom, matching the order in which Localize adds the
            // items; the min/max panel is shown only for Custom.
            this.comboBoxCalculationMode.SelectedIndex = this.gauge.CalculationMode == StiGaugeCalculationMode.Auto ? 0 : 1;
            this.panelMode.Visibility = this.gauge.CalculationMode == StiGaugeCalculationMode.Auto ? Visibility.Collapsed : Visibility.Visible;

            // A gauge type outside these five cases leaves every type button unchecked.
            switch (this.gauge.Type)
            {
                case StiGaugeType.FullCircular:
                    this.buttonFullCircular.IsChecked = true;
                    break;

                case StiGaugeType.HalfCircular:
                    this.buttonHalfCircular.IsChecked = true;
                    break;

                case StiGaugeType.Linear:
                    this.buttonVerticalLinear.IsChecked = true;
                    break;

                case StiGaugeType.HorizontalLinear:
                    this.buttonHorizontalLinear.IsChecked = true;
                    break;

                case StiGaugeType.Bullet:
                    this.buttonBullet.IsChecked = true;
                    break;
            }

            string indicatorValue = this.IndicatorColumn;
            // An empty or missing indicator expression leaves the text box untouched.
            if (!string.IsNullOrEmpty(indicatorValue))
            {
                this.textBoxExpression.Text = indicatorValue;
            }

            this.UpadteFormPosition();
            // Cleared only after all controls hold the gauge's values; from here on, control
            // changes write to the gauge.
            this.lockInit = false;

            // Both commit paths for typed text are wired here: pressing Enter, or leaving the box.
            this.textBoxExpression.LostFocus += this.OnExpressionLostFocus;
            this.textBoxExpression.KeyDown += this.OnExpressionKeyDown;
        }

        #endregion

        #region Methods.Rendering
        /// <summary>
        /// Items are appended to the combo box rather than replaced, so this runs once per window,
        /// from the constructor.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiGauge");
            this.labelValue.Text = Loc.Get("PropertyMain", "Value");
            this.labelType.Text = Loc.Get("PropertyMain", "Type");
            this.labelCalculationMode.Text = Loc.Get("PropertyMain", "Mode");
            // Cyrillic localizations use the filter low/high wording for the range labels instead
            // of the main Minimum/Maximum strings.
            this.labelMinimum.Text = Loc.IsCyrillic ? Loc.GetEnum("StiFilterItemValueLow") : Loc.GetMain("Minimum");
            this.labelMaximum.Text = Loc.IsCyrillic ? Loc.GetEnum("StiFilterItemValueHigh") : Loc.GetMain("Maximum");

            this.buttonFullCircular.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeFullCircular");
            this.buttonHalfCircular.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeHalfCircular");
            this.buttonVerticalLinear.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeLinear");
            this.buttonHorizontalLinear.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeLinear");
            this.buttonBullet.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeBullet");

            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto"));
            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeCustom"));

            // The ampersand mnemonic markers in the localized button captions are stripped so they
            // don't show as text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        /// <summary>
        /// Scaling decoration controls depending on the selected image size.
        /// </summary>
        private void DoScaling()
        {
            // Each button's image is taken from the designer image set and converted for WPF
            // content.
            this.buttonExpression.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonFullCircular.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Gauge.RadialBar());
            this.buttonHalfCircular.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Gauge.HalfDonuts());
            this.buttonVerticalLinear.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Gauge.VerticalLinear());
            this.buttonHorizontalLinear.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Gauge.HorizontalLinear());
            this.buttonBullet.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Gauge.Bullet());
        }
        /// <summary>
        /// Updates the position of the form in accordance with the place of the gauge component.
        /// </summary>
        private void UpadteFormPosition()
        {
            // The gauge's display rectangle is mapped to designer screen coordinates, and its
            // corner is then mapped through the page visual to an absolute screen point.
            System.Drawing.Rectangle rect = StiConvert.RectangleToScreen(this.DesignerControl, this.gauge.GetDisplayRectangle());

            System.Windows.Point componentLocation = this.DesignerControl.PageViewControl.PageVisual.PointToScreen(new Point(rect.X, rect.Y));

            double scale = StiScaleUI.System;
            // The window goes to the right of the component unless the component's left edge, its
            // scaled width and 660 together pass the primary screen's right edge. Example: X 1500,
            // width 200, factor 1, screen right 1920. Then 1500 + 200 + 660 = 2360 > 1920, so the
            // window moves left of the component to X·scale − 332.
            bool isRight = componentLocation.X + rect.Width * StiScaleUI.Factor + 660 > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Right;
            var formLocation = isRight
                ? new Point(componentLocation.X * scale - 330 - 2, componentLocation.Y * scale)
                : new Point(componentLocation.X * scale + rect.Width + 2, componentLocation.Y * scale);

            // The window is kept from running off the bottom. With bottom 1080 and Y 900, 900 +
            // 250 = 1150 > 1080, so Y becomes 1080 − 20 − 250 = 810.
            if (formLocation.Y + 250 > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Bottom)
            {
                formLocation.Y = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Bottom - 20 - 250;
            }

            this.Left = formLocation.X;
            this.Top = formLocation.Y;
        }
        #endregion

        #region Handlers.Expression
        private void OnExpressionKeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed expression; marking it handled keeps the key from travelling
            // further. The gauge is rewritten and redrawn only when the text differs, so a
            // repeated Enter does nothing.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (this.IndicatorColumn != this.textBoxExpression.Text)
                {
                    this.IndicatorColumn = this.textBoxExpression.Text;
                    StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
                }
            }
        }

        private void OnExpressionLostFocus(object sender, EventArgs e)
        {
            // Losing focus commits the same way as Enter, but is ignored while the constructor is
            // still filling the controls.
            if (this.lockInit)
            {
                return;
            }

            if (this.IndicatorColumn != this.textBoxExpression.Text)
            {
                this.IndicatorColumn = this.textBoxExpression.Text;
                StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
            }
        }
        #endregion

        #region Handlers.CalculationMode
        private void NumericMinimum_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockInit)
            {
                return;
            }

            var scale = this.gauge.Scales[0];

            // Unlike the maximum handler, no comparison with Maximum is made here.
            scale.Minimum = this.numericMinimum.Value;

            // The designer is refreshed before the gauge is redrawn; every scale-changing handler
            // keeps this order.
            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        private void NumericMaximum_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockInit)
            {
                return;
            }

            var scale = this.gauge.Scales[0];

            // A maximum at or below the current minimum is rejected by putting the old maximum
            // back in the box. With minimum 0, maximum 100 and a typed 0, for example, the box
            // returns to 100 and the scale keeps 100.
            if (this.numericMaximum.Value <= scale.Minimum)
            {
                this.numericMaximum.Value = (int)scale.Maximum;
                return;
            }

            scale.Maximum = this.numericMaximum.Value;

            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        private void ComboBoxCalculationMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lockInit)
            {
                return;
            }

            // Auto is detected by comparing the selected text with the same localized string
            // Localize added. The null-conditional turns a missing combo into a non-Auto result.
            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            this.panelMode.Visibility = isAuto ? Visibility.Collapsed : Visibility.Visible;

            var scale = this.gauge.Scales[0];
            // Auto takes the default range for the current gauge type. Custom re-applies whatever
            // the numeric boxes hold, so switching back to Custom restores the user's range.
            if (isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out float minimum, out float maximum);

                scale.Minimum = minimum;
                scale.Maximum = maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }
        #endregion Handlers.CalculationMode

        #region Handlers.Type
        private void ButtonFullCircular_Click(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = true;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;

            // The type is set and Init rebuilds the gauge for it first. The expression and the
            // range are then applied on top, so they override whatever Init produced.
            gauge.Type = StiGaugeType.FullCircular;
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.FullCircular, true, false);
            this.IndicatorColumn = this.textBoxExpression.Text;

            // The same Auto/Custom choice as in the combo handler is repeated here, because the
            // new type can have a different default range.
            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");

            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out float minimum, out float maximum);

                scale.Minimum = minimum;
                scale.Maximum = maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        private void ButtonHalfCircular_Click(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = true;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;

            gauge.Type = StiGaugeType.HalfCircular;
            // The steps are the same as for the full circular gauge, using the half-circular type
            // for Init and the default range.
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.HalfCircular, true, false);
            this.IndicatorColumn = this.textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");

            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out float minimum, out float maximum);

                scale.Minimum = minimum;
                scale.Maximum = maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        private void ButtonVerticalLinear_Click(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = true;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;

            gauge.Type = StiGaugeType.Linear;
            // The steps are the same as for the other types; the vertical button maps to the
            // Linear gauge type.
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.Linear, true, false);
            this.IndicatorColumn = this.textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");

            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out float minimum, out float maximum);

                scale.Minimum = minimum;
                scale.Maximum = maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        private void ButtonHorizontalLinear_Click(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = true;
            this.buttonBullet.IsChecked = false;

            gauge.Type = StiGaugeType.HorizontalLinear;
            // The steps are the same as for the other types, using HorizontalLinear for Init and
            // the default range.
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.HorizontalLinear, true, false);
            this.IndicatorColumn = this.textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");

            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out float minimum, out float maximum);

                scale.Minimum = minimum;
                scale.Maximum = maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        private void ButtonBullet_Click(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = true;

            gauge.Type = StiGaugeType.Bullet;
            // The steps are the same as for the other types, using Bullet for Init and the default
            // range.
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.Bullet, true, false);
            this.IndicatorColumn = this.textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");

            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out float minimum, out float maximum);

                scale.Minimum = minimum;
                scale.Maximum = maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }
        #endregion

        #region Handlers.This
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The handler detaches itself, so the expression box gets focus only on the first
            // load.
            this.Loaded -= this.This_Loaded;

            this.textBoxExpression.Focus();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // The designer is unlocked on every close path, including OK, Cancel, Escape and the
            // window's own close button.
            DesignerControl.Unlock(this.windowState);
            if (!this.ResDialogResult)
            {
                var container = this.gauge.Parent;
                if (container != null)
                {
                    // The clone goes back at the gauge's old index, so its position in the
                    // container's component list is kept.
                    int index = container.Components.IndexOf(this.gauge);
                    container.Components.RemoveAt(index);
                    container.Components.Insert(index, this.cloneGauge);
                }

                // The page is refreshed and fully redrawn even when the gauge has no parent and
                // nothing was swapped.
                DesignerControl.Refresh();
                StiVisualUpdater.Update(DesignerControl, false);
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting ResDialogResult, so it reverts exactly like Cancel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Handlers.System
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Set before Close, because This_Closed reads it while the window closes.
            this.ResDialogResult = true;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // ResDialogResult stays false, so This_Closed restores the clone.
            this.Close();
        }
        #endregion

        #region Handlers.ButtonEditor
        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Opens the code editor on the current expression; TextBoxValue2_WindowClosed is
            // called when that editor closes.
            StiModalDialogLauncher.RunTextEditorWindow(
                DesignerControl,
                DesignerControl.Report,
                this.textBoxExpression.Text,
                StiCodeEditorMode.EditorCode,
                null,
                new EventHandler(TextBoxValue2_WindowClosed),
                null,
                Visibility.Collapsed);
        }

        private void TextBoxValue2_WindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            // The result is applied only when the editor was confirmed and actually changed the
            // text.
            if (window.ResDialogResult && this.textBoxExpression.Text != window.TextValue)
            {
                this.textBoxExpression.Text = window.TextValue;
                // Setting Text from code passes through neither the Enter nor the LostFocus
                // handler, so the indicators are written here directly.
                this.IndicatorColumn = window.TextValue;

                this.textBoxExpression.Focus();
                // Focus returns to the box with the caret at the start and no selection.
                this.textBoxExpression.Select(0, 0);

                StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
            }
        }
        #endregion
    }
}
