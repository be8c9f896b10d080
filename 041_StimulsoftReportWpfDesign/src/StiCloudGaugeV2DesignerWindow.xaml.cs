/*
 * A floating editor for a gauge that sits on the designer page and changes that gauge live. The
 * constructor copies the gauge's range, calculation mode, type and indicator value expression into
 * the controls. Each control handler then writes straight back to the gauge and redraws it with
 * StiWpfUpdater.SimpleUpdate. A clone taken at construction is the snapshot for undo: when the
 * window closes without OK, OnWindowClosed puts the clone back in the gauge's place in its
 * parent's component list, which throws away every live edit. The expression is committed on
 * Enter, on focus loss, or from the expression editor dialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Screen = System.Windows.Forms.Screen;
using Point = System.Windows.Point;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudGaugeV2DesignerWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Designer that owns the gauge; it is used to place the window, to refresh the page, and
        /// to reach the report for the expression editor.
        /// </summary>
        public StiWpfDesignerControl DesignerControl { get; private set; }

        /// <summary>
        /// The live gauge on the page; every handler changes it directly instead of a working copy.
        /// </summary>
        private StiGauge gauge = null;
        /// <summary>
        /// Snapshot of the gauge taken before any edit; OnWindowClosed swaps it back into the
        /// parent when the dialog is not confirmed.
        /// </summary>
        private StiGauge cloneGauge;

        /// <summary>
        /// Value expression of the first item on scale 0 that derives from StiIndicatorBase. Both
        /// accessors search the items again on each call, so the setter used after
        /// StiGaugeV2InitHelper.Init acts on whatever items the gauge holds at that moment.
        /// </summary>
        private string IndicatorColumn
        {
            get
            {
                var indicator = gauge.Scales[0].Items.ToArray().FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;
                return indicator.Value.Value;
            }
            set
            {
                var indicator = gauge.Scales[0].Items.ToArray().FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;
                indicator.Value.Value = value;
            }
        }

        /// <summary>
        /// Set to true only by OnOKClick; if it is still false when the window closes, the original
        /// gauge is restored.
        /// </summary>
        public bool ResDialogResult { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets captions and tooltips and fills the mode combo box, Auto first and then Custom, so
        /// indexes 0 and 1 match the constructor's SelectedIndex. Because Items.Add appends, a
        /// second call would add both mode entries again.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Gauge", "GaugeEditorForm");
            this.labelValue.Text = $"{Loc.Get("PropertyMain", "Value")}:";
            this.labelType.Text = $"{Loc.Get("PropertyMain", "Type")}:";
            this.labelCalculationMode.Text = $"{Loc.Get("PropertyMain", "Mode")}:";
            this.labelMinimum.Text = $"{Loc.Get("PropertyMain", "Minimum")}:";
            this.labelMaximum.Text = $"{Loc.Get("PropertyMain", "Maximum")}:";
            this.buttonFullCircular.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeFullCircular");
            this.buttonHalfCircular.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeHalfCircular");
            this.buttonVerticalLinear.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeLinear");
            this.buttonHorizontalLinear.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeLinear");
            this.buttonBullet.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeBullet");
            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto"));
            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeCustom"));
            // Any '&' characters in the localized button captions are removed before they are
            // shown.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Puts the window next to the gauge's on-screen rectangle, on its right if there is room
        /// and otherwise on its left. Only the primary screen's bounds are checked.
        /// </summary>
        private void UpadteFormPosition()
        {
            var rect = StiConvert.RectangleToScreen(this.DesignerControl, this.gauge.GetDisplayRectangle());
            var point = this.DesignerControl.PageView.GetCurrentPageView().PageVisual.PointToScreen(new Point(rect.X, rect.Y));
            double dpiScale = StiScaleUI.System;
            // Right-hand room test, for example: point.X 1500, width 200, factor 1 and screen
            // right 1920 give 1500+200+660 = 2360 > 1920, so the window goes 332 px to the left of
            // the gauge's left edge.
            bool rightAlign = point.X + rect.Width * StiScaleUI.Factor + 660 > Screen.PrimaryScreen.Bounds.Right;

            Point pEditor = rightAlign
                ? new Point(point.X * dpiScale - 330 - 2, point.Y * dpiScale)
                : new Point(point.X * dpiScale + rect.Width + 2, point.Y * dpiScale);
            // Vertical clamp: if the top plus 250 would pass the screen bottom, the top moves to
            // bottom minus 270, e.g. 1080 gives 810.
            if (pEditor.Y + 250 > Screen.PrimaryScreen.Bounds.Bottom)
                pEditor.Y = Screen.PrimaryScreen.Bounds.Bottom - 20 - 250;

            this.Left = pEditor.X;
            this.Top = pEditor.Y;
        }
        #endregion

        /// <summary>
        /// Fills every control from the gauge, then positions the window and wires the expression
        /// text box.
        /// </summary>
        public StiCloudGaugeV2DesignerWindow(StiWpfDesignerControl designerControl, StiGauge gauge)
        {
            this.InitializeComponent();
            // In the XAML designer the constructor stops here, so no gauge is touched.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.DesignerControl = designerControl;
            this.HelpUrl = Help.StiHelpProvider.Designer.GaugeEditor;
            this.gauge = gauge;
            // The clone is taken before any control is filled, so it holds the gauge exactly as it
            // was when the window opened.
            this.cloneGauge = (StiGauge)this.gauge.Clone();

            this.buttonExpression.Content = StiControlsWpfImages.Dictionary.Function().ToImage();
            this.buttonExpression.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonFullCircular.Content = StiDesignerWpfImages.Gauge.RadialBar().ToImage();
            this.buttonHalfCircular.Content = StiDesignerWpfImages.Gauge.HalfDonuts().ToImage();
            this.buttonVerticalLinear.Content = StiDesignerWpfImages.Gauge.VerticalLinear().ToImage();
            this.buttonHorizontalLinear.Content = StiDesignerWpfImages.Gauge.HorizontalLinear().ToImage();
            this.buttonBullet.Content = StiDesignerWpfImages.Gauge.Bullet().ToImage();

            // Must come before SelectedIndex is set below, because the combo box has no items
            // until Localize adds them.
            this.Localize();

            // The int cast truncates a fractional range, e.g. a minimum of 2.7 is shown as 2.
            this.numericMinimum.Value = (int)this.gauge.Minimum;
            this.numericMaximum.Value = (int)this.gauge.Maximum;

            // Auto selects index 0; every other mode selects index 1 (Custom).
            this.comboBoxCalculationMode.SelectedIndex = this.gauge.CalculationMode == StiGaugeCalculationMode.Auto ? 0 : 1;

            //Type
            if (this.gauge.Type == StiGaugeType.FullCircular)
                this.buttonFullCircular.IsChecked = true;
            else if (this.gauge.Type == StiGaugeType.HalfCircular)
                this.buttonHalfCircular.IsChecked = true;
            else if (this.gauge.Type == StiGaugeType.HorizontalLinear)
                this.buttonHorizontalLinear.IsChecked = true;
            else if (this.gauge.Type == StiGaugeType.Bullet)
                this.buttonBullet.IsChecked = true;
            else
                this.buttonVerticalLinear.IsChecked = true;

            // An empty expression leaves the text box with its default text.
            var indicatorColumn = this.IndicatorColumn;
            if (!string.IsNullOrEmpty(indicatorColumn))
                this.textBoxExpression.Text = indicatorColumn;

            //position
            this.UpadteFormPosition();

            // Subscribed only after the text box has been filled, so filling it does not take the
            // commit path.
            this.textBoxExpression.LostFocus += OnExpressionLostFocus;
            this.textBoxExpression.KeyDown += this.OnExpressionKeyDown;
        }

        /// <summary>
        /// Enter commits the expression and marks the key handled. The gauge is rewritten and
        /// redrawn only when the text differs from the stored expression.
        /// </summary>
        private void OnExpressionKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (this.IndicatorColumn != this.textBoxExpression.Text)
                {
                    this.IndicatorColumn = this.textBoxExpression.Text;
                    StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
                }
            }
        }

        /// <summary>
        /// The same comparison as on Enter, so losing focus right after an Enter commit does not
        /// cause a second update.
        /// </summary>
        private void OnExpressionLostFocus(object sender, EventArgs e)
        {
            if (this.IndicatorColumn != this.textBoxExpression.Text)
            {
                this.IndicatorColumn = this.textBoxExpression.Text;
                StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
            }
        }

        /// <summary>
        /// Writes the control's value to the gauge's Minimum, refreshes the designer, then redraws
        /// the gauge.
        /// </summary>
        private void numericMinimum_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.gauge.Minimum = this.numericMinimum.Value;

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// Same as the minimum handler but for Maximum.
        /// </summary>
        private void numericMaximum_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.gauge.Maximum = this.numericMaximum.Value;

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// Switches between Auto and Custom mode, shows the range panel only in Custom, and resets
        /// scale 0's range to match the chosen mode.
        /// </summary>
        private void comboBoxCalculationMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The mode is found by comparing the item text with the localized Auto caption; with
            // no selection the result is false, so Custom is applied.
            var _isAuto = (comboBoxCalculationMode?.SelectedItem as string) == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = _isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            this.panelMode.Visibility = _isAuto ? Visibility.Collapsed : Visibility.Visible;

            var scale = this.gauge.Scales[0];

            if (_isAuto)
            {
                scale.Minimum = 0;

                // In Auto mode scale 0 spans 0 up to a fixed maximum for each type; a type not
                // listed here keeps its current maximum.
                switch (this.gauge.Type)
                {
                    case StiGaugeType.FullCircular:
                        scale.Maximum = 180;
                        break;
                    case StiGaugeType.HalfCircular:
                        scale.Maximum = 150;
                        break;
                    case StiGaugeType.Linear:
                    case StiGaugeType.HorizontalLinear:
                    case StiGaugeType.Bullet:
                        scale.Maximum = 100;
                        break;
                }
            }
            else
            {
                // In Custom mode scale 0 takes the minimum and maximum that StiGaugeV2InitHelper
                // reports for the current type.
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out var _minimum, out var _maximum);
                scale.Minimum = _minimum;
                scale.Maximum = _maximum;
            }

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// Type buttons act as one exclusive group whose check states are set by hand. Each type
        /// handler sets the type, reinitialises the gauge, reapplies the expression, and then sets
        /// the range from the current mode.
        /// </summary>
        private void OnFullCircularClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = true;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;

            //Type
            this.gauge.Type = StiGaugeType.FullCircular;
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.FullCircular);

            // The expression is written after Init, so it lands on the indicator the gauge holds
            // once reinitialised.
            this.IndicatorColumn = this.textBoxExpression.Text;

            // The mode is read again from the combo box, so the calculation mode is written back
            // onto the gauge after Init.
            var _isAuto = (comboBoxCalculationMode?.SelectedItem as string) == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = _isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            var scale = this.gauge.Scales[0];

            if (_isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out var _minimum, out var _maximum);
                scale.Minimum = _minimum;
                scale.Maximum = _maximum;
            }
            else
            {
                // For this type, Custom mode writes the numeric values to the gauge's own Minimum
                // and Maximum rather than to scale 0.
                this.gauge.Minimum = this.numericMinimum.Value;
                this.gauge.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// Same sequence as OnFullCircularClick, except that in Custom mode the numeric values go
        /// to scale 0.
        /// </summary>
        private void OnHalfCircularClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = true;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;

            //Type
            this.gauge.Type = StiGaugeType.HalfCircular;
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.HalfCircular);

            this.IndicatorColumn = this.textBoxExpression.Text;

            var _isAuto = (comboBoxCalculationMode?.SelectedItem as string) == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = _isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            var scale = this.gauge.Scales[0];

            if (_isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out var _minimum, out var _maximum);
                scale.Minimum = _minimum;
                scale.Maximum = _maximum;
            }
            else
            {
                // The range from the two numeric controls is applied to scale 0.
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// The vertical button maps to StiGaugeType.Linear; the constructor also checks this button
        /// for any type it does not match explicitly.
        /// </summary>
        private void OnVerticalLinearClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = true;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;

            //Type
            this.gauge.Type = StiGaugeType.Linear;
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.Linear);

            this.IndicatorColumn = this.textBoxExpression.Text;

            var _isAuto = (comboBoxCalculationMode?.SelectedItem as string) == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = _isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            var scale = this.gauge.Scales[0];

            if (_isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out var _minimum, out var _maximum);
                scale.Minimum = _minimum;
                scale.Maximum = _maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// Same sequence for HorizontalLinear; in Custom mode the numeric range goes to scale 0.
        /// </summary>
        private void OnHorizontalLinearClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = true;
            this.buttonBullet.IsChecked = false;

            //Type
            this.gauge.Type = StiGaugeType.HorizontalLinear;
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.HorizontalLinear);

            this.IndicatorColumn = this.textBoxExpression.Text;

            var _isAuto = (comboBoxCalculationMode?.SelectedItem as string) == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = _isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            var scale = this.gauge.Scales[0];

            if (_isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out var _minimum, out var _maximum);
                scale.Minimum = _minimum;
                scale.Maximum = _maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// Same sequence for Bullet; in Custom mode the numeric range goes to scale 0.
        /// </summary>
        private void OnBulletClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = true;

            //Type
            this.gauge.Type = StiGaugeType.Bullet;
            StiGaugeV2InitHelper.Init(this.gauge, StiGaugeType.Bullet);

            this.IndicatorColumn = this.textBoxExpression.Text;

            var _isAuto = (comboBoxCalculationMode?.SelectedItem as string) == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = _isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            var scale = this.gauge.Scales[0];

            if (_isAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out var _minimum, out var _maximum);
                scale.Minimum = _minimum;
                scale.Maximum = _maximum;
            }
            else
            {
                scale.Minimum = this.numericMinimum.Value;
                scale.Maximum = this.numericMaximum.Value;
            }

            this.DesignerControl.Refresh();
            StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
        }

        /// <summary>
        /// Unsubscribes itself so that the text box gets focus only on the first load.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Loaded -= this.OnLoaded;

            this.textBoxExpression.Focus();
        }

        /// <summary>
        /// Any close without OK, including Escape, Cancel or the title bar, restores the snapshot.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            if (!this.ResDialogResult)
            {
                var parent = this.gauge.Parent;
                if (parent != null)
                {
                    // The clone goes in at the same index, so the gauge keeps its place in the
                    // parent's component order.
                    var ind = parent.Components.IndexOf(this.gauge);
                    parent.Components.RemoveAt(ind);
                    parent.Components.Insert(ind, this.cloneGauge);
                }

                this.DesignerControl.Refresh();
                // A full update is used here, since the component object itself was replaced and
                // not just its properties.
                StiWpfUpdater.Update(this.DesignerControl, false);
            }
        }

        /// <summary>
        /// Escape closes without setting ResDialogResult, so the live edits are rolled back.
        /// </summary>
        private void OnWndKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Marks the edits as accepted before Close, so OnWindowClosed keeps the changed gauge.
        /// </summary>
        private void OnOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ResDialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Closes with ResDialogResult still false, which has the same effect as Escape.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close();
        }

        /// <summary>
        /// Packs the text box expression into the editor's form and opens the expression editor.
        /// Only when the editor returns true is the result unpacked, shown, stored on the indicator
        /// and redrawn.
        /// </summary>
        private void buttonExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var text = this.textBoxExpression.Text;
            // The packed text is what the editor edits; UnPackExpression turns the result back
            // into the text box form before it is stored.
            text = StiExpressionPacker.PackExpression(text, this.DesignerControl, false);

            if (StiWpfTextEditor.EditText(DesignerControl.Report, ref text, StiCodeEditorMode.EditorExpression, null, true, null))
            {
                this.textBoxExpression.Text = StiExpressionPacker.UnPackExpression(text, this.DesignerControl, false);
                this.IndicatorColumn = this.textBoxExpression.Text;
                StiWpfUpdater.SimpleUpdate(this.DesignerControl, this.gauge);
            }
        }
    }
}
