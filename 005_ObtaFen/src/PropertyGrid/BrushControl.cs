/*
 * Edits a StiBrush through six toggle buttons, one per brush kind (empty, solid, hatch, gradient,
 * glare, glass), each with a small preview image and most with a settings grid. Assigning Brush
 * loads the brush into the controls through SetBrush. User edits go through the handlers into the
 * matching SetXxxBrush method, which stores the result of GetXxxBrush and calls OnBrushChanged to
 * redraw the previews, push a WPF brush to the expander and raise BrushChanged. Each Get method
 * returns the current brush when it already has that kind, or builds a converted one from its
 * colors, so the previews show what each button would produce. Three flags are shared: Lock mutes
 * handlers during programmatic updates, createNewBrush decides whether checking a button converts
 * the brush, and isInit decides whether BrushChanged fires.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    internal sealed partial class BrushControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Receives the WPF form of the brush after every change through OnBrushChanged.
        /// </summary>
        private PropertyGridV2BrushExpander expander;
        /// <summary>
        /// Set while the code itself changes controls. Every handler checks it first and returns,
        /// so programmatic updates neither convert nor rewrite the brush. Buttons_CheckedUnchecked
        /// holds it for its whole run.
        /// </summary>
        private bool Lock = false;
        /// <summary>
        /// BrushChanged is raised only while this is true. The Brush setter clears it around
        /// SetBrush, so a brush loaded from outside updates the previews and the expander without
        /// being reported as a change.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// The brush being edited. Handlers mutate it in place when it already has the right kind;
        /// otherwise they replace it with a converted brush.
        /// </summary>
        private StiBrush brush;
        #endregion

        #region Constructors
        /// <summary>
        /// Lock stays true through setup, so setting the defaults and filling the combo box do not
        /// reach the change handlers. The hatch combo starts with BackwardDiagonal as its only
        /// item, which gives GetHatchBrush a selected style before any brush has been assigned.
        /// </summary>
        public BrushControl(PropertyGridV2BrushExpander expander)
        {
            this.expander = expander;
            this.Lock = true;
            InitializeComponent();
            // In the designer the constructor stops here, leaving Lock true and isInit false, so
            // every Lock-guarded handler stays inert.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.isInit = true;
            // Starting glare focus and glass blend. GetGlareBrush and GetGlassBrush read these
            // boxes when they build a brush from another kind.
            this.tbGlareFocus.Value = 0.5;
            this.tbGlassBlend.Value = 0.2;
            this.Localize();

            // All five columns get the same fixed 100-pixel width.
            var columnWidth = new GridLength(100, GridUnitType.Pixel);
            this.column1.Width = columnWidth;
            this.column2.Width = columnWidth;
            this.column3.Width = columnWidth;
            this.column4.Width = columnWidth;
            this.column5.Width = columnWidth;

            // Only one item is added now. The full HatchStyle list is loaded on the first
            // drop-down by CbHatchStyle_DropDownOpened.
            ObtaFen.Helpers.StiEnumHelper.FillOnlyCurrentValue(
                this.comboBoxHatchStyle,
                HatchStyle.BackwardDiagonal,
                ObtaFen.Helpers.StiEnumHelper.GetPropertyGridComboBoxItem);
            this.comboBoxHatchStyle.DropDownOpened += this.CbHatchStyle_DropDownOpened;
            this.Lock = false;

            // The previews are drawn once the control is loaded. If Brush was never set, the Get
            // methods work from a null brush; for example, GetSolidBrush then mixes the fallback
            // colors Gray and White.
            this.Loaded += this.This_Loaded;
        }
        #endregion

        #region Properties
        /// <summary>
        /// When false, checking a kind button only switches the visible grid and redraws; it does
        /// not replace the brush. SetBrush clears it while it checks the button that matches the
        /// loaded brush, so that brush is kept instead of being converted.
        /// </summary>
        private bool createNewBrush = true;

        /// <summary>
        /// Setting a value loads it into the controls without raising BrushChanged. The getter
        /// returns the same instance that the handlers mutate.
        /// </summary>
        public StiBrush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                this.brush = value;
                this.isInit = false;
                this.SetBrush();
                this.isInit = true;
            }
        }

        /// <summary>
        /// Checks the button for the brush's kind and copies the brush's settings into that kind's
        /// controls. Checking the button runs Buttons_CheckedUnchecked, which (with createNewBrush
        /// false) only shows the grid and calls OnBrushChanged. The copies run under Lock, so the
        /// color and value handlers stay quiet. A null brush, or a kind not listed here, matches no
        /// branch, and the final OnBrushChanged is skipped for null.
        /// </summary>
        private void SetBrush()
        {
            this.createNewBrush = false;
            if (this.brush is StiEmptyBrush)
            {
                // An empty brush has no settings to copy.
                this.btEmpty.IsChecked = true;
                this.createNewBrush = true;

            }
            else if (this.brush is StiSolidBrush)
            {
                // The button is checked before Lock is raised, because its handler returns early
                // while Lock is set and the grid would not switch.
                this.btSolid.IsChecked = true;
                this.Lock = true;
                this.colotBtnSolid.SelectedColor = ((StiSolidBrush)this.brush).Color.ToWpfColor();
                this.Lock = false;
                this.createNewBrush = true;
            }
            else if (this.brush is StiGradientBrush)
            {
                this.btGradient.IsChecked = true;
                this.Lock = true;
                this.colorBrGradientStartColor.SelectedColor = ((StiGradientBrush)this.brush).StartColor.ToWpfColor();
                this.colorBrGradientEndColor.SelectedColor = ((StiGradientBrush)this.brush).EndColor.ToWpfColor();
                this.tbGradientAngle.Value = ((StiGradientBrush)this.brush).Angle;
                this.Lock = false;
                this.createNewBrush = true;
            }
            else if (this.brush is StiHatchBrush)
            {
                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedColor = ((StiHatchBrush)this.brush).ForeColor.ToWpfColor();
                this.colotBtnHatchBackColor.SelectedColor = ((StiHatchBrush)this.brush).BackColor.ToWpfColor();
                // The combo is cleared and refilled with only this brush's style, so GetHatchBrush
                // reads that same style back when the button is checked below.
                this.comboBoxHatchStyle.Items.Clear();
                ObtaFen.Helpers.StiEnumHelper.FillOnlyCurrentValue(
                    this.comboBoxHatchStyle,
                    ((StiHatchBrush)this.brush).Style,
                    ObtaFen.Helpers.StiEnumHelper.GetPropertyGridComboBoxItem);
                // Removing before adding keeps exactly one subscription, whether or not an earlier
                // drop-down already unsubscribed the handler. The full list loads again on the
                // next drop-down.
                this.comboBoxHatchStyle.DropDownOpened -= this.CbHatchStyle_DropDownOpened;
                this.comboBoxHatchStyle.DropDownOpened += this.CbHatchStyle_DropDownOpened;
                this.Lock = false;
                // Checked after the style is loaded: the Checked handler refreshes the previews,
                // and GetHatchBrush writes the selected style into the brush.
                this.btHatch.IsChecked = true;
                this.createNewBrush = true;
            }
            else if (this.brush is StiGlareBrush)
            {
                this.btGlare.IsChecked = true;
                this.Lock = true;
                this.tbGlareAngle.Value = ((StiGlareBrush)this.brush).Angle;
                this.colorBtGlareStartColor.SelectedColor = ((StiGlareBrush)this.brush).StartColor.ToWpfColor();
                this.colorBtGlareEndColor.SelectedColor = ((StiGlareBrush)this.brush).EndColor.ToWpfColor();
                this.tbGlareFocus.Value = ((StiGlareBrush)this.brush).Focus;
                this.tbGlareScale.Value = ((StiGlareBrush)this.brush).Scale;
                this.Lock = false;
                this.createNewBrush = true;
            }
            else if (this.brush is StiGlassBrush)
            {
                this.btGlass.IsChecked = true;
                this.Lock = true;
                this.colorBtGlassColor.SelectedColor = ((StiGlassBrush)this.brush).Color.ToWpfColor();
                this.tbGlassBlend.Value = ((StiGlassBrush)this.brush).Blend;
                this.checkBoxGlassDrawHatch.IsChecked = ((StiGlassBrush)this.brush).DrawHatch;
                this.Lock = false;
            }
            // Set again after every branch, which covers the glass branch (it does not reset the
            // flag itself) and a null brush. Later button clicks then convert the brush again.
            this.createNewBrush = true;
            // For a non-null brush this redraws the previews and pushes the brush to the expander.
            // BrushChanged stays silent here when SetBrush is called from the Brush setter.
            if (this.brush != null)
                this.OnBrushChanged();
        }

        /// <summary>
        /// Redraws one preview per kind. Each Get method returns the current brush when it already
        /// has that kind, and otherwise a converted one. So for a solid red brush, the solid
        /// preview shows the brush itself while the glass preview shows a new glass brush in red.
        /// </summary>
        private void RefreshBrushes()
        {
            SetBrushImage(this.imageEmpty, new StiEmptyBrush());
            SetBrushImage(this.imageSolid, this.GetSolidBrush());
            // GetHatchBrush also writes the combo's selected style into the current brush when
            // that brush is a hatch brush.
            SetBrushImage(this.imageHatchBrush, this.GetHatchBrush());
            SetBrushImage(this.imageGradient, this.GetGradientBrush());
            SetBrushImage(this.imageGlare, this.GetGlareBrush());
            SetBrushImage(this.imageGlass, this.GetGlassBrush());
        }

        /// <summary>
        /// Both overloads render the brush to a 20 by 12 bitmap through StiBrush.GetImage and
        /// convert it to a WPF image source. This overload fills an ImageBrush.
        /// </summary>
        internal static void SetBrushImage(ImageBrush image, StiBrush brush)
        {
            image.Stretch = Stretch.Uniform;
            image.ImageSource = StiWpfControlsImageHelper.GetImageSource(brush.GetImage(20, 12));
        }

        /// <summary>
        /// This overload also fixes the Image element to the bitmap's 20 by 12 size.
        /// </summary>
        internal static void SetBrushImage(System.Windows.Controls.Image image, StiBrush brush)
        {
            image.Width = 20;
            image.Height = 12;
            image.Stretch = Stretch.Uniform;
            image.Source = StiWpfControlsImageHelper.GetImageSource(brush.GetImage(20, 12));
        }

        /// <summary>
        /// Picks the first of two colors used when converting this brush to another kind. Two-color
        /// brushes give their first color directly. Solid and glass brushes derive it from their
        /// single color: StiColorUtils.Light by 50, or Dark by 100 when that color is too light.
        /// Any other kind, including empty or null, falls back to Gray.
        /// </summary>
        private System.Drawing.Color GetForeColor(StiBrush brush)
        {
            if (brush is StiSolidBrush)
            {
                if (!StiColorUtils.IsItTooLight(((StiSolidBrush)brush).Color))
                    return StiColorUtils.Light(((StiSolidBrush)brush).Color, 50);
                else
                    return StiColorUtils.Dark(((StiSolidBrush)brush).Color, 100);
            }
            else if (brush is StiHatchBrush)
                return ((StiHatchBrush)brush).ForeColor;
            else if (brush is StiGradientBrush)
                return ((StiGradientBrush)brush).StartColor;
            else if (brush is StiGlareBrush)
                return ((StiGlareBrush)brush).StartColor;
            else if (brush is StiGlassBrush)
            {
                if (!StiColorUtils.IsItTooLight(((StiGlassBrush)brush).Color))
                    return StiColorUtils.Light(((StiGlassBrush)brush).Color, 50);
                else
                    return StiColorUtils.Dark(((StiGlassBrush)brush).Color, 100);
            }
            return System.Drawing.Color.Gray;
        }

        /// <summary>
        /// Counterpart of GetForeColor for the second color. Solid and glass brushes use Dark by
        /// 50, or Light by 100 when the color is too dark. Hatch, gradient and glare brushes give
        /// their back or end color, and anything else gives White, so a converted empty brush pairs
        /// Gray with White.
        /// </summary>
        private System.Drawing.Color GetBackColor(StiBrush brush)
        {
            if (brush is StiSolidBrush)
            {
                if (!StiColorUtils.IsItTooDark(((StiSolidBrush)brush).Color))
                    return StiColorUtils.Dark(((StiSolidBrush)brush).Color, 50);
                else
                    return StiColorUtils.Light(((StiSolidBrush)brush).Color, 100);
            }
            else if (brush is StiHatchBrush)
                return ((StiHatchBrush)brush).BackColor;
            else if (brush is StiGradientBrush)
                return ((StiGradientBrush)brush).EndColor;
            else if (brush is StiGlareBrush)
                return ((StiGlareBrush)brush).EndColor;
            else if (brush is StiGlassBrush)
            {
                if (!StiColorUtils.IsItTooDark(((StiGlassBrush)brush).Color))
                    return StiColorUtils.Dark(((StiGlassBrush)brush).Color, 50);
                else
                    return StiColorUtils.Light(((StiGlassBrush)brush).Color, 100);
            }
            return System.Drawing.Color.White;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the labels from StiLocalization and strips any colon from the returned strings.
        /// Labels whose caption repeats across panels copy the first label's text instead of
        /// looking it up again.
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
        }
        #endregion

        #region Handlers

        #region This
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshBrushes();
        }
        #endregion

        #region CbHatchStyle
        /// <summary>
        /// The full hatch list is filled on the first opening after the combo holds only the
        /// current style: the handler unsubscribes itself. Lock keeps the
        /// refill from firing CbHatchStyleSelectionChanged and converting the brush.
        /// </summary>
        private void CbHatchStyle_DropDownOpened(object sender, EventArgs e)
        {
            // Unsubscribing first makes this a one-time fill. SetBrush subscribes the handler
            // again after narrowing the list to one style.
            this.comboBoxHatchStyle.DropDownOpened -= this.CbHatchStyle_DropDownOpened;
            // Each item's Tag holds its HatchStyle. The current style is read before the refill
            // and passed to FillValues along with the full enum.
            HatchStyle currentStyle = (HatchStyle)((ComboBoxItem)this.comboBoxHatchStyle.SelectedItem).Tag;
            this.Lock = true;
            ObtaFen.Helpers.StiEnumHelper.FillValues(
                this.comboBoxHatchStyle,
                typeof(System.Drawing.Drawing2D.HatchStyle),
                currentStyle,
                ObtaFen.Helpers.StiEnumHelper.GetPropertyGridComboBoxItem);
            this.Lock = false;
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Handles check changes for the six kind buttons and makes them act as one exclusive
        /// group. Unchecks are ignored, so only the newly checked button does work: it unchecks the
        /// others, shows its own grid and collapses the rest. With createNewBrush true it converts
        /// the brush through that kind's Set method; otherwise, and always for the empty button, it
        /// ends with OnBrushChanged.
        /// </summary>
        private void Buttons_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Primitives.ToggleButton button = (System.Windows.Controls.Primitives.ToggleButton)sender;
            // Unchecked events and calls made while Lock is set return here, so unchecking the
            // other buttons below triggers nothing further.
            if (this.Lock || button.IsChecked == false) return;

            this.Lock = true;
            if (sender == this.btEmpty)
            {
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.btGlare.IsChecked = false;

                // The empty kind has no settings, so every grid is hidden.
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;

                // The empty brush is created directly rather than through a Get method, and then
                // reaches the shared OnBrushChanged at the end.
                if (this.createNewBrush)
                {
                    this.brush = new StiEmptyBrush();
                    this.expander.Brush = this.brush.ToWpfBrush();
                }
            }
            else if (sender == this.btSolid)
            {
                this.btEmpty.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.btGlass.IsChecked = false;

                this.gridSolid.Visibility = Visibility.Visible;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;

                // SetSolidBrush already calls OnBrushChanged, so Lock is released and the method
                // returns to skip the shared call at the end. The other kinds do the same.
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

                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Visible;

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

                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Visible;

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

                this.gridGlare.Visibility = Visibility.Visible;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;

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

                this.gridGlass.Visibility = Visibility.Visible;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;

                if (this.createNewBrush)
                {
                    this.SetGlassBrush();
                    this.Lock = false;
                    return;
                }
            }

            // Reached for the empty button, and for any button while createNewBrush is false, that
            // is, while SetBrush checks a button for a loaded brush.
            this.OnBrushChanged();
            this.Lock = false;
        }

        /// <summary>
        /// Raised after a change only while isInit is true; the sender is this control.
        /// </summary>
        public event RoutedEventHandler BrushChanged;
        /// <summary>
        /// Runs after every change: it redraws the previews, then converts the brush for the
        /// expander.
        /// </summary>
        private void OnBrushChanged()
        {
            this.RefreshBrushes();
            this.expander.Brush = this.brush.ToWpfBrush();
            if (this.isInit && this.BrushChanged != null)
                this.BrushChanged(this, new RoutedEventArgs());
        }

        #endregion

        #region Solid
        private void SetSolidBrush()
        {
            this.brush = GetSolidBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Returns the current solid brush itself, or a new one. A glass brush keeps its color; any
        /// other kind passes its fore and back colors to MixingColors with 255. For an empty or
        /// null brush those colors are Gray and White.
        /// </summary>
        private StiSolidBrush GetSolidBrush()
        {
            if (this.brush is StiSolidBrush)
                return (StiSolidBrush)this.brush;

            if (this.brush is StiGlassBrush)
                return new StiSolidBrush(((StiGlassBrush)this.brush).Color);

            return new StiSolidBrush(StiColorUtils.MixingColors(this.GetForeColor(this.brush), this.GetBackColor(this.brush), 255));
        }
        /// <summary>
        /// When the brush is solid, the picked color is written into it in place. For any other
        /// kind, SetSolidBrush builds a solid brush from the current brush's colors.
        /// </summary>
        private void ColotBtnSolidBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                if (this.brush is StiSolidBrush)
                    ((StiSolidBrush)this.brush).Color = this.colotBtnSolid.SelectedColor.ToNetColor();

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
        /// Reads the style from the combo's selected item, whose Tag holds a HatchStyle, so the
        /// combo must have a selection when this runs; the constructor and SetBrush both leave one.
        /// A current hatch brush gets that style written in and is returned. Otherwise a new hatch
        /// brush takes the fore and back colors derived from the current brush.
        /// </summary>
        private StiHatchBrush GetHatchBrush()
        {
            HatchStyle hatchStyle = (HatchStyle)((ComboBoxItem)this.comboBoxHatchStyle.SelectedItem).Tag;

            if (this.brush is StiHatchBrush)
            {
                ((StiHatchBrush)this.brush).Style = hatchStyle;
                return (StiHatchBrush)this.brush;
            }

            return new StiHatchBrush(hatchStyle, this.GetForeColor(this.brush), this.GetBackColor(this.brush));
        }

        private void ColotBtnHatchForeColorBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                // Both colors are copied together, so a change in either picker also applies the
                // other picker's current value.
                if (this.brush is StiHatchBrush hatchBrush)
                {
                    hatchBrush.ForeColor = this.colotBtnHatchForeColor.SelectedColor.ToNetColor();
                    hatchBrush.BackColor = this.colotBtnHatchBackColor.SelectedColor.ToNetColor();
                }
                this.SetHatchBrush();
                this.RefreshBrushes();
            }
        }
        /// <summary>
        /// A user pick in the combo rewrites the style of the current hatch brush, or converts
        /// another kind of brush to hatch.
        /// </summary>
        private void CbHatchStyleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Lock == false)
            {
                this.SetHatchBrush();
            }
        }
        #endregion

        #region Linear Gradient
        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.expander.Brush = this.brush.ToWpfBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// A glare brush keeps its angle when converted; any other kind takes the gradient angle
        /// box's value. Because the colors come from GetForeColor and GetBackColor, a glare brush
        /// becomes a gradient with the same start and end colors.
        /// </summary>
        private StiGradientBrush GetGradientBrush()
        {
            if (this.brush is StiGradientBrush)
                return (StiGradientBrush)this.brush;

            var angle = this.brush is StiGlareBrush ? ((StiGlareBrush)this.brush).Angle : this.tbGradientAngle.Value;
            return new StiGradientBrush(GetForeColor(this.brush), GetBackColor(this.brush), angle);
        }

        /// <summary>
        /// Commits the angle box when it loses focus; OnGradientKeyDown does the same on Enter.
        /// </summary>
        private void LinearGradientLostFocusChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                if (this.brush is StiGradientBrush gradientBrush)
                    gradientBrush.Angle = this.tbGradientAngle.Value;

                this.SetGradientBrush();
            }
        }

        private void OnGradientKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Marking Enter as handled stops it from travelling further along the routed event
                // path.
                e.Handled = true;

                if (!this.Lock)
                {
                    if (this.brush is StiGradientBrush gradientBrush)
                        gradientBrush.Angle = this.tbGradientAngle.Value;

                    this.SetGradientBrush();
                }
            }
        }

        /// <summary>
        /// Color picker handler: copies both picked colors into a current gradient brush, then
        /// commits and redraws.
        /// </summary>
        private void LinearGradientChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                if (this.brush is StiGradientBrush gradientBrush)
                {
                    gradientBrush.StartColor = this.colorBrGradientStartColor.SelectedColor.ToNetColor();
                    gradientBrush.EndColor = this.colorBrGradientEndColor.SelectedColor.ToNetColor();
                }
                SetBrushImage(this.imageGradient, this.GetGradientBrush());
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
        /// The angle comes from a gradient brush being converted, otherwise from the glare angle
        /// box. Focus and scale always come from their boxes; focus starts at 0.5 from the
        /// constructor.
        /// </summary>
        private StiGlareBrush GetGlareBrush()
        {
            if (this.brush is StiGlareBrush)
                return (StiGlareBrush)this.brush;

            var angle = this.brush is StiGradientBrush ? ((StiGradientBrush)this.brush).Angle : this.tbGlareAngle.Value;
            return new StiGlareBrush(this.GetForeColor(this.brush), this.GetBackColor(this.brush), angle, (float)this.tbGlareFocus.Value, (float)this.tbGlareScale.Value);
        }

        private void GlareSelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                if (this.brush is StiGlareBrush glareBrush)
                {
                    glareBrush.StartColor = this.colorBtGlareStartColor.SelectedColor.ToNetColor();
                    glareBrush.EndColor = this.colorBtGlareEndColor.SelectedColor.ToNetColor();
                }
                SetBrushImage(this.imageGlare, this.GetGlareBrush());
                this.SetGlareBrush();
                this.RefreshBrushes();
            }
        }

        /// <summary>
        /// Copies angle, focus and scale (not colors) from their boxes into a current glare brush,
        /// then commits.
        /// </summary>
        private void GlareColorChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                if (this.brush is StiGlareBrush glareBrush)
                {
                    glareBrush.Angle = this.tbGlareAngle.Value;
                    glareBrush.Focus = (float)this.tbGlareFocus.Value;
                    glareBrush.Scale = (float)this.tbGlareScale.Value;
                }
                this.SetGlareBrush();
            }
        }

        private void OnGlareKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter is consumed here and commits the same three values as on focus loss.
                e.Handled = true;

                if (this.Lock == false)
                {
                    if (this.brush is StiGlareBrush glareBrush)
                    {
                        glareBrush.Angle = this.tbGlareAngle.Value;
                        glareBrush.Focus = (float)this.tbGlareFocus.Value;
                        glareBrush.Scale = (float)this.tbGlareScale.Value;
                    }
                    this.SetGlareBrush();
                }
            }
        }
        #endregion

        #region Glass
        private void SetGlassBrush()
        {
            this.brush = GetGlassBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// A solid brush keeps its color; any other kind takes GetForeColor, which is Gray for an
        /// empty brush. New glass brushes pass true for the hatch flag and take the blend box's
        /// value, which is 0.2 until changed.
        /// </summary>
        private StiGlassBrush GetGlassBrush()
        {
            if (this.brush is StiGlassBrush)
                return (StiGlassBrush)this.brush;

            if (this.brush is StiSolidBrush)
                return new StiGlassBrush(((StiSolidBrush)this.brush).Color, true, (float)this.tbGlassBlend.Value);

            return new StiGlassBrush(GetForeColor(this.brush), true, (float)this.tbGlassBlend.Value);
        }

        /// <summary>
        /// Writes the picked color into a current glass brush, then commits and redraws.
        /// </summary>
        private void GlassColorChangedChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                if (this.brush is StiGlassBrush)
                    ((StiGlassBrush)this.brush).Color = this.colorBtGlassColor.SelectedColor.ToNetColor();

                SetBrushImage(this.imageGlass, this.GetGlassBrush());
                this.SetGlassBrush();
                this.RefreshBrushes();
            }
        }

        /// <summary>
        /// Blend box handler; OnGlassKeyDown does the same on Enter.
        /// </summary>
        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                if (this.brush is StiGlassBrush glassBrush)
                    glassBrush.Blend = (float)this.tbGlassBlend.Value;

                this.SetGlassBrush();
            }
        }

        private void OnGlassKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;

                if (this.Lock == false)
                {
                    if (this.brush is StiGlassBrush glassBrush)
                        glassBrush.Blend = (float)this.tbGlassBlend.Value;

                    this.SetGlassBrush();
                }
            }
        }

        /// <summary>
        /// Only true counts as checked, so an indeterminate check box turns the hatch off.
        /// </summary>
        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock == false)
            {
                if (this.brush is StiGlassBrush glassBrush)
                    glassBrush.DrawHatch = this.checkBoxGlassDrawHatch.IsChecked == true;

                this.SetGlassBrush();
            }
        }
        #endregion

        #endregion
    }
}
