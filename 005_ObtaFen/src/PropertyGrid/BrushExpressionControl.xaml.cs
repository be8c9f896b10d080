/*
 * Edits a report brush inside a property-grid expander, either as one of six brush kinds (empty,
 * solid, hatch, gradient, glare, glass) or as a text expression. The current brush is held in one
 * field. The Get*Brush methods read that field and, when it already has the matching type, update
 * it in place from the editor controls; the Set*Brush methods store their result and call
 * OnBrushChanged, which repaints the expander and raises BrushChanged. Toggle buttons choose the
 * kind through Buttons_CheckedUnchecked, which keeps one toggle checked and one panel visible.
 * Three flags coordinate this: Lock mutes control handlers during programmatic updates, isInit
 * mutes outward events until the control has loaded or while Brush is being assigned, and
 * createNewBrush tells the toggle handler whether to build a new brush or only switch panels.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed partial class BrushExpressionControl
    {
        #region Events

        /// <summary>
        /// Raised after the edited brush changes, but only when isInit is true, so callers are not
        /// notified while the control is loading an incoming brush into its editors.
        /// </summary>
        public event RoutedEventHandler BrushChanged;

        /// <summary>
        /// The expander preview is repainted every time, even while events are muted, so the header
        /// matches the brush that SetBrush or a toggle has just applied.
        /// </summary>
        private void OnBrushChanged()
        {
            this.expander.Brush = this.brush.ToWpfBrush();

            if (this.isInit)
                this.BrushChanged?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Raised when the expression editor window closes, whether or not the user confirmed;
        /// switching to a brush kind clears Expression without raising it.
        /// </summary>
        public event RoutedEventHandler ExpressionChanged;

        private void OnExpressionChanged()
        {
            if (this.isInit)
                this.ExpressionChanged?.Invoke(this, new RoutedEventArgs());
        }

        #endregion

        #region Fields

        /// <summary>
        /// Expander that hosts this control; its Brush receives the WPF brush converted from the
        /// edited brush, as a preview.
        /// </summary>
        private PropertyGridV2BrushExpander expander;

        /// <summary>
        /// Set while code assigns editor values or toggles, so the change handlers those
        /// assignments fire return without rebuilding the brush.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// False until This_Loaded runs, and again for the duration of the Brush setter; while
        /// false, BrushChanged and ExpressionChanged are not raised.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Supplies the designer control, report and owner window that the expression editor needs.
        /// </summary>
        private PropertyGridV2Shell shell;
        /// <summary>
        /// Brush being edited. The Get*Brush methods change it in place when it already has the
        /// requested type, so an instance passed to the constructor or read from Brush keeps
        /// changing as the user edits.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiBrush brush;

        #endregion

        #region Properties

        /// <summary>
        /// Assigning a brush syncs the toggles and editor panels through SetBrush with events
        /// muted, then enables them; isInit ends true even if the control has not loaded yet.
        /// </summary>
        public Stimulsoft.Base.Drawing.StiBrush Brush
        {
            get => this.brush;
            set
            {
                this.brush = value;
                this.isInit = false;
                this.SetBrush();
                this.isInit = true;
            }
        }

        /// <summary>
        /// The constructor uses an empty value to select brush mode. Choosing any brush kind resets
        /// it to null, and only a confirmed editor dialog sets it again.
        /// </summary>
        string expression;
        public string Expression
        {
            get => this.expression;
            private set => this.expression = value;
        }

        /// <summary>
        /// Caption for buttonEditExpression when an expression already exists; LocInsertExpression
        /// is used when there is none.
        /// </summary>
        private string LocEditExpression => Loc.Get("Dashboard", "EditExpression");
        private string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");
        #endregion
        public BrushExpressionControl(PropertyGridV2BrushExpander expander, PropertyGridV2Shell shell, bool isExpressionSpecified, string currentExpression, Stimulsoft.Base.Drawing.StiBrush brush)
        {
            // Starts true so that when buttonExpression is checked further down,
            // Buttons_CheckedUnchecked shows the expression panel and returns without calling
            // OnBrushChanged.
            this.createNewBrush = true;
            this.expander = expander;

            // Held across InitializeComponent and the setup below so that change handlers fired by
            // XAML defaults and by filling the hatch combo return before any brush exists.
            this.Lock = true;
            this.InitializeComponent();
            // In the designer the constructor stops here, leaving shell, brush and the hatch combo
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.shell = shell;
            // These are the starting values when a glare or glass brush is created from another
            // kind; SetBrush overwrites them when the incoming brush is already glare or glass.
            this.tbGlareFocus.Value = 0.5;
            this.tbGlassBlend.Value = 0.2;
            this.Localize();

            // Only the current hatch style, or BackwardDiagonal when the brush is not a hatch
            // brush, is added now; the full list is loaded on the first drop-down. GetHatchBrush
            // casts SelectedItem, so the combo must always have a selection.
            Helpers.StiEnumHelper.FillOnlyCurrentValue(this.comboBoxHatchStyle, brush is StiHatchBrush hb ? hb.Style : System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Helpers.StiEnumHelper.GetPropertyGridComboBoxItem);
            this.comboBoxHatchStyle.DropDownOpened += this.CbHatchStyle_DropDownOpened;

            this.Lock = false;

            // Stored before the branch below so the expression toggle handler can decide between
            // the Insert and Edit captions.
            this.Expression = currentExpression;

            // Without an expression, the Brush setter checks the matching toggle and fills its
            // panel. With an expression, the brush is stored directly and no brush toggle is
            // checked; the expression toggle opens its panel while the expander still previews the
            // brush.
            if (string.IsNullOrEmpty(currentExpression))
            {
                Brush = brush;
                expander.Brush = brush.ToWpfBrush();
            }
            else
            {
                expander.Brush = brush.ToWpfBrush();
                this.brush = brush;
                this.labelExpression.Text = currentExpression;
                this.buttonExpression.IsChecked = true;
            }
            // Previews and outward events wait until the control is loaded.
            this.Loaded += this.This_Loaded;

        }
        #region Methods
        /// <summary>
        /// Colons are stripped from the localized captions, and labels with the same meaning in the
        /// glass, glare and gradient panels reuse text already fetched.
        /// </summary>
        private void Localize()
        {
            this.labelSolidColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
            this.labelGlassColor.Text = this.labelSolidColor.Text;

            this.labelGlassBlend.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Blend").Replace(":", "");
            this.labelGlassDrawHatch.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "DrawHatch").Replace(":", "");

            this.labelLGAngle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Angle").Replace(":", "");
            this.labelGlareAngle.Text = this.labelLGAngle.Text;

            this.labelLGStartColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "StartColor").Replace(":", "");
            this.labelGlareStartColor.Text = this.labelLGStartColor.Text;

            this.labelLGEndColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "EndColor").Replace(":", "");
            this.labelGlareEndColor.Text = this.labelLGEndColor.Text;

            this.labelHatchForeColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ForeColor").Replace(":", "");
            this.labelHatchBackColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "BackColor").Replace(":", "");
            this.labelHatchStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Style").Replace(":", "");
            this.labelGlareFocus.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Focus").Replace(":", "");
            this.labelGlareScale.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Scale").Replace(":", "");

            this.labelEmpty.Text = StiLocalization.Get("Report", "StiEmptyBrush").Replace(":", "");
            this.labelSolid.Text = StiLocalization.Get("Report", "StiSolidBrush").Replace(":", "");
            this.labelHatch.Text = StiLocalization.Get("Report", "StiHatchBrush").Replace(":", "");
            this.labelGradient.Text = StiLocalization.Get("Report", "StiGradientBrush").Replace(":", "");
            this.labelGlare.Text = StiLocalization.Get("Report", "StiGlareBrush").Replace(":", "");
            this.labelGlass.Text = StiLocalization.Get("Report", "StiGlassBrush").Replace(":", "");
            this.buttonExpression.Content = Loc.GetMain("Expression");
        }
        #endregion

        #region Methods.Common
        private bool createNewBrush;
        /// <summary>
        /// Checks the toggle that matches the brush type and copies the brush's values into that
        /// panel's editors. createNewBrush is false while the toggle is checked, so
        /// Buttons_CheckedUnchecked only switches panels and falls through to OnBrushChanged
        /// instead of building a new brush. Each set of editor writes is wrapped in Lock so their
        /// change handlers do nothing. A brush of none of these types leaves the toggles as they
        /// were.
        /// </summary>
        private void SetBrush()
        {
            this.createNewBrush = false;

            if (this.brush is Stimulsoft.Base.Drawing.StiEmptyBrush)
            {
                this.btEmpty.IsChecked = true;
                this.createNewBrush = true;
            }

            else if (this.brush is Stimulsoft.Base.Drawing.StiSolidBrush solidBrush)
            {
                this.btSolid.IsChecked = true;
                this.Lock = true;
                this.colotBtnSolid.SelectedColor = solidBrush.Color.ToWpfColor();
                this.Lock = false;
                this.createNewBrush = true;
            }

            else if (this.brush is Stimulsoft.Base.Drawing.StiGradientBrush gradientBrush)
            {
                this.btGradient.IsChecked = true;
                this.Lock = true;
                this.colorBrGradientStartColor.SelectedColor = gradientBrush.StartColor.ToWpfColor();
                this.colorBrGradientEndColor.SelectedColor = gradientBrush.EndColor.ToWpfColor();
                // Shown rounded to two decimals, so 33.3333 becomes 33.33. The brush keeps its
                // full value until GetGradientBrush writes the slider back, which RefreshBrushes
                // does on load.
                this.tbGradientAngle.Value = Math.Round(gradientBrush.Angle, 2);
                this.Lock = false;
                this.createNewBrush = true;
            }

            else if (this.brush is Stimulsoft.Base.Drawing.StiHatchBrush hatchBrush)
            {
                this.btHatch.IsChecked = true;
                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedColor = hatchBrush.ForeColor.ToWpfColor();
                this.colotBtnHatchBackColor.SelectedColor = hatchBrush.BackColor.ToWpfColor();
                this.Lock = false;
                this.createNewBrush = true;
            }

            else if (this.brush is Stimulsoft.Base.Drawing.StiGlareBrush glareBrush)
            {
                this.btGlare.IsChecked = true;
                this.Lock = true;
                this.tbGlareAngle.Value = Math.Round(glareBrush.Angle, 2);
                this.colorBtGlareStartColor.SelectedColor = glareBrush.StartColor.ToWpfColor();
                this.colorBtGlareEndColor.SelectedColor = glareBrush.EndColor.ToWpfColor();
                // Like the angle, these rounded values replace the brush's own the next time
                // GetGlareBrush runs, for example from RefreshBrushes.
                this.tbGlareFocus.Value = Math.Round(glareBrush.Focus, 2);
                this.tbGlareScale.Value = Math.Round(glareBrush.Scale, 2);
                this.Lock = false;
                this.createNewBrush = true;
            }

            else if (this.brush is Stimulsoft.Base.Drawing.StiGlassBrush glassBrush)
            {
                this.btGlass.IsChecked = true;
                this.Lock = true;
                this.colorBtGlassColor.SelectedColor = glassBrush.Color.ToWpfColor();
                this.tbGlassBlend.Value = Math.Round(glassBrush.Blend, 2);
                this.checkBoxGlassDrawHatch.IsChecked = glassBrush.DrawHatch;
                this.Lock = false;
            }

            // Restores the default after every branch, including glass and an unrecognised type,
            // so later user clicks build new brushes again.
            this.createNewBrush = true;
        }

        /// <summary>
        /// Draws a sample of each brush kind as it would look if the user switched to it now. The
        /// Get* methods update the current brush when it has their type, so this call also writes
        /// the current editor values into it, without raising BrushChanged.
        /// </summary>
        private void RefreshBrushes()
        {
            BrushControl.SetBrushImage(this.imageEmpty, new Stimulsoft.Base.Drawing.StiEmptyBrush());
            BrushControl.SetBrushImage(this.imageSolid, this.GetSolidBrush());
            BrushControl.SetBrushImage(this.imageHatchBrush, this.GetHatchBrush());
            BrushControl.SetBrushImage(this.imageGradient, this.GetGradientBrush());
            BrushControl.SetBrushImage(this.imageGlare, this.GetGlareBrush());
            BrushControl.SetBrushImage(this.imageGlass, this.GetGlassBrush());
        }

        /// <summary>
        /// Gives the first color carried over when the brush is turned into another kind. Two-color
        /// brushes give their first color. Single-color brushes give a shade of their color,
        /// darkened if it is too light and lightened otherwise. An empty or unknown brush gives
        /// gray.
        /// </summary>
        private System.Drawing.Color GetForeColor(Stimulsoft.Base.Drawing.StiBrush brush)
        {
            switch (brush)
            {
                case Stimulsoft.Base.Drawing.StiSolidBrush solidBrush:
                    return Stimulsoft.Base.Drawing.StiColorUtils.IsItTooLight(solidBrush.Color) ?
                        Stimulsoft.Base.Drawing.StiColorUtils.Dark(solidBrush.Color, 100) :
                        Stimulsoft.Base.Drawing.StiColorUtils.Light(solidBrush.Color, 50);

                case Stimulsoft.Base.Drawing.StiHatchBrush hatchBrush:
                    return hatchBrush.ForeColor;

                case Stimulsoft.Base.Drawing.StiGradientBrush gradientBrush:
                    return gradientBrush.StartColor;

                case Stimulsoft.Base.Drawing.StiGlareBrush glareBrush:
                    return glareBrush.StartColor;

                case Stimulsoft.Base.Drawing.StiGlassBrush glassBrush:
                    return Stimulsoft.Base.Drawing.StiColorUtils.IsItTooLight(glassBrush.Color) ?
                        Stimulsoft.Base.Drawing.StiColorUtils.Dark(glassBrush.Color, 100) :
                        Stimulsoft.Base.Drawing.StiColorUtils.Light(glassBrush.Color, 50);

                default:
                    return System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// Counterpart of GetForeColor for the second color: two-color brushes give their second
        /// color, single-color brushes a lightened shade if too dark and a darkened one otherwise,
        /// and anything else white. A solid brush therefore seeds a hatch brush with two shades
        /// derived from its own color.
        /// </summary>
        private System.Drawing.Color GetBackColor(Stimulsoft.Base.Drawing.StiBrush brush)
        {
            switch (brush)
            {
                case Stimulsoft.Base.Drawing.StiSolidBrush solidBrush:
                    return Stimulsoft.Base.Drawing.StiColorUtils.IsItTooDark(solidBrush.Color) ?
                        Stimulsoft.Base.Drawing.StiColorUtils.Light(solidBrush.Color, 100) :
                        Stimulsoft.Base.Drawing.StiColorUtils.Dark(solidBrush.Color, 50);

                case Stimulsoft.Base.Drawing.StiHatchBrush hatchBrush:
                    return hatchBrush.BackColor;

                case Stimulsoft.Base.Drawing.StiGradientBrush gradientBrush:
                    return gradientBrush.EndColor;

                case Stimulsoft.Base.Drawing.StiGlareBrush glareBrush:
                    return glareBrush.EndColor;

                case Stimulsoft.Base.Drawing.StiGlassBrush glassBrush:
                    return Stimulsoft.Base.Drawing.StiColorUtils.IsItTooDark(glassBrush.Color) ?
                        Stimulsoft.Base.Drawing.StiColorUtils.Light(glassBrush.Color, 100) :
                        Stimulsoft.Base.Drawing.StiColorUtils.Dark(glassBrush.Color, 50);

                default:
                    return System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Runs once: it unsubscribes itself, draws the previews, and only then enables outward
        /// events, so the brush changes RefreshBrushes makes are not reported.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.RefreshBrushes();
            this.isInit = true;
        }

        /// <summary>
        /// Loads the full HatchStyle list the first time the drop-down opens, keeping the current
        /// selection, and then unsubscribes so this happens once. Lock keeps the refill from
        /// reaching CbHatchStyle_SelectionChanged.
        /// </summary>
        private void CbHatchStyle_DropDownOpened(object sender, EventArgs e)
        {
            this.comboBoxHatchStyle.DropDownOpened -= this.CbHatchStyle_DropDownOpened;
            this.Lock = true;
            Helpers.StiEnumHelper.FillValues(this.comboBoxHatchStyle, typeof(System.Drawing.Drawing2D.HatchStyle), (System.Drawing.Drawing2D.HatchStyle)((ComboBoxItem)this.comboBoxHatchStyle.SelectedItem).Tag, Helpers.StiEnumHelper.GetPropertyGridComboBoxItem);
            this.Lock = false;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Shared handler for the six brush toggles and the expression toggle. Unchecks are
        /// ignored, so a toggle is only cleared by checking another one. For a brush kind, the
        /// handler shows the kind's panel and clears Expression; when createNewBrush is true, the
        /// kind's Set method then builds and reports the brush.
        /// </summary>
        private void Buttons_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var button = (StiToggleButton)sender;
            // This check also stops the re-entrant calls caused by the unchecks below and by
            // toggles checked from SetBrush.
            if (this.Lock || button.IsChecked == false)
                return;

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
                // Unlike the other brush kinds, this branch replaces the brush and then reaches
                // the common OnBrushChanged call at the end instead of returning early.
                Expression = null;

                if (this.createNewBrush)
                {
                    this.brush = new Stimulsoft.Base.Drawing.StiEmptyBrush();
                    this.expander.Brush = brush.ToWpfBrush();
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

                // SetSolidBrush already calls OnBrushChanged, so the handler returns early to
                // avoid reporting twice; Lock must be released before the return.
                if (this.createNewBrush)
                {
                    this.SetSolidBrush();
                    this.Lock = false;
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
                    this.SetHatchBrush();
                    this.Lock = false;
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
                    this.SetGradientBrush();
                    this.Lock = false;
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
                    this.SetGlareBrush();
                    this.Lock = false;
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
                    this.SetGlassBrush();
                    this.Lock = false;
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
                // The edit button reads Insert when there is no expression yet and Edit otherwise.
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

                // When the user checks the expression toggle, the brush is left as it is and
                // BrushChanged is not raised; the expression is reported only after the editor
                // window closes.
                if (this.createNewBrush)
                {
                    this.Lock = false;
                    return;
                }
            }
            // Reached by the empty toggle, or when createNewBrush is false because SetBrush
            // checked the toggle; it repaints the expander and, when isInit is true, raises
            // BrushChanged.
            this.OnBrushChanged();
            this.Lock = false;
        }
        #endregion

        #region Solid
        /// <summary>
        /// Stores the solid brush derived from the current one and reports it; each Set*Brush below
        /// follows the same pattern.
        /// </summary>
        private void SetSolidBrush()
        {
            this.brush = GetSolidBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Returns the current brush itself when it is already solid, keeps the color of a glass
        /// brush, and otherwise mixes the two seed colors from GetForeColor and GetBackColor.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiSolidBrush GetSolidBrush()
        {
            switch (brush)
            {
                case Stimulsoft.Base.Drawing.StiSolidBrush brush:
                    return brush;

                case Stimulsoft.Base.Drawing.StiGlassBrush glassBrush:
                    return new Stimulsoft.Base.Drawing.StiSolidBrush(glassBrush.Color);

                default:
                    return new Stimulsoft.Base.Drawing.StiSolidBrush(Stimulsoft.Base.Drawing.StiColorUtils.MixingColors(this.GetForeColor(this.brush), this.GetBackColor(this.brush), 255));
            }
        }

        /// <summary>
        /// Writes the picked color into the current solid brush, then updates its sample, reports
        /// it and redraws all samples. If the brush is not solid, GetSolidBrush ignores the picker
        /// and derives a solid brush from the current one.
        /// </summary>
        private void ColotBtnSolid_BrushChanged(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                if (this.brush is Stimulsoft.Base.Drawing.StiSolidBrush brush)
                    brush.Color = this.colotBtnSolid.SelectedColor.ToNetColor();

                BrushControl.SetBrushImage(this.imageSolid, this.GetSolidBrush());
                // GetSolidBrush returns the same solid instance here, so this call mainly repaints
                // the expander and raises BrushChanged.
                this.SetSolidBrush();
                this.RefreshBrushes();
            }
        }

        #endregion
        #region Hatch
        private void SetHatchBrush()
        {
            this.brush = GetHatchBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// The style always comes from the combo, so it overrides the style of an existing hatch
        /// brush. Colors come from an existing hatch brush, or are seeded from another kind.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiHatchBrush GetHatchBrush()
        {
            var style = (System.Drawing.Drawing2D.HatchStyle)((ComboBoxItem)this.comboBoxHatchStyle.SelectedItem).Tag;

            if (brush is Stimulsoft.Base.Drawing.StiHatchBrush hatchBrush)
            {
                hatchBrush.Style = style;
                return hatchBrush;
            }

            return new Stimulsoft.Base.Drawing.StiHatchBrush(style, this.GetForeColor(brush), this.GetBackColor(brush));
        }

        /// <summary>
        /// Copies both color pickers into an existing hatch brush, so the brush matches the pair
        /// shown whichever picker changed.
        /// </summary>
        private void ColotBtnHatchForeColor_BrushChanged(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                if (this.brush is Stimulsoft.Base.Drawing.StiHatchBrush brush)
                {
                    brush.ForeColor = this.colotBtnHatchForeColor.SelectedColor.ToNetColor();
                    brush.BackColor = this.colotBtnHatchBackColor.SelectedColor.ToNetColor();
                }

                BrushControl.SetBrushImage(this.imageHatchBrush, this.GetHatchBrush());
                this.SetHatchBrush();
                this.RefreshBrushes();
            }
        }

        /// <summary>
        /// GetHatchBrush reads the newly selected style from the combo.
        /// </summary>
        private void CbHatchStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.Lock)
            {
                this.SetHatchBrush();
            }
        }

        #endregion
        #region LinearGradient
        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// An existing gradient brush takes the slider angle. A glare brush is converted with its
        /// own angle and colors, so switching from glare to gradient keeps all three. Any other
        /// kind uses the slider angle and the seed colors.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiGradientBrush GetGradientBrush()
        {
            switch (brush)
            {
                case Stimulsoft.Base.Drawing.StiGradientBrush brush:
                    brush.Angle = this.tbGradientAngle.Value;
                    return brush;

                case Stimulsoft.Base.Drawing.StiGlareBrush glareBrush:
                    return new Stimulsoft.Base.Drawing.StiGradientBrush(this.GetForeColor(this.brush), this.GetBackColor(this.brush), glareBrush.Angle);

                default:
                    return new Stimulsoft.Base.Drawing.StiGradientBrush(this.GetForeColor(this.brush), this.GetBackColor(this.brush), this.tbGradientAngle.Value);
            }
        }

        private void LinearGradientAngle_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                this.SetGradientBrush();
            }
        }

        /// <summary>
        /// As with the solid picker, the chosen colors apply only when the brush is already a
        /// gradient; otherwise a gradient is derived from the current brush.
        /// </summary>
        private void LinearGradient_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                if (this.brush is Stimulsoft.Base.Drawing.StiGradientBrush brush)
                {
                    brush.StartColor = this.colorBrGradientStartColor.SelectedColor.ToNetColor();
                    brush.EndColor = this.colorBrGradientEndColor.SelectedColor.ToNetColor();
                }

                BrushControl.SetBrushImage(this.imageGradient, this.GetGradientBrush());
                this.SetGradientBrush();
                this.RefreshBrushes();
            }
        }
        #endregion

        #region Glare
        private void SetGlareBrush()
        {
            this.brush = GetGlareBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Mirrors GetGradientBrush. An existing glare brush takes angle, focus and scale from the
        /// editors. A gradient keeps its angle and colors and gets focus and scale from the
        /// editors. Any other kind uses every editor value with the seed colors. Focus and scale
        /// are narrowed from double to float.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiGlareBrush GetGlareBrush()
        {
            switch (brush)
            {
                case Stimulsoft.Base.Drawing.StiGlareBrush brush:
                    brush.Angle = this.tbGlareAngle.Value;
                    brush.Focus = (float)this.tbGlareFocus.Value;
                    brush.Scale = (float)this.tbGlareScale.Value;
                    return brush;

                case Stimulsoft.Base.Drawing.StiGradientBrush gradientBrush:
                    return new Stimulsoft.Base.Drawing.StiGlareBrush(this.GetForeColor(this.brush), this.GetBackColor(this.brush), gradientBrush.Angle, (float)this.tbGlareFocus.Value, (float)this.tbGlareScale.Value);

                default:
                    return new Stimulsoft.Base.Drawing.StiGlareBrush(this.GetForeColor(this.brush), this.GetBackColor(this.brush), this.tbGlareAngle.Value, (float)this.tbGlareFocus.Value, (float)this.tbGlareScale.Value);
            }
        }

        private void GlareSelectedColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                if (this.brush is Stimulsoft.Base.Drawing.StiGlareBrush brush)
                {
                    brush.StartColor = this.colorBtGlareStartColor.SelectedColor.ToNetColor();
                    brush.EndColor = this.colorBtGlareEndColor.SelectedColor.ToNetColor();
                }

                BrushControl.SetBrushImage(this.imageGlare, this.GetGlareBrush());
                this.SetGlareBrush();
                this.RefreshBrushes();
            }
        }

        /// <summary>
        /// Rebuilds and reports the glare brush from the current editor values.
        /// </summary>
        private void GlareColor_Change(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                this.SetGlareBrush();
            }
        }

        /// <summary>
        /// Enter is marked handled so it routes no further, and it commits the glare editors'
        /// current values as a change.
        /// </summary>
        private void OnGlareKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;

                if (!this.Lock)
                {
                    this.SetGlareBrush();
                }
            }
        }

        #endregion

        #region Glass
        /// <summary>
        /// Stores the glass brush built by GetGlassBrush and reports it.
        /// </summary>
        private void SetGlassBrush()
        {
            this.brush = GetGlassBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// DrawHatch is not read from the check box here; new glass brushes always start with it
        /// set to true, and an existing one gets it from CheckBoxGlassDrawHatchChange.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiGlassBrush GetGlassBrush()
        {
            switch (brush)
            {
                case Stimulsoft.Base.Drawing.StiGlassBrush brush:
                    // Blend comes from the editor as a double and is narrowed to float.
                    brush.Blend = (float)this.tbGlassBlend.Value;
                    return brush;

                case Stimulsoft.Base.Drawing.StiSolidBrush solidBrush:
                    // A solid brush keeps its exact color; other kinds use GetForeColor, which for
                    // a gradient or glare brush is its start color.
                    return new Stimulsoft.Base.Drawing.StiGlassBrush(solidBrush.Color, true, (float)this.tbGlassBlend.Value);

                default:
                    return new Stimulsoft.Base.Drawing.StiGlassBrush(this.GetForeColor(this.brush), true, (float)this.tbGlassBlend.Value);
            }
        }

        /// <summary>
        /// Writes the picked color into an existing glass brush, then updates its sample, reports
        /// it and redraws all samples.
        /// </summary>
        private void Glass_ColorChangedChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                if (this.brush is Stimulsoft.Base.Drawing.StiGlassBrush brush)
                {
                    brush.Color = this.colorBtGlassColor.SelectedColor.ToNetColor();
                }

                BrushControl.SetBrushImage(this.imageGlass, this.GetGlassBrush());
                this.SetGlassBrush();
                this.RefreshBrushes();
            }
        }

        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                this.SetGlassBrush();
            }
        }

        /// <summary>
        /// Same Enter handling as OnGlareKeyDown, applied to the glass editors.
        /// </summary>
        private void OnGlassKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;

                if (!this.Lock)
                {
                    this.SetGlassBrush();
                }
            }
        }

        /// <summary>
        /// This handler is what carries DrawHatch into an existing glass brush; a non-glass brush
        /// is replaced by a new glass brush from GetGlassBrush with DrawHatch true.
        /// </summary>
        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                if (this.brush is Stimulsoft.Base.Drawing.StiGlassBrush glassBrush)
                    glassBrush.DrawHatch = this.checkBoxGlassDrawHatch.IsChecked == true;

                this.SetGlassBrush();
            }
        }

        #endregion

        #region Expression
        /// <summary>
        /// With no stored expression, the editor opens with an expression equivalent to the current
        /// brush. The modal window is owned by the designer's root window and is given a fixed set
        /// of sample expressions. Only a confirmed dialog changes Expression and the label, but
        /// ExpressionChanged is raised either way.
        /// </summary>
        private void ButtonEditExpression_Click(object sender, RoutedEventArgs e)
        {
            string expr = this.Expression;
            if (string.IsNullOrWhiteSpace(expr))
            {
                // For an empty brush this returns expr unchanged.
                expr = GetExpressionFromBrush(this.brush, expr);
            }
            var window = new StiTextEditorWindow(this.shell.designerControl
                , this.shell.designerControl.Report
                , expr
                , StiCodeEditorMode.EditorAppExpression
                , true
                , new[] { "\"Red\"", "\"33ff95\"", "MyStringVariable", "MyData.MyColumn > 0 ? \"Red\" : \"Green\"" })
            {
                Owner = this.shell.designerControl.Parameters.GetRootWindow()
            };

            window.ShowDialog();
            // ResDialogResult, not the return value of ShowDialog, decides whether the text is
            // kept.
            if (window.ResDialogResult)
            {
                Expression = window.TextValue;
                this.labelExpression.Text = Expression;
                this.labelExpression.Visibility = Visibility.Visible;
                this.buttonEditExpression.Content = LocEditExpression;
            }

            OnExpressionChanged();
        }

        /// <summary>
        /// Builds the expression text for a brush. The thread culture is switched to the one from
        /// StiCultureInfo.GetEN so interpolated numbers do not follow the user's culture; under a
        /// culture with a comma separator, an angle of 45.5 would print as 45,5 and split the
        /// argument list. The finally block restores the culture even if formatting throws.
        /// </summary>
        private static string GetExpressionFromBrush(object value, string expression)
        {
            var ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = Stimulsoft.Base.StiCultureInfo.GetEN(false);
                switch (value)
                {
                    case Stimulsoft.Base.Drawing.StiSolidBrush sb:
                        return "SolidBrushValue(\"" + sb.Color.ToHex() + "\")";
                    case Stimulsoft.Base.Drawing.StiHatchBrush hb:
                        return $"HatchBrushValue(HatchStyle.{hb.Style}, \"{hb.ForeColor.ToHex()}\", \"{hb.BackColor.ToHex()}\")";
                    case Stimulsoft.Base.Drawing.StiGradientBrush gb:
                        return $"GradientBrushValue(\"{gb.StartColor.ToHex()}\", \"{gb.EndColor.ToHex()}\", {gb.Angle})";
                    case Stimulsoft.Base.Drawing.StiGlassBrush glassb:
                        // bool.ToString gives True or False, so it is lower-cased to true or
                        // false.
                        return $"GlassBrushValue(\"{glassb.Color.ToHex()}\", {glassb.DrawHatch.ToString().ToLowerInvariant()}, {glassb.Blend})";
                    case Stimulsoft.Base.Drawing.StiGlareBrush glareb:
                        return $"GlareBrushValue(\"{glareb.StartColor.ToHex()}\", \"{glareb.EndColor.ToHex()}\", {glareb.Angle}, {glareb.Focus}, {glareb.Scale})";
                    default:
                        // An empty or unrecognised brush returns the expression the caller passed
                        // in.
                        return expression;
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            }
        }
        #endregion

    }
}
