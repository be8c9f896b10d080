/*
 * Edits a report gauge in place from a small WPF window docked beside the gauge in the designer.
 * The constructor keeps a clone of the gauge as a backup, locks the designer panels, fills the
 * controls from the gauge and positions the window on screen. Each control handler writes straight
 * to the live gauge and then refreshes the designer, so changes show at once. On close the panels
 * are unlocked, and unless OK was pressed the clone replaces the edited gauge at the same place in
 * its parent's component list, which discards every edit.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Report;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
using ObtaFen.Editors;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows.Controls;
using System.Linq;
using Stimulsoft.Base.Services;
using Point = System.Windows.Point;
using Forms = System.Windows.Forms;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudGaugeV2DesignerWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Lock state returned by DesignerControl.Lock in the constructor and handed back to Unlock
        /// when the window closes.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// The live gauge that every handler changes directly.
        /// </summary>
        private Stimulsoft.Report.Gauge.StiGauge gauge;
        /// <summary>
        /// Copy of the gauge taken before any edit; OnWindowClosed puts it back in place of the
        /// live gauge when the dialog ends without OK.
        /// </summary>
        private Stimulsoft.Report.Gauge.StiGauge cloneGauge;
        #endregion

        #region Properties
        /// <summary>
        /// Reads or writes the Value expression of the first StiIndicatorBase item on the gauge's
        /// first scale. The gauge must have at least one scale, and that scale must hold such an
        /// item.
        /// </summary>
        private string IndicatorColumn
        {
            get
            {
                // ToArray copies the items first, then FirstOrDefault picks the first indicator
                // and the as cast types it.
                var data = gauge.Scales[0].Items.ToArray().FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;
                return data.Value.Value;
            }
            set
            {
                var data = gauge.Scales[0].Items.ToArray().FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;
                data.Value.Value = value;
            }
        }

        /// <summary>
        /// Set once in the constructor; used for locking panels, refreshing and converting the
        /// gauge rectangle to screen coordinates.
        /// </summary>
        public StiDesignerControl DesignerControl { get; private set; }

        /// <summary>
        /// True only after OK; OnWindowClosed reads it to decide whether to roll the gauge back.
        /// </summary>
        public bool ResDialogResult { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Fills all visible texts from the localization tables. The mode combo gets its items here
        /// in the order Auto, Custom, so index 0 is Auto and index 1 is Custom, which the
        /// constructor relies on when it sets SelectedIndex.
        /// </summary>
        public void Localize()
        {
            Title = StiLocalization.Get("Gauge", "GaugeEditorForm");
            // Replace strips the trailing colon from the localized caption.
            this.labelValue.Text = Loc.Get("PropertyMain", "Value").Replace(":", "");
            this.labelType.Text = Loc.Get("PropertyMain", "Type").Replace(":", "");
            this.labelCalculationMode.Text = Loc.Get("PropertyMain", "Mode").Replace(":", "");
            this.labelMinimum.Text = Loc.Get("PropertyMain", "Minimum").Replace(":", "");
            this.labelMaximum.Text = Loc.Get("PropertyMain", "Maximum").Replace(":", "");
            this.buttonFullCircular.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeFullCircular");
            this.buttonHalfCircular.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeHalfCircular");
            this.buttonVerticalLinear.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeLinear");
            this.buttonHorizontalLinear.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeLinear");
            this.buttonBullet.ToolTip = Loc.Get("PropertyEnum", "StiGaugeTypeBullet");
            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto"));
            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeCustom"));
            // Removing the ampersand drops the access-key marker from the button caption.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Assigns the 16-pixel icons to the expression image and the five gauge-type buttons.
        /// </summary>
        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.imageExpression, StiDesignerWpfImages.Dictionary16.Function());
            StiDesignerWpfImages.InitImage(this.buttonFullCircularImage, StiDesignerWpfImages.Gauge16.FullCircular());
            StiDesignerWpfImages.InitImage(this.buttonHalfCircularImage, StiDesignerWpfImages.Gauge16.HalfCircular());
            StiDesignerWpfImages.InitImage(this.buttonVerticalLinearImage, StiDesignerWpfImages.Gauge16.Linear());
            StiDesignerWpfImages.InitImage(this.buttonHorizontalLinearImage, StiDesignerWpfImages.Gauge16.HorLinear());
            StiDesignerWpfImages.InitImage(this.buttonBulletImage, StiDesignerWpfImages.Gauge16.Bullet());
        }

        /// <summary>
        /// Places the window next to the gauge on the primary screen. It goes to the right of the
        /// gauge unless point.X + width * Factor + 660 passes the screen's right edge, in which
        /// case it goes to the left. Example with scale and Factor 1, point.X 1500, width 200 on a
        /// 1920-wide screen: 2360 &gt; 1920, so Left = 1500 - 330 - 2 = 1168.
        /// </summary>
        private void UpadteFormPosition()
        {
            // The gauge's display rectangle is mapped through the designer control, and its
            // top-left corner is then converted to screen coordinates through the page visual.
            var drawRect = StiConvert.RectangleToScreen(DesignerControl, this.gauge.GetDisplayRectangle());
            var point = DesignerControl.PageViewControl.PageVisual.PointToScreen(new Point(drawRect.X, drawRect.Y));

            var scale = StiScale.System;
            var moveToLeft = point.X + drawRect.Width  * StiScale.Factor + 660 > Forms.Screen.PrimaryScreen.Bounds.Right;
            var resPoint = moveToLeft ? new Point(point.X * scale - 330 - 2, point.Y * scale) : new Point(point.X * scale + drawRect.Width + 2, point.Y * scale);

            // Keeps the window on screen vertically. Example: with bottom 1080 and Y 900, 1150 >
            // 1080, so Y becomes 1080 - 20 - 250 = 810.
            if (resPoint.Y + 250 > Forms.Screen.PrimaryScreen.Bounds.Bottom)
                resPoint.Y = Forms.Screen.PrimaryScreen.Bounds.Bottom - 20 - 250;

            this.Left = resPoint.X;
            this.Top = resPoint.Y;
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Enter commits the typed expression; marking it handled keeps the key from reaching other
        /// handlers.
        /// </summary>
        private void OnExpressionKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;

                // Writes and redraws only when the text differs from the current expression, so
                // repeated Enter presses do nothing.
                if (IndicatorColumn != this.textBoxExpression.Text)
                {
                    IndicatorColumn = this.textBoxExpression.Text;
                    StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
                }        
            }   
        }

        /// <summary>
        /// Commits the expression when the text box loses focus, by the same comparison as the
        /// Enter path.
        /// </summary>
        private void OnExpressionLostFocus(object sender, EventArgs e)
        {
            if (IndicatorColumn != this.textBoxExpression.Text)
            {
                IndicatorColumn = this.textBoxExpression.Text;
                StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
            }
        }

        /// <summary>
        /// Writes the new minimum to the gauge, then does a full designer refresh followed by a
        /// redraw of the gauge visual.
        /// </summary>
        private void NumericMinimum_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.gauge.Minimum = this.numericMinimum.Value;
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }

        private void NumericMaximum_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.gauge.Maximum = this.numericMaximum.Value;
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }

        /// <summary>
        /// Switches between automatic and custom ranges. Auto takes the scale range from the helper
        /// for the current gauge type and hides the custom panel. Custom shows the panel and copies
        /// the two numeric values into gauge.Minimum and gauge.Maximum.
        /// </summary>
        private void comboBoxCalculationMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo holds localized strings, so the mode is found by comparing text with the
            // localized Auto label. If the combo is null, the null-conditional gives null, which
            // never equals that label, so the mode counts as Custom.
            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");

            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            this.panelMode.Visibility = isAuto ? Visibility.Collapsed : Visibility.Visible;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                float minValue, maxValue;
                Stimulsoft.Report.Gauge.Helpers.StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out minValue, out maxValue);
                scale.Minimum = minValue;
                scale.Maximum = maxValue;
            }
            else
            {
                this.gauge.Minimum = this.numericMinimum.Value;
                this.gauge.Maximum = this.numericMaximum.Value;
            }
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }

        /// <summary>
        /// Switches the gauge to full circular. The five type handlers follow the same steps and
        /// differ only in the type and in which button stays checked. Checking one button and
        /// unchecking the other four makes them act as a radio group.
        /// </summary>
        private void OnFullCircularClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = true;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;
            this.gauge.Type = StiGaugeType.FullCircular;
            // Init rebuilds the gauge for the new type. Every step after it reapplies dialog
            // state, so that the initialized gauge keeps the user's choices.
            StiGaugeV2InitHelper.Init(this.gauge, this.gauge.Type, true, false);
            // Reapplied after Init so that the indicator present after initialization carries the
            // expression from the text box.
            IndicatorColumn = textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                float minValue, maxValue;
                Stimulsoft.Report.Gauge.Helpers.StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out minValue, out maxValue);
                scale.Minimum = minValue;
                scale.Maximum = maxValue;
            }
            else
            {
                // In custom mode the numeric values go straight onto the first scale as floats,
                // not onto gauge.Minimum and gauge.Maximum as the mode handler does.
                scale.Minimum = (float)this.numericMinimum.Value;
                scale.Maximum = (float)this.numericMaximum.Value;
            }
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }

        /// <summary>
        /// Same sequence as OnFullCircularClick, with the half circular type.
        /// </summary>
        private void OnHalfCircularClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = true;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;
            this.gauge.Type = StiGaugeType.HalfCircular;
            StiGaugeV2InitHelper.Init(this.gauge, this.gauge.Type, true, false);
            IndicatorColumn = textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                float minValue, maxValue;
                Stimulsoft.Report.Gauge.Helpers.StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out minValue, out maxValue);
                scale.Minimum = minValue;
                scale.Maximum = maxValue;
            }
            else
            {
                scale.Minimum = (float)this.numericMinimum.Value;
                scale.Maximum = (float)this.numericMaximum.Value;
            }
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }

        /// <summary>
        /// Same sequence as OnFullCircularClick, with StiGaugeType.Linear; this is the vertical
        /// button.
        /// </summary>
        private void OnVerticalLinearClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = true;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = false;
            this.gauge.Type = StiGaugeType.Linear;
            StiGaugeV2InitHelper.Init(this.gauge, this.gauge.Type, true, false);
            IndicatorColumn = textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                float minValue, maxValue;
                Stimulsoft.Report.Gauge.Helpers.StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out minValue, out maxValue);
                scale.Minimum = minValue;
                scale.Maximum = maxValue;
            }
            else
            {
                scale.Minimum = (float)this.numericMinimum.Value;
                scale.Maximum = (float)this.numericMaximum.Value;
            }
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }

        /// <summary>
        /// Same sequence as OnFullCircularClick, with the horizontal linear type.
        /// </summary>
        private void OnHorizontalLinearClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = true;
            this.buttonBullet.IsChecked = false;
            this.gauge.Type = StiGaugeType.HorizontalLinear;
            StiGaugeV2InitHelper.Init(this.gauge, this.gauge.Type, true, false);
            IndicatorColumn = textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                float minValue, maxValue;
                Stimulsoft.Report.Gauge.Helpers.StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out minValue, out maxValue);
                scale.Minimum = minValue;
                scale.Maximum = maxValue;
            }
            else
            {
                scale.Minimum = (float)this.numericMinimum.Value;
                scale.Maximum = (float)this.numericMaximum.Value;
            }
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }

        /// <summary>
        /// Same sequence as OnFullCircularClick, with the bullet type.
        /// </summary>
        private void OnBulletClick(object sender, RoutedEventArgs e)
        {
            this.buttonFullCircular.IsChecked = false;
            this.buttonHalfCircular.IsChecked = false;
            this.buttonVerticalLinear.IsChecked = false;
            this.buttonHorizontalLinear.IsChecked = false;
            this.buttonBullet.IsChecked = true;
            this.gauge.Type = StiGaugeType.Bullet;
            StiGaugeV2InitHelper.Init(this.gauge, this.gauge.Type, true, false);
            IndicatorColumn = textBoxExpression.Text;

            var isAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            this.gauge.CalculationMode = isAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            var scale = this.gauge.Scales[0];
            if (isAuto)
            {
                float minValue, maxValue;
                Stimulsoft.Report.Gauge.Helpers.StiGaugeV2InitHelper.GetScaleMinMax(this.gauge.Type, out minValue, out maxValue);
                scale.Minimum = minValue;
                scale.Maximum = maxValue;
            }
            else
            {
                scale.Minimum = (float)this.numericMinimum.Value;
                scale.Maximum = (float)this.numericMaximum.Value;
            }
            DesignerControl.Refresh();
            StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Detaches itself, so the expression box gets focus only on the first load.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= OnLoaded;
            this.textBoxExpression.Focus();
        }

        /// <summary>
        /// Unlocks the designer panels on every close. If OK was not pressed, it puts the clone
        /// back in the gauge's slot.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.DesignerControl.Unlock(this.windowState);

            if (!ResDialogResult)
            {
                var container = this.gauge.Parent;
                if (container != null)
                {
                    // Removing and inserting at the same index keeps the component's position in
                    // the container's list. Without a parent nothing is swapped, but the designer
                    // is still refreshed.
                    int index = container.Components.IndexOf(this.gauge);
                    container.Components.RemoveAt(index);
                    container.Components.Insert(index, this.cloneGauge);
                }
                DesignerControl.Refresh();
                // A full visual update, not the single-component SimpleUpdate, because the
                // component object itself was replaced.
                StiVisualUpdater.Update(DesignerControl, false);
            }
        }

        /// <summary>
        /// Escape closes without setting ResDialogResult, so it ends the dialog the same way as
        /// Cancel and the edits are rolled back.
        /// </summary>
        private void OnWndKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void OnOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Must be set before Close, because the Closed handler reads it during Close.
            ResDialogResult = true;
            this.Close();
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Leaves ResDialogResult false, so OnWindowClosed restores the clone.
            this.Close();
        }

        /// <summary>
        /// Opens the text editor on the current expression text. The result arrives in
        /// TextBoxValue2WindowClosed when that editor closes.
        /// </summary>
        private void buttonExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiModalDialogLauncher.RunTextEditorWindow(DesignerControl, DesignerControl.Report, textBoxExpression.Text, StiCodeEditorMode.EditorCode, null, TextBoxValue2WindowClosed);
        }

        /// <summary>
        /// Applies the edited expression only if the editor was confirmed and the text actually
        /// changed. The text box and the indicator are both updated, and the caret is placed at the
        /// start.
        /// </summary>
        private void TextBoxValue2WindowClosed(object sender, EventArgs e)
        {
            var w = (StiCloudTextEditorWindow)sender;
            if (w.ResDialogResult && this.textBoxExpression.Text != w.TextValue)
            {
                this.textBoxExpression.Text = w.TextValue;
                IndicatorColumn = w.TextValue;
                this.textBoxExpression.Focus();
                this.textBoxExpression.Select(0, 0);
                StiVisualUpdater.SimpleUpdate(DesignerControl, gauge);
            }
        }
        #endregion

        /// <summary>
        /// Builds the dialog for one gauge. In design mode it stops right after InitializeComponent
        /// and touches no designer state.
        /// </summary>
        public StiCloudGaugeV2DesignerWindow(StiDesignerControl designerControl, Stimulsoft.Report.Gauge.StiGauge gauge)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.DesignerControl = designerControl;
            this.HelpUrl = "server-manual/index.html?reports_designer_gauge_editor.htm";

            this.gauge = gauge;
            // The backup is cloned before any control can change the gauge.
            this.cloneGauge = (Stimulsoft.Report.Gauge.StiGauge)gauge.Clone();

            // Locks the designer to the properties panel for the dialog's lifetime; the returned
            // state is kept for Unlock on close.
            this.windowState = this.DesignerControl.Lock(true, false, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.DesignerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;

            // Must run before SelectedIndex is set below, because Localize adds the combo items.
            Localize();
            DoScale();

            // The int casts truncate fractional limits, for example 12.7 becomes 12.
            this.numericMinimum.Value = (int)this.gauge.Minimum;
            this.numericMaximum.Value = (int)this.gauge.Maximum;
            this.comboBoxCalculationMode.SelectedIndex = this.gauge.CalculationMode == StiGaugeCalculationMode.Auto ? 0 : 1;

            // A type outside these five cases leaves every type button unchecked.
            switch (this.gauge.Type)
            {
                case StiGaugeType.FullCircular: this.buttonFullCircular.IsChecked = true; break;
                case StiGaugeType.HalfCircular: this.buttonHalfCircular.IsChecked = true; break;
                case StiGaugeType.Linear: this.buttonVerticalLinear.IsChecked = true; break;
                case StiGaugeType.HorizontalLinear: this.buttonHorizontalLinear.IsChecked = true; break;
                case StiGaugeType.Bullet: this.buttonBullet.IsChecked = true; break;
            }

            // The text box is filled only when the indicator has a non-empty expression; otherwise
            // it keeps its initial text.
            string data = IndicatorColumn;
            if (!string.IsNullOrEmpty(data))
                this.textBoxExpression.Text = data;

            // Positioning runs after DesignerControl and gauge are set, because it uses both.
            UpadteFormPosition();

            // These handlers are attached last, after the text box has been filled from the gauge.
            this.textBoxExpression.LostFocus += OnExpressionLostFocus;
            this.textBoxExpression.KeyDown += OnExpressionKeyDown;
        }
    }
}
