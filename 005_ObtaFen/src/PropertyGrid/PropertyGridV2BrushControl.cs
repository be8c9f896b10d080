/*
 * Lets a user view and edit a StiBrush of one of six kinds (empty, solid, hatch, gradient, glare,
 * glass) through a row of toggle buttons, one option panel per kind, and a preview image per kind.
 * Assigning Brush loads the brush into the panel controls and checks its toggle, which shows its
 * panel without raising BrushChanged. Later edits by the user either change the brush in place or
 * replace it, and then raise BrushChanged. Switching kinds converts the current brush through the
 * Get*Brush methods, which carry colors, angle or blend across. The same methods feed
 * RefreshBrushes, so each preview shows what a switch would produce. Two flags coordinate this:
 * Lock mutes the handlers while code itself changes controls, and createNewBrush stops a toggle
 * from replacing the brush while SetBrush is loading it.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using ObtaFen.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    internal sealed partial class PropertyGridV2BrushControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Set while code writes to the pickers, number boxes, combo box or toggles. Every change
        /// handler returns early while it is true, so these programmatic updates are not taken as
        /// user edits and do not re-enter the toggle logic.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// When false, OnBrushChanged still refreshes the previews but does not raise BrushChanged.
        /// The Brush setter clears it for the duration of SetBrush, so loading a brush is not
        /// reported back as a change.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// True by default, so checking a toggle builds a brush of that kind. SetBrush clears it
        /// while it checks the toggle matching the loaded brush, so buttonsCheckedUnchecked only
        /// switches panels and keeps the assigned instance.
        /// </summary>
        private bool createNewBrush = true;
        /// <summary>
        /// The brush being edited. Handlers change it in place when its kind matches the panel;
        /// otherwise the Set*Brush methods replace it with a converted brush.
        /// </summary>
        private StiBrush brush;
        #endregion

        #region Properties
        /// <summary>
        /// The getter returns the live instance, including any edits the user made after it was
        /// assigned.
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
                // isInit is restored to true afterwards, so BrushChanged is raised only for later
                // edits and not while the panels are loaded from this value.
                this.isInit = false;
                this.SetBrush();
                this.isInit = true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Pushes the brush into the UI. For each kind it checks the matching toggle, whose handler
        /// shows the panel and refreshes the previews. It also writes the brush's values into that
        /// panel's controls under Lock, so their change handlers ignore them. A null brush, or any
        /// class none of the casts accept, matches no branch and leaves the UI as it was.
        /// </summary>
        private void SetBrush()
        {
            this.createNewBrush = false;

            var emptyBrush = this.brush as StiEmptyBrush;
            if (emptyBrush != null)
            {
                // The toggle is set while Lock is false so buttonsCheckedUnchecked is not muted;
                // with createNewBrush false that handler only hides the other panels and refreshes
                // the previews.
                this.btEmpty.IsChecked = true;
                this.createNewBrush = true;
                return;
            }

            var solidBrush = this.brush as StiSolidBrush;
            if (solidBrush != null)
            {
                this.btSolid.IsChecked = true;
                this.Lock = true;
                this.colotBtnSolid.SelectedBrush = new SolidColorBrush(solidBrush.Color.ToWpfColor());
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            var gradientBrush = this.brush as StiGradientBrush;
            if (gradientBrush != null)
            {
                this.btGradient.IsChecked = true;
                this.Lock = true;
                this.colorBrGradientStartColor.SelectedBrush = new SolidColorBrush(gradientBrush.StartColor.ToWpfColor());
                this.colorBrGradientEndColor.SelectedBrush = new SolidColorBrush(gradientBrush.EndColor.ToWpfColor());
                this.tbGradientAngle.Value = gradientBrush.Angle;
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            var hatchBrush = this.brush as StiHatchBrush;
            if (hatchBrush != null)
            {
                // The combo box is refilled before btHatch is checked, because checking it
                // refreshes the previews. GetHatchBrush writes the combo's selected style into a
                // hatch brush it is given, so with the old selection still present the loaded
                // brush's style would be overwritten.
                this.Lock = true;
                this.comboBoxHatchStyle.Items.Clear();
                // Only the brush's own style is put in the list for now; the full list is filled
                // on the first drop-down.
                StiEnumHelper.FillOnlyCurrentValue(this.comboBoxHatchStyle, hatchBrush.Style, StiEnumHelper.GetPropertyGridComboBoxItem);
                // Removing before adding keeps exactly one subscription, even when hatch brushes
                // are assigned repeatedly before the list is ever opened.
                this.comboBoxHatchStyle.DropDownOpened -= this.CbHatchStyleDropDownOpened;
                this.comboBoxHatchStyle.DropDownOpened += this.CbHatchStyleDropDownOpened;
                // Lock is released before btHatch is checked so the toggle handler runs, then
                // taken again while the color pickers are set.
                this.Lock = false;
                this.btHatch.IsChecked = true;
                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedBrush = new SolidColorBrush(hatchBrush.ForeColor.ToWpfColor());
                this.colotBtnHatchBackColor.SelectedBrush = new SolidColorBrush(hatchBrush.BackColor.ToWpfColor());
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            var glareBrush = this.brush as StiGlareBrush;
            if (glareBrush != null)
            {
                this.btGlare.IsChecked = true;
                this.Lock = true;
                this.tbGlareAngle.Value = glareBrush.Angle;
                this.colorBtGlareStartColor.SelectedBrush = new SolidColorBrush(glareBrush.StartColor.ToWpfColor());
                this.colorBtGlareEndColor.SelectedBrush = new SolidColorBrush(glareBrush.EndColor.ToWpfColor());
                this.tbGlareFocus.Value = glareBrush.Focus;
                this.tbGlareScale.Value = glareBrush.Scale;
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            var glassBrush = this.brush as StiGlassBrush;
            if (glassBrush != null)
            {
                // Unlike the other branches, this one does not return early; it falls through to
                // the shared createNewBrush reset below.
                this.btGlass.IsChecked = true;
                this.Lock = true;
                this.colorBtGlassColor.SelectedBrush = new SolidColorBrush(glassBrush.Color.ToWpfColor());
                this.tbGlassBlend.Value = glassBrush.Blend;
                this.checkBoxGlassDrawHatch.IsChecked = glassBrush.DrawHatch;
                this.Lock = false;
            }

            // Reached for glass, for a null brush and for any kind not listed; in every case the
            // toggles go back to creating brushes.
            this.createNewBrush = true;
        }

        /// <summary>
        /// Redraws all six preview images. Except for the empty one, each comes from a Get*Brush
        /// method. That method returns the current brush itself when it is already of that kind and
        /// otherwise a converted brush, so each preview shows what clicking its toggle would give.
        /// GetHatchBrush also writes the combo's style into a current hatch brush as a side effect.
        /// </summary>
        private void RefreshBrushes()
        {
            SetBurshImage(this.imageEmpty, new StiEmptyBrush());
            SetBurshImage(this.imageSolid, this.GetSolidBrush());
            SetBurshImage(this.imageHatchBrush, this.GetHatchBrush());
            SetBurshImage(this.imageGradient, this.GetGradientBrush());
            SetBurshImage(this.imageGlare, this.GetGlareBrush());
            SetBurshImage(this.imageGlass, this.GetGlassBrush());
        }

        /// <summary>
        /// Renders the brush to a 20 by 12 bitmap and shows it at that size, scaled uniformly.
        /// Being internal and static, it needs no instance of this control.
        /// </summary>
        internal static void SetBurshImage(System.Windows.Controls.Image image, StiBrush brush)
        {
            image.Width = 20;
            image.Height = 12;
            image.Stretch = Stretch.Uniform;
            image.Source = StiWpfImageHelper.GetImageSource(brush.GetImage(20, 12));
        }

        /// <summary>
        /// Picks the first color used when converting to a two-color brush. Two-color kinds give
        /// their own first color. For solid and glass, the single color is shifted away from its
        /// own lightness: a color judged too light is darkened by 100 and any other is lightened by
        /// 50, so the derived pair keeps contrast. Anything else, including empty and null, yields
        /// Gray.
        /// </summary>
        private System.Drawing.Color GetForeColor(StiBrush brush)
        {
            var solidBrush = brush as StiSolidBrush;
            if (solidBrush != null)
                return StiColorUtils.IsItTooLight(solidBrush.Color) ? StiColorUtils.Dark(solidBrush.Color, (byte)100) : StiColorUtils.Light(solidBrush.Color, (byte)50);

            var hatchBrush = brush as StiHatchBrush;
            if (hatchBrush != null)
                return hatchBrush.ForeColor;

            var gradientBrush = brush as StiGradientBrush;
            if (gradientBrush != null)
                return gradientBrush.StartColor;

            var glareBrush = brush as StiGlareBrush;
            if (glareBrush != null)
                return glareBrush.StartColor;

            var glassBrush = brush as StiGlassBrush;
            if (glassBrush != null)
                return StiColorUtils.IsItTooLight(glassBrush.Color) ? StiColorUtils.Dark(glassBrush.Color, (byte)100) : StiColorUtils.Light(glassBrush.Color, (byte)50);

            return System.Drawing.Color.Gray;
        }

        /// <summary>
        /// Counterpart of GetForeColor for the second color. Too-dark solid or glass colors are
        /// lightened by 100 and others darkened by 50, while two-color kinds give their end or back
        /// color. Anything else yields White, so an empty brush converts to a Gray and White pair.
        /// </summary>
        private System.Drawing.Color GetBackColor(StiBrush brush)
        {
            var solidBrush = brush as StiSolidBrush;
            if (solidBrush != null)
                return StiColorUtils.IsItTooDark(solidBrush.Color) ? StiColorUtils.Light(solidBrush.Color, (byte)100) : StiColorUtils.Dark(solidBrush.Color, (byte)50);

            var hatchBrush = brush as StiHatchBrush;
            if (hatchBrush != null)
                return hatchBrush.BackColor;

            var gradientBrush = brush as StiGradientBrush;
            if (gradientBrush != null)
                return gradientBrush.EndColor;

            var glareBrush = brush as StiGlareBrush;
            if (glareBrush != null)
                return glareBrush.EndColor;

            var glassBrush = brush as StiGlassBrush;
            if (glassBrush != null)
                return StiColorUtils.IsItTooDark(glassBrush.Color) ? StiColorUtils.Light(glassBrush.Color, (byte)100) : StiColorUtils.Dark(glassBrush.Color, (byte)50);

            return System.Drawing.Color.White;
        }

        /// <summary>
        /// Fills the captions from the localization tables and strips any colon from the strings.
        /// Captions shared between panels are read once and copied, so the glass and solid color
        /// labels match, as do the gradient and glare angle and color labels.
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
        /// <summary>
        /// Draws the previews once the control is loaded, which also covers the case where Brush
        /// was never assigned and the previews derive from a null brush.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshBrushes();
        }

        /// <summary>
        /// The combo box starts with only the current style in it. The full HatchStyle list is
        /// loaded on the first drop-down, and the handler unsubscribes itself so the list is filled
        /// only once per assigned brush. Lock keeps the selection changes caused by the fill from
        /// reaching CbHatchStyleSelectionChanged.
        /// </summary>
        private void CbHatchStyleDropDownOpened(object sender, EventArgs e)
        {
            this.comboBoxHatchStyle.DropDownOpened -= this.CbHatchStyleDropDownOpened;

            this.Lock = true;
            // The cast assumes the selection is a ComboBoxItem whose Tag is a HatchStyle, as
            // FillOnlyCurrentValue leaves it; that style is passed as the current value for the
            // refilled list.
            StiEnumHelper.FillValues(
                this.comboBoxHatchStyle,
                typeof(HatchStyle),
                (HatchStyle)((ComboBoxItem)this.comboBoxHatchStyle.SelectedItem).Tag,
                StiEnumHelper.GetPropertyGridComboBoxItem);

            this.Lock = false;
        }

        /// <summary>
        /// Makes the six toggles act as one radio group. Unchecks, and any call made under Lock,
        /// are ignored. For a newly checked button the others are unchecked and only its panel is
        /// shown, all under Lock so the unchecks do not re-enter here. When the user picked the
        /// kind (createNewBrush true), the matching Set*Brush converts the current brush and raises
        /// BrushChanged. When SetBrush picked it, control falls through to OnBrushChanged, which
        /// with isInit false only refreshes the previews.
        /// </summary>
        private void buttonsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var button = (PropertyGridV2ToggleButton)sender;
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

                // The empty kind has no Set method, so the new brush is assigned here and the
                // shared OnBrushChanged call at the end reports it.
                if (this.createNewBrush)
                    this.brush = new StiEmptyBrush();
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

                if (this.createNewBrush)
                {
                    // SetSolidBrush already raises the change, so the method leaves here rather
                    // than reaching the shared OnBrushChanged and reporting it twice. Lock must be
                    // released on this path as well.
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

            // Reached by the empty toggle, and by any toggle checked while SetBrush is loading a
            // brush.
            this.OnBrushChanged();
            this.Lock = false;
        }
        #endregion

        #region Methods.SolidBrush
        /// <summary>
        /// Each Set*Brush method follows this pattern. It stores the result of the matching Get
        /// method, which may be the same instance after an in-place edit, then refreshes the
        /// previews and raises BrushChanged if isInit is set.
        /// </summary>
        private void SetSolidBrush()
        {
            this.brush = this.GetSolidBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// A solid brush is kept as it is, and a glass brush keeps its color. Any other kind
        /// becomes a mix of its two derived colors from GetForeColor and GetBackColor, so an empty
        /// or null brush gives a mix of Gray and White.
        /// </summary>
        private StiSolidBrush GetSolidBrush()
        {
            var solidBrush = this.brush as StiSolidBrush;
            if (solidBrush != null)
                return solidBrush;

            var glassBrush = this.brush as StiGlassBrush;
            if (glassBrush != null)
                return new StiSolidBrush(glassBrush.Color);

            return new StiSolidBrush(StiColorUtils.MixingColors(this.GetForeColor(this.brush), this.GetBackColor(this.brush), 255));
        }

        /// <summary>
        /// Copies the picked color into a current solid brush, redraws the previews, then reports
        /// the change through SetSolidBrush.
        /// </summary>
        private void ColotBtnSolidBrushChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (!this.Lock)
            {
                var solidBrush = this.brush as StiSolidBrush;
                if (solidBrush != null)
                    solidBrush.Color = this.colotBtnSolid.SelectedColor.ToNetColor();

                this.RefreshBrushes();
                this.SetSolidBrush();
            }
        }
        #endregion

        #region Methods.HatchBrush
        private void SetHatchBrush()
        {
            this.brush = this.GetHatchBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Reads the style from the combo box first; the cast expects a selected ComboBoxItem
        /// tagged with a HatchStyle. An existing hatch brush is updated in place with that style,
        /// so even a preview refresh changes it. Other kinds become a new hatch brush with their
        /// derived fore and back colors.
        /// </summary>
        private StiHatchBrush GetHatchBrush()
        {
            var style = (HatchStyle)((ComboBoxItem)this.comboBoxHatchStyle.SelectedItem).Tag;

            var hatchBrush = this.brush as StiHatchBrush;
            if (hatchBrush != null)
            {
                hatchBrush.Style = style;
                return hatchBrush;
            }

            return new StiHatchBrush(
                style,
                this.GetForeColor(this.brush),
                this.GetBackColor(this.brush));
        }

        /// <summary>
        /// Writes both pickers' colors into a current hatch brush, so a change to either one leaves
        /// the brush's pair in step with the UI.
        /// </summary>
        private void ColotBtnHatchForeColorBrushChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (!this.Lock)
            {
                var hatchBrush = this.brush as StiHatchBrush;
                if (hatchBrush != null)
                {
                    hatchBrush.ForeColor = this.colotBtnHatchForeColor.SelectedColor.ToNetColor();
                    hatchBrush.BackColor = this.colotBtnHatchBackColor.SelectedColor.ToNetColor();
                }

                this.RefreshBrushes();
                this.SetHatchBrush();
            }
        }

        /// <summary>
        /// Selection changes caused by filling the list are muted by Lock; a user's pick stores the
        /// new style through GetHatchBrush.
        /// </summary>
        private void CbHatchStyleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.Lock)
            {
                this.SetHatchBrush();
            }
        }
        #endregion

        #region Methods.GradientBrush
        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Keeps an existing gradient. A glare brush keeps its angle, and other kinds take the
        /// angle box's value. The colors come from GetForeColor and GetBackColor, so a glare brush
        /// also keeps its start and end colors.
        /// </summary>
        private StiGradientBrush GetGradientBrush()
        {
            var gradientBrush = this.brush as StiGradientBrush;
            if (gradientBrush != null)
                return gradientBrush;

            var glareBrush = this.brush as StiGlareBrush;
            var angle = glareBrush != null ? glareBrush.Angle : this.tbGradientAngle.Value;

            return new StiGradientBrush(
                this.GetForeColor(this.brush),
                this.GetBackColor(this.brush),
                angle);
        }

        /// <summary>
        /// Commits the angle box into a current gradient brush and reports it; OnGradientKeyDown
        /// does the same on Enter.
        /// </summary>
        private void LinearGradientLostFocusChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                var gradientBrush = this.brush as StiGradientBrush;
                if (gradientBrush != null)
                    gradientBrush.Angle = this.tbGradientAngle.Value;

                this.SetGradientBrush();
            }
        }

        /// <summary>
        /// Enter is marked handled so it goes no further, then the angle is committed as on the
        /// lost-focus path.
        /// </summary>
        private void OnGradientKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (!this.Lock)
                {
                    var gradientBrush = this.brush as StiGradientBrush;
                    if (gradientBrush != null)
                        gradientBrush.Angle = this.tbGradientAngle.Value;

                    this.SetGradientBrush();
                }
            }
        }

        /// <summary>
        /// Reads both gradient pickers, so it can serve a change to either color.
        /// </summary>
        private void LinearGradientChange(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (!this.Lock)
            {
                var gradientBrush = this.brush as StiGradientBrush;
                if (gradientBrush != null)
                {
                    gradientBrush.StartColor = this.colorBrGradientStartColor.SelectedColor.ToNetColor();
                    gradientBrush.EndColor = this.colorBrGradientEndColor.SelectedColor.ToNetColor();
                }

                this.RefreshBrushes();
                this.SetGradientBrush();
            }
        }
        #endregion

        #region Methods.GlareBrush
        private void SetGlareBrush()
        {
            this.brush = this.GetGlareBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Mirror of GetGradientBrush: a gradient brush keeps its angle and colors, while other
        /// kinds take the angle box. Focus and scale come from their boxes, and the constructor
        /// starts focus at 0.5.
        /// </summary>
        private StiGlareBrush GetGlareBrush()
        {
            var glareBrush = this.brush as StiGlareBrush;
            if (glareBrush != null)
                return glareBrush;

            var gradientBrush = this.brush as StiGradientBrush;
            var angle = gradientBrush != null ? gradientBrush.Angle : this.tbGlareAngle.Value;

            return new StiGlareBrush(
                this.GetForeColor(this.brush),
                this.GetBackColor(this.brush),
                angle,
                (float)this.tbGlareFocus.Value,
                (float)this.tbGlareScale.Value);
        }

        /// <summary>
        /// Copies both glare pickers into a current glare brush, redraws the previews and reports
        /// the change.
        /// </summary>
        private void GlareSelectedColorChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (!this.Lock)
            {
                var glareBrush = this.brush as StiGlareBrush;
                if (glareBrush != null)
                {
                    glareBrush.StartColor = this.colorBtGlareStartColor.SelectedColor.ToNetColor();
                    glareBrush.EndColor = this.colorBtGlareEndColor.SelectedColor.ToNetColor();
                }

                this.RefreshBrushes();
                this.SetGlareBrush();
            }
        }

        /// <summary>
        /// Commits the numeric glare settings; angle, focus and scale are all copied from their
        /// boxes together.
        /// </summary>
        private void GlareColorChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                var glareBrush = this.brush as StiGlareBrush;
                if (glareBrush != null)
                {
                    glareBrush.Angle = this.tbGlareAngle.Value;
                    glareBrush.Focus = (float)this.tbGlareFocus.Value;
                    glareBrush.Scale = (float)this.tbGlareScale.Value;
                }

                this.SetGlareBrush();
            }
        }

        /// <summary>
        /// Enter is marked handled and commits the same three values as the lost-focus path.
        /// </summary>
        private void OnGlareKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (!this.Lock)
                {
                    var glareBrush = this.brush as StiGlareBrush;
                    if (glareBrush != null)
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

        #region Methods.GlassBrush
        private void SetGlassBrush()
        {
            this.brush = this.GetGlassBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Keeps a glass brush, and a solid brush keeps its color. Any other kind uses
        /// GetForeColor, so a gradient or glare brush keeps its start color and a hatch brush its
        /// fore color. New glass brushes always draw the hatch and take the blend box's value, 0.2
        /// unless edited.
        /// </summary>
        private StiGlassBrush GetGlassBrush()
        {
            var glassBrush = this.brush as StiGlassBrush;
            if (glassBrush != null)
                return glassBrush;

            var solidBrush = this.brush as StiSolidBrush;
            if (solidBrush != null)
                return new StiGlassBrush(solidBrush.Color, true, (float)this.tbGlassBlend.Value);

            return new StiGlassBrush(this.GetForeColor(this.brush), true, (float)this.tbGlassBlend.Value);
        }

        /// <summary>
        /// Copies the picked color into a current glass brush, redraws the previews and reports the
        /// change.
        /// </summary>
        private void GlassColorChangedChange(object sender, Stimulsoft.Report.Wpf.ControlsV2.StiColorChangedEventArgs e)
        {
            if (!this.Lock)
            {
                var glassBrush = this.brush as StiGlassBrush;
                if (glassBrush != null)
                    glassBrush.Color = this.colorBtGlassColor.SelectedColor.ToNetColor();

                this.RefreshBrushes();
                this.SetGlassBrush();
            }
        }

        /// <summary>
        /// Commits the blend box into a current glass brush and reports it; OnGlassKeyDown does the
        /// same on Enter.
        /// </summary>
        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                var glassBrush = this.brush as StiGlassBrush;
                if (glassBrush != null)
                    glassBrush.Blend = (float)this.tbGlassBlend.Value;

                this.SetGlassBrush();
            }
        }

        /// <summary>
        /// Enter is marked handled, then the blend is committed as on the lost-focus path.
        /// </summary>
        private void OnGlassKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (!this.Lock)
                {
                    var glassBrush = this.brush as StiGlassBrush;
                    if (glassBrush != null)
                        glassBrush.Blend = (float)this.tbGlassBlend.Value;

                    this.SetGlassBrush();
                }
            }
        }

        /// <summary>
        /// IsChecked is nullable, so an indeterminate state counts as false.
        /// </summary>
        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (!this.Lock)
            {
                var glassBrush = this.brush as StiGlassBrush;
                if (glassBrush != null)
                    glassBrush.DrawHatch = this.checkBoxGlassDrawHatch.IsChecked == true;

                this.SetGlassBrush();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised after user edits change the brush, but not while Brush is being assigned; read
        /// Brush in the handler to get the result.
        /// </summary>
        public event RoutedEventHandler BrushChanged;

        /// <summary>
        /// The previews are refreshed even when the event is suppressed, so they also follow
        /// programmatic loads.
        /// </summary>
        private void OnBrushChanged()
        {
            this.RefreshBrushes();

            if (!this.isInit) 
                return;

            var handler = this.BrushChanged;
            // The RoutedEventArgs carries no RoutedEvent; this is a plain CLR event, not routed
            // through the element tree.
            handler?.Invoke(this, new RoutedEventArgs());
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Lock stays set through InitializeComponent and all of the setup below, so events raised
        /// while the XAML defaults and these initial values are applied are ignored.
        /// </summary>
        public PropertyGridV2BrushControl()
        {
            this.Lock = true;

            this.InitializeComponent();
            // In the designer, setup ends here, leaving the labels unlocalized and the combo box
            // unfilled.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Set before any Brush assignment, so user edits made without one still raise
            // BrushChanged.
            this.isInit = true;
            // These are the defaults used by GetGlareBrush and GetGlassBrush when converting from
            // another kind.
            this.tbGlareFocus.Value = 0.5;
            this.tbGlassBlend.Value = 0.2;

            this.Localize();
            // All five columns get the same fixed width of 100 pixels.
            var width = new GridLength(100.0, GridUnitType.Pixel);
            this.column1.Width = width;
            this.column2.Width = width;
            this.column3.Width = width;
            this.column4.Width = width;
            this.column5.Width = width;

            // Seeds the combo with one style, so GetHatchBrush has a selection to read before any
            // hatch brush is assigned; the full list loads on the first drop-down.
            StiEnumHelper.FillOnlyCurrentValue(this.comboBoxHatchStyle, HatchStyle.BackwardDiagonal, StiEnumHelper.GetPropertyGridComboBoxItem);
            this.comboBoxHatchStyle.DropDownOpened += this.CbHatchStyleDropDownOpened;

            this.Lock = false;

            // The first previews are drawn in This_Loaded rather than here.
            this.Loaded += this.This_Loaded;
        }
        #endregion
    }
}
