/*
 * Edits a report brush in a WPF property grid, either as one of six brush kinds (empty, solid,
 * hatch, gradient, glare, glass) or as a text expression. The constructor and the Brush setter
 * load a brush into the controls through SetBrush. A row of toggle buttons acts as a radio group
 * through Buttons_CheckedUnchecked, which shows one editing panel and converts the shared brush
 * field into the chosen kind. The Get*Brush methods do the conversion and carry colors over from
 * the previous brush; each Set*Brush stores the result and raises BrushChanged. The Lock flag
 * keeps control handlers from reacting while code assigns control values, and isInit keeps
 * BrushChanged and ExpressionChanged quiet while a brush is being loaded.
 */
using Stimulsoft.Base.Drawing;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows.Markup;
using System.ComponentModel.Design;
using ObtaFen.Helpers;
using ColorExt = Stimulsoft.Base.Drawing.ColorExt;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using ObtaFen.Editors;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Globalization;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Interaction logic for PropertyGridV2BrushExpressionControl.xaml
    /// </summary>
    [DesignTimeVisibleAttribute(false)]
    internal sealed partial class PropertyGridV2BrushExpressionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Set while code assigns values to child controls, so their change handlers return early
        /// instead of treating the assignment as a user edit. Buttons_CheckedUnchecked also sets it
        /// while it unchecks the other toggle buttons, so those changes do not re-enter it.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// OnBrushChanged and OnExpressionChanged raise their events only while this is true. It
        /// stays false from construction until the Brush setter finishes or Loaded runs, and the
        /// setter clears it again around each SetBrush.
        /// </summary>
        private bool isInit;
        private PropertyGridV2Shell shell;
        /// <summary>
        /// Cleared only while SetBrush checks a toggle button. With it false,
        /// Buttons_CheckedUnchecked switches panels but keeps the loaded brush object instead of
        /// building a converted one.
        /// </summary>
        private bool createNewBrush = true;
        /// <summary>
        /// The brush being edited. Handlers change it in place when it already has the selected
        /// kind, and replace it with a converted brush otherwise.
        /// </summary>
        private StiBrush brush;
        #endregion

        #region Properties
        public StiBrush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                // The setter loads the controls with isInit cleared, so loading a brush from code
                // raises no BrushChanged. It leaves isInit true, so later edits raise events even
                // before Loaded has run.
                this.brush = value;
                this.isInit = false;
                SetBrush();
                this.isInit = true;
            }
        }

        /// <summary>
        /// Null whenever a concrete brush kind is selected. It is set only by the constructor and
        /// by an accepted editor dialog.
        /// </summary>
        public string Expression { get; private set; }
        #endregion

        #region Properties.Localize
        /// <summary>
        /// Caption for the editor button once an expression exists.
        /// </summary>
        private string LocEditExpression
        {
            get
            {
                return Loc.Get("Dashboard", "EditExpression");
            }
        }

        /// <summary>
        /// Caption for the editor button while no expression has been entered.
        /// </summary>
        private string LocInsertExpression
        {
            get
            {
                return Loc.Get("FormRichTextEditor", "Insert");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Trailing colons are stripped from the localized property names. Some panels share
        /// captions: the glass color reuses the solid color text, and the glare angle and colors
        /// reuse the gradient texts.
        /// </summary>
        private void Localize()
        {
            this.labelSolidColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
            this.labelGlassColor.Text = this.labelSolidColor.Text;
            this.labelGlassBlend.Text = StiLocalization.Get("PropertyMain", "Blend").Replace(":", "");
            this.labelGlassDrawHatch.Text = StiLocalization.Get("PropertyMain", "DrawHatch").Replace(":", "");

            this.labelLGAngle.Text = StiLocalization.Get("PropertyMain", "Angle").Replace(":", "");
            this.labelGlareAngle.Text = this.labelLGAngle.Text;
            this.labelLGStartColor.Text = StiLocalization.Get("PropertyMain", "StartColor").Replace(":", "");
            this.labelGlareStartColor.Text = this.labelLGStartColor.Text;
            this.labelLGEndColor.Text = StiLocalization.Get("PropertyMain", "EndColor").Replace(":", "");
            this.labelGlareEndColor.Text = this.labelLGEndColor.Text;

            this.labelHatchForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor").Replace(":", "");
            this.labelHatchBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor").Replace(":", "");
            this.labelHatchStyle.Text = StiLocalization.Get("PropertyMain", "Style").Replace(":", "");
            this.labelGlareFocus.Text = StiLocalization.Get("PropertyMain", "Focus").Replace(":", "");
            this.labelGlareScale.Text = StiLocalization.Get("PropertyMain", "Scale").Replace(":", "");
            this.labelEmpty.Text = StiLocalization.Get("Report", "StiEmptyBrush").Replace(":", "");
            this.labelSolid.Text = StiLocalization.Get("Report", "StiSolidBrush").Replace(":", "");
            this.labelHatch.Text = StiLocalization.Get("Report", "StiHatchBrush").Replace(":", "");
            this.labelGradient.Text = StiLocalization.Get("Report", "StiGradientBrush").Replace(":", "");
            this.labelGlare.Text = StiLocalization.Get("Report", "StiGlareBrush").Replace(":", "");
            this.labelGlass.Text = StiLocalization.Get("Report", "StiGlassBrush").Replace(":", "");
            this.buttonExpression.Content = Loc.GetMain("Expression");
        }

        /// <summary>
        /// Checks the toggle button that matches the brush's runtime type and copies the brush's
        /// values into that panel under Lock. The button is checked before Lock is set, because its
        /// Checked event must reach Buttons_CheckedUnchecked to switch the visible panel. Every
        /// branch sets createNewBrush back to true. A null brush or an unknown type checks no
        /// button.
        /// </summary>
        private void SetBrush()
        {
            this.createNewBrush = false;
            if (this.brush is StiEmptyBrush)
            {
                this.btEmpty.IsChecked = true;
                this.createNewBrush = true;
            }
            else if (this.brush is StiSolidBrush)
            {
                this.btSolid.IsChecked = true;
                StiSolidBrush brush = (StiSolidBrush)this.brush;
                this.Lock = true;
                this.colotBtnSolid.SelectedBrush = new SolidColorBrush(brush.Color.ToWpfColor());
                this.Lock = false;
                this.createNewBrush = true;
            }
            else if (this.brush is StiGradientBrush)
            {
                this.btGradient.IsChecked = true;
                StiGradientBrush brush = (StiGradientBrush)this.brush;
                this.Lock = true;
                this.colorBrGradientStartColor.SelectedBrush = new SolidColorBrush(brush.StartColor.ToWpfColor());
                this.colorBrGradientEndColor.SelectedBrush = new SolidColorBrush(brush.EndColor.ToWpfColor());
                // The display is rounded to two decimals, so an angle of 45.126 shows as 45.13.
                // GetGradientBrush later writes this rounded control value back into the brush.
                this.tbGradientAngle.Value = Math.Round(brush.Angle, 2);
                this.Lock = false;
                this.createNewBrush = true;
            }
            else if (this.brush is StiHatchBrush)
            {
                this.btHatch.IsChecked = true;
                StiHatchBrush brush = (StiHatchBrush)this.brush;
                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedBrush = new SolidColorBrush(brush.ForeColor.ToWpfColor());
                this.colotBtnHatchBackColor.SelectedBrush = new SolidColorBrush(brush.BackColor.ToWpfColor());
                // The combo box holds only the brush's current style. The full list is filled on
                // the first drop-down. Removing the handler before adding it keeps exactly one
                // subscription, however often a hatch brush is loaded.
                this.comboBoxHatchStyle.Items.Clear();
                StiEnumHelper.FillOnlyCurrentValue(this.comboBoxHatchStyle, brush.Style, StiEnumHelper.GetPropertyGridComboBoxItem);
                this.comboBoxHatchStyle.DropDownOpened -= this.CbHatchStyle_DropDownOpened;
                this.comboBoxHatchStyle.DropDownOpened += this.CbHatchStyle_DropDownOpened;
                this.Lock = false;
                this.createNewBrush = true;
            }
            else if (this.brush is StiGlareBrush)
            {
                this.btGlare.IsChecked = true;
                StiGlareBrush brush = (StiGlareBrush)this.brush;
                this.Lock = true;
                this.tbGlareAngle.Value = Math.Round(brush.Angle, 2);
                this.colorBtGlareStartColor.SelectedBrush = new SolidColorBrush(brush.StartColor.ToWpfColor());
                this.colorBtGlareEndColor.SelectedBrush = new SolidColorBrush(brush.EndColor.ToWpfColor());
                this.tbGlareFocus.Value = Math.Round(brush.Focus, 2);
                this.tbGlareScale.Value = Math.Round(brush.Scale, 2);
                this.Lock = false;
                this.createNewBrush = true;
            }
            else if (this.brush is StiGlassBrush)
            {
                this.btGlass.IsChecked = true;
                StiGlassBrush brush = (StiGlassBrush)this.brush;
                this.Lock = true;
                this.colorBtGlassColor.SelectedBrush = new SolidColorBrush(brush.Color.ToWpfColor());
                this.tbGlassBlend.Value = Math.Round(brush.Blend, 2);
                this.checkBoxGlassDrawHatch.IsChecked = brush.DrawHatch;
                this.Lock = false;
                this.createNewBrush = true;
            }
            else
            {
                this.createNewBrush = true;
            }
        }

        /// <summary>
        /// Redraws the six preview images, each built from the current brush through the matching
        /// Get*Brush. The previews therefore show what choosing each kind would produce. For the
        /// current kind, that Get* call also writes the panel's control values into the brush.
        /// </summary>
        private void RefreshBrushes()
        {
            PropertyGridV2BrushControl.SetBurshImage(this.imageEmpty, new StiEmptyBrush());
            PropertyGridV2BrushControl.SetBurshImage(this.imageSolid, GetSolidBrush());
            PropertyGridV2BrushControl.SetBurshImage(this.imageHatchBrush, GetHatchBrush());
            PropertyGridV2BrushControl.SetBurshImage(this.imageGradient, GetGradientBrush());
            PropertyGridV2BrushControl.SetBurshImage(this.imageGlare, GetGlareBrush());
            PropertyGridV2BrushControl.SetBurshImage(this.imageGlass, GetGlassBrush());
        }

        /// <summary>
        /// Gives the first color used when converting between kinds. Hatch returns ForeColor, and
        /// gradient and glare return StartColor. Solid and glass return a contrasting shade: Light
        /// with 50 unless the color is already too light, otherwise Dark with 100. Any other brush
        /// gives Gray.
        /// </summary>
        private System.Drawing.Color GetForeColor(StiBrush brush)
        {
            StiSolidBrush sb = brush as StiSolidBrush;
            if (sb != null)
            {
                return !StiColorUtils.IsItTooLight(sb.Color)
                    ? StiColorUtils.Light(sb.Color, 50)
                    : StiColorUtils.Dark(sb.Color, 100);
            }
            var hb = brush as StiHatchBrush;
            if (hb != null) return hb.ForeColor;
            var gb = brush as StiGradientBrush;
            if (gb != null) return gb.StartColor;
            var gb2 = brush as StiGlareBrush;
            if (gb2 != null) return gb2.StartColor;

            StiGlassBrush glassBrush = brush as StiGlassBrush;
            if (glassBrush != null)
            {
                return !StiColorUtils.IsItTooLight(glassBrush.Color)
                    ? StiColorUtils.Light(glassBrush.Color, 50)
                    : StiColorUtils.Dark(glassBrush.Color, 100);
            }
            return System.Drawing.Color.Gray;
        }

        /// <summary>
        /// Counterpart of GetForeColor for the second color. Hatch returns BackColor, and gradient
        /// and glare return EndColor. Solid and glass return Dark with 50 unless the color is
        /// already too dark, otherwise Light with 100. Any other brush gives White.
        /// </summary>
        private System.Drawing.Color GetBackColor(StiBrush brush)
        {
            StiSolidBrush sb = brush as StiSolidBrush;
            if (sb != null)
            {
                return !StiColorUtils.IsItTooDark(sb.Color)
                    ? StiColorUtils.Dark(sb.Color, 50)
                    : StiColorUtils.Light(sb.Color, 100);
            }
            var hb = brush as StiHatchBrush;
            if (hb != null) return hb.BackColor;
            var gb = brush as StiGradientBrush;
            if (gb != null) return gb.EndColor;
            var gb2 = brush as StiGlareBrush;
            if (gb2 != null) return gb2.EndColor;

            StiGlassBrush glassBrush = brush as StiGlassBrush;
            if (glassBrush != null)
            {
                return !StiColorUtils.IsItTooDark(glassBrush.Color)
                    ? StiColorUtils.Dark(glassBrush.Color, 50)
                    : StiColorUtils.Light(glassBrush.Color, 100);
            }
            return System.Drawing.Color.White;
        }
        #endregion

        #region Event Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means only the first Loaded event draws the previews and enables
            // events, even if the control is loaded again later.
            Loaded -= This_Loaded;
            this.RefreshBrushes();
            this.isInit = true;
        }

        private void CbHatchStyle_DropDownOpened(object sender, EventArgs e)
        {
            // The full list of hatch styles is filled only on the first drop-down, keeping the
            // loaded style selected. The handler unhooks itself so this happens once per loaded
            // style, and Lock keeps the refill from being taken as a user selection.
            this.comboBoxHatchStyle.DropDownOpened -= this.CbHatchStyle_DropDownOpened;
            this.Lock = true;
            // The cast needs a selected item. The constructor and SetBrush make sure one exists,
            // and FillValues keeps the current style selected.
            StiEnumHelper.FillValues(this.comboBoxHatchStyle, typeof(HatchStyle), (HatchStyle) ((ComboBoxItem) this.comboBoxHatchStyle.SelectedItem).Tag, StiEnumHelper.GetPropertyGridComboBoxItem);
            this.Lock = false;
        }

        /// <summary>
        /// Makes the toggle buttons act as a radio group. Uncheck events, and any event while Lock
        /// is set, are ignored. For a concrete kind it clears Expression; when createNewBrush is
        /// true it converts the brush through Set*Brush, which raises BrushChanged, and returns
        /// early. While SetBrush is loading, it only switches panels and falls through to the
        /// common exit, where isInit is false, so nothing is raised.
        /// </summary>
        private void Buttons_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var btn = (ToggleButton) sender;
            if (this.Lock || btn.IsChecked == false) return;
            this.Lock = true;
            if (sender == this.btEmpty)
            {
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridExpression.Visibility = Visibility.Collapsed;
                // Choosing a brush kind discards any expression.
                Expression = null;
                if (this.createNewBrush)
                {
                    this.brush = new StiEmptyBrush();
                }
            }
            else if (sender == this.btSolid)
            {
                this.btEmpty.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.buttonExpression.IsChecked = false;
                this.gridSolid.Visibility = Visibility.Visible;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridExpression.Visibility = Visibility.Collapsed;
                Expression = null;
                if (this.createNewBrush)
                {
                    // SetSolidBrush already raises BrushChanged, so the handler returns here to
                    // avoid raising it twice. Lock has to be released first because the common
                    // exit is skipped.
                    SetSolidBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.btHatch)
            {
                this.btEmpty.IsChecked = false;
                this.btSolid.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.buttonExpression.IsChecked = false;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Visible;
                this.gridExpression.Visibility = Visibility.Collapsed;
                Expression = null;
                if (this.createNewBrush)
                {
                    SetHatchBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.btGradient)
            {
                this.btEmpty.IsChecked = false;
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.buttonExpression.IsChecked = false;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Visible;
                this.gridExpression.Visibility = Visibility.Collapsed;
                Expression = null;
                if (this.createNewBrush)
                {
                    SetGradientBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.btGlare)
            {
                this.btEmpty.IsChecked = false;
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.buttonExpression.IsChecked = false;
                this.gridGlare.Visibility = Visibility.Visible;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridExpression.Visibility = Visibility.Collapsed;
                Expression = null;
                if (this.createNewBrush)
                {
                    SetGlareBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.btGlass)
            {
                this.btEmpty.IsChecked = false;
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.buttonExpression.IsChecked = false;
                this.gridGlass.Visibility = Visibility.Visible;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridExpression.Visibility = Visibility.Collapsed;
                Expression = null;
                if (this.createNewBrush)
                {
                    SetGlassBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.buttonExpression)
            {
                this.btEmpty.IsChecked = false;
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridExpression.Visibility = Visibility.Visible;
                // The caption and label depend on whether an expression already exists. The
                // constructor sets Expression before checking this button, so a loaded expression
                // shows at once.
                if (string.IsNullOrEmpty(Expression))
                {
                    this.buttonEditExpression.Content = LocInsertExpression;
                    this.labelExpression.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.buttonEditExpression.Content = LocEditExpression;
                    this.labelExpression.Text = Expression;
                    this.labelExpression.Visibility = Visibility.Visible;
                }
                // Selecting expression mode leaves the brush unchanged and raises nothing.
                // ExpressionChanged comes only from the editor button.
                if (this.createNewBrush)
                {
                    Lock = false;
                    return;
                }
            }

            // Reached when the user picks the empty brush, in which case it raises BrushChanged
            // for the new StiEmptyBrush. It is also reached for any branch while SetBrush is
            // loading, where isInit is false and nothing is raised.
            OnBrushChanged();
            this.Lock = false;
        }

        /// <summary>
        /// Every Set*Brush follows the same pattern: replace the field with the Get* result, then
        /// raise BrushChanged.
        /// </summary>
        private void SetSolidBrush()
        {
            brush = GetSolidBrush();
            OnBrushChanged();
        }

        /// <summary>
        /// An existing solid brush is returned unchanged, and a glass brush keeps its own color.
        /// Any other kind mixes the fore and back colors from GetForeColor and GetBackColor with
        /// 255. For an empty brush that means Gray mixed with White.
        /// </summary>
        private StiSolidBrush GetSolidBrush()
        {
            var sb = brush as StiSolidBrush;
            if (sb != null) return sb;
            var gb = brush as StiGlassBrush;
            if (gb != null) return new StiSolidBrush(gb.Color);
            return new StiSolidBrush(StiColorUtils.MixingColors(GetForeColor(brush), GetBackColor(brush), 255));
        }

        private void ColotBtnSolid_BrushChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            var sb = brush as StiSolidBrush;
            if (sb != null)
                sb.Color = this.colotBtnSolid.SelectedColor.ToNetColor();
            this.RefreshBrushes();
            this.SetSolidBrush();
        }

        private void SetHatchBrush()
        {
            brush = GetHatchBrush();
            OnBrushChanged();
        }

        /// <summary>
        /// The style always comes from the combo box. An existing hatch brush gets it in place.
        /// Other kinds become a new hatch brush whose colors come from GetForeColor and
        /// GetBackColor, so a gradient from A to B gives a hatch with A in front and B behind.
        /// </summary>
        private StiHatchBrush GetHatchBrush()
        {
            HatchStyle style = (HatchStyle) ((ComboBoxItem) this.comboBoxHatchStyle.SelectedItem).Tag;
            StiHatchBrush hb = brush as StiHatchBrush;
            if (hb != null)
            {
                hb.Style = style;
                return hb;
            }
            return new StiHatchBrush(style, GetForeColor(brush), GetBackColor(brush));
        }

        private void ColotBtnHatchForeColor_BrushChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            // Both pickers are read, so every change copies both colors into the hatch brush.
            if (this.Lock) return;
            var hb = brush as StiHatchBrush;
            if (hb != null)
            {
                hb.ForeColor = this.colotBtnHatchForeColor.SelectedColor.ToNetColor();
                hb.BackColor = this.colotBtnHatchBackColor.SelectedColor.ToNetColor();
            }
            this.RefreshBrushes();
            this.SetHatchBrush();
        }

        private void CbHatchStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Not called while Lock covers the refill in CbHatchStyle_DropDownOpened or the load
            // in SetBrush.
            if (this.Lock) return;
            SetHatchBrush();
        }

        private void SetGradientBrush()
        {
            brush = GetGradientBrush();
            OnBrushChanged();
        }

        /// <summary>
        /// An existing gradient only takes the angle from the control, because its colors are set
        /// by LinearGradient_SelectedColorChanged. A glare brush keeps its own angle and colors.
        /// Any other kind uses the control's angle with colors from GetForeColor and GetBackColor.
        /// </summary>
        private StiGradientBrush GetGradientBrush()
        {
            var gb = brush as StiGradientBrush;
            if (gb != null)
            {
                gb.Angle = this.tbGradientAngle.Value;
                return gb;
            }
            var gb2 = brush as StiGlareBrush;
            // The glare angle is used when one exists, otherwise the value in the angle control.
            double angle = gb2?.Angle ?? this.tbGradientAngle.Value;
            return new StiGradientBrush(GetForeColor(brush), GetBackColor(brush), angle);
        }

        private void LinearGradientAngle_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            SetGradientBrush();
        }

        private void LinearGradient_SelectedColorChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            var gb = brush as StiGradientBrush;
            if (gb != null)
            {
                // Both pickers are copied into an existing gradient before the previews are
                // redrawn.
                gb.StartColor = this.colorBrGradientStartColor.SelectedColor.ToNetColor();
                gb.EndColor = this.colorBrGradientEndColor.SelectedColor.ToNetColor();
            }
            this.RefreshBrushes();
            this.SetGradientBrush();
        }

        private void SetGlareBrush()
        {
            brush = GetGlareBrush();
            OnBrushChanged();
        }

        /// <summary>
        /// An existing glare brush takes angle, focus and scale from the controls; focus and scale
        /// are narrowed to float. A gradient keeps its angle when converted. The constructor starts
        /// the focus control at 0.5.
        /// </summary>
        private StiGlareBrush GetGlareBrush()
        {
            var gb = brush as StiGlareBrush;
            if (gb != null)
            {
                gb.Angle = this.tbGlareAngle.Value;
                gb.Focus = (float)this.tbGlareFocus.Value;
                gb.Scale = (float) this.tbGlareScale.Value;
                return gb;
            }
            var gb2 = brush as StiGradientBrush;
            double angle = gb2?.Angle ?? this.tbGlareAngle.Value;
            return new StiGlareBrush(GetForeColor(brush), GetBackColor(brush), angle,
                (float) this.tbGlareFocus.Value, (float) this.tbGlareScale.Value);
        }

        private void GlareSelectedColor_SelectedColorChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            var gb = brush as StiGlareBrush;
            if (gb != null)
            {
                // Both picker colors are copied, whichever one changed.
                gb.StartColor = this.colorBtGlareStartColor.SelectedColor.ToNetColor();
                gb.EndColor = this.colorBtGlareEndColor.SelectedColor.ToNetColor();
            }
            this.RefreshBrushes();
            this.SetGlareBrush();
        }

        private void GlareColor_Change(object sender, RoutedEventArgs e)
        {
            // Not called while Lock is set.
            if (this.Lock) return;
            SetGlareBrush();
        }

        private void OnGlareKeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the typed value at once. Marking it handled stops the key from
            // bubbling further up the element tree.
            if (e.Key != Key.Return) return;
            e.Handled = true;
            if (this.Lock) return;
            SetGlareBrush();
        }

        private void SetGlassBrush()
        {
            brush = GetGlassBrush();
            OnBrushChanged();
        }

        /// <summary>
        /// An existing glass brush only takes the blend value; DrawHatch is changed by the checkbox
        /// handler. A solid brush keeps its color. Other kinds use GetForeColor, so a hatch becomes
        /// glass in its fore color. New glass brushes get true as the second constructor argument
        /// and the blend control's value, which starts at 0.2.
        /// </summary>
        private StiGlassBrush GetGlassBrush()
        {
            var gb = brush as StiGlassBrush;
            if (gb != null)
            {
                gb.Blend = (float)this.tbGlassBlend.Value;
                return gb;
            }
            var gb2 = brush as StiSolidBrush;
            if (gb2 != null)
                return new StiGlassBrush(gb2.Color, true, (float)this.tbGlassBlend.Value);
            return new StiGlassBrush(GetForeColor(brush), true, (float)this.tbGlassBlend.Value);
        }

        private void Glass_ColorChangedChange(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            var gb = brush as StiGlassBrush;
            if (gb != null)
                gb.Color = this.colorBtGlassColor.SelectedColor.ToNetColor();
            this.RefreshBrushes();
            this.SetGlassBrush();
        }

        private void GlassChange(object sender, RoutedEventArgs e)
        {
            // Not called while Lock is set.
            if (this.Lock) return;
            SetGlassBrush();
        }

        private void OnGlassKeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the typed blend value, and marking the key handled keeps it from
            // bubbling further.
            if (e.Key != Key.Return) return;
            e.Handled = true;
            if (this.Lock) return;
            SetGlassBrush();
        }

        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            var gb = brush as StiGlassBrush;
            if (gb != null)
                gb.DrawHatch = this.checkBoxGlassDrawHatch.IsChecked == true;
            SetGlassBrush();
        }

        /// <summary>
        /// Seeds the editor with the current expression or, when that is blank, with an expression
        /// built from the brush. The dialog is modal and owned by the designer's root window. An
        /// accepted result is stored and shown. ExpressionChanged is raised after the dialog
        /// closes, whether or not it was accepted.
        /// </summary>
        private void ButtonEditExpression_Click(object sender, RoutedEventArgs e)
        {
            var expr = this.Expression;
            if (string.IsNullOrWhiteSpace(expr))
            {
                // The blank value is passed as the fallback, so an empty or null brush opens the
                // editor with that same blank text.
                expr = GetExpressionFromBrush(this.brush, expr);
            }

            var textEditorWindow = new StiCloudTextEditorWindow(shell.designerControl, shell.designerControl.Report,
                expr, StiCodeEditorMode.EditorAppExpression, true,
                @"""Red"", ""33ff95"", MyStringVariable, MyData.MyColumn > 0 ? ""Red"" : ""Green""", false)
            {
                Owner = shell.designerControl.Parameters.GetRootWindow()
            };
            textEditorWindow.ShowDialog();
            if (textEditorWindow.ResDialogResult)
            {
                this.Expression = textEditorWindow.TextValue;
                this.labelExpression.Text = this.Expression;
                this.labelExpression.Visibility = Visibility.Visible;
                this.buttonEditExpression.Content = LocEditExpression;
            }
            OnExpressionChanged();
        }

        /// <summary>
        /// Builds the function-call text for a brush, such as GlassBrushValue("&lt;hex&gt;", true,
        /// 0.2) for a glass brush. The culture is switched to en-US so fractional numbers print
        /// with a period; under a culture such as de-DE an angle of 22.5 would print as 22,5 and
        /// run into the argument commas. The finally block restores the thread's culture even if
        /// formatting throws. Unmatched types return the fallback text unchanged.
        /// </summary>
        private static string GetExpressionFromBrush(object value, string expression)
        {
            var save = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                if (value is StiSolidBrush solidBrush) return $@"SolidBrushValue(""{solidBrush.Color.ToHex()}"")";

                if (value is StiHatchBrush hatchBrush) return $@"HatchBrushValue(HatchStyle.{hatchBrush.Style}, ""{hatchBrush.ForeColor.ToHex()}"", ""{hatchBrush.BackColor.ToHex()}"")";

                if (value is StiGradientBrush gradientBrush) return $@"GradientBrushValue(""{gradientBrush.StartColor.ToHex()}"", ""{gradientBrush.EndColor.ToHex()}"", {gradientBrush.Angle})";

                // The bool is lowercased, so it prints as true or false rather than True or False.
                if (value is StiGlassBrush glassBrush) return $@"GlassBrushValue(""{glassBrush.Color.ToHex()}"", {glassBrush.DrawHatch.ToString().ToLowerInvariant()}, {glassBrush.Blend})";

                if (value is StiGlareBrush glareBrush) return $@"GlareBrushValue(""{glareBrush.StartColor.ToHex()}"", ""{glareBrush.EndColor.ToHex()}"", {glareBrush.Angle}, {glareBrush.Focus}, {glareBrush.Scale})";

                return expression;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = save;
            }
        }
        #endregion

        #region Event Declarations
        public event RoutedEventHandler BrushChanged;
        public event RoutedEventHandler ExpressionChanged;
        #endregion

        #region Event Invocators
        private void OnBrushChanged()
        {
            // Keeps programmatic loads from being reported as edits.
            if (this.isInit)
            {
                BrushChanged?.Invoke(this, new RoutedEventArgs());
            }
        }
        private void OnExpressionChanged()
        {
            // Uses the same isInit guard as OnBrushChanged.
            if (this.isInit)
            {
                ExpressionChanged?.Invoke(this, new RoutedEventArgs());
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Lock stays set through InitializeComponent, so handlers triggered while XAML applies its
        /// initial values do nothing. In design mode the control stops after building its visuals.
        /// Lock is cleared before the brush is loaded, because SetBrush relies on its button checks
        /// reaching Buttons_CheckedUnchecked.
        /// </summary>
        public PropertyGridV2BrushExpressionControl(PropertyGridV2Shell shell, bool isExpressionSpecified, string currentExpression, StiBrush brush)
        {
            this.Lock = true;
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.shell = shell;
            // Default glare focus and glass blend. These values are used when the user converts to
            // those kinds.
            this.tbGlareFocus.Value = 0.5;
            this.tbGlassBlend.Value = 0.2;

            Localize();
            // All five columns get a fixed width of 100 pixels.
            var width = new GridLength(100, GridUnitType.Pixel);
            this.column1.Width = width;
            this.column2.Width = width;
            this.column3.Width = width;
            this.column4.Width = width;
            this.column5.Width = width;

            // Until a hatch brush is loaded or the drop-down opens, the combo box holds only
            // BackwardDiagonal, so GetHatchBrush has a selected item from the start.
            StiEnumHelper.FillOnlyCurrentValue(this.comboBoxHatchStyle, HatchStyle.BackwardDiagonal, StiEnumHelper.GetPropertyGridComboBoxItem);
            // Paired with the removal in SetBrush and in the handler itself, so the handler is
            // subscribed at most once.
            this.comboBoxHatchStyle.DropDownOpened += this.CbHatchStyle_DropDownOpened;

            this.Lock = false;
            Expression = currentExpression;
            // Without an expression, the brush goes through the Brush setter so the matching panel
            // is filled in.
            if (string.IsNullOrEmpty(currentExpression))
            {
                Brush = brush;
            }
            else
            {
                // With an expression, the brush is stored without SetBrush. Checking the
                // expression button shows the expression panel, and isInit is still false here, so
                // no event is raised.
                this.brush = brush;
                this.labelExpression.Text = currentExpression;
                this.buttonExpression.IsChecked = true;
            }
            // Previews are drawn only on Loaded, after the control has been built.
            Loaded += This_Loaded;
        }
        #endregion
    }

}
