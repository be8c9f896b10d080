/*
 * Edits a report brush inside a property grid. Six toggle buttons choose empty, solid, hatch,
 * gradient, glare or glass, and each kind except empty has its own panel of editors. A row of
 * small images previews every kind using the current editor values. Assigning Brush pushes the
 * brush into the editors through SetBrush. User edits flow the other way: each handler rebuilds a
 * brush of its kind from all of that kind's editors and calls OnBrushChanged, which refreshes the
 * previews and raises BrushChanged. Three flags coordinate this: Lock mutes handlers while code
 * fills editors, createNewBrush stops a toggle from replacing an assigned brush, and isInit holds
 * back BrushChanged while a brush is being loaded.
 */
#region Usings
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Editor;
using Stimulsoft.Report;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using System.Windows.Markup;
using System.Xaml;
using System.Windows.Controls.Primitives;
using ObtaFen.Helpers;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    internal sealed partial class PropertyGridBrushControl : UserControl
    {
        #region Fields
        /// <summary>
        /// While true, every editor and toggle handler returns at once, so values written by code
        /// never come back as a new brush. It starts true and stays true until the constructor
        /// finishes; in design mode it never clears.
        /// </summary>
        private bool Lock = true;
        /// <summary>
        /// Gates BrushChanged in OnBrushChanged. It stays false until the constructor runs outside
        /// design mode, and is dropped to false around each Brush assignment, so loading a brush
        /// refreshes the previews without reporting a change.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// When false, checking a toggle button only switches the visible panel and keeps the
        /// current brush. SetBrush clears it while checking the button for the assigned brush and
        /// sets it back on every path before returning.
        /// </summary>
        private bool createNewBrush = true;
        private StiBrush brush;
        /// <summary>
        /// The getter returns whatever the last edit built, which is a new object on each edit. The
        /// setter runs SetBrush with isInit false, so the caller's own assignment is never reported
        /// back; afterwards isInit is true even in design mode.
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
        #endregion

        #region Methods
        /// <summary>
        /// Picks a branch by the runtime type of brush, checks that kind's toggle button and copies
        /// the brush's properties into the editors under Lock. A null or unrecognized brush leaves
        /// the UI unchanged. The button is checked before Lock is set, so buttonsCheckedUnchecked
        /// runs with createNewBrush false: it shows the panel and refreshes the previews but keeps
        /// this brush. Those previews are drawn from the editor values present before the branch
        /// fills them in.
        /// </summary>
        private void SetBrush()
        {
            this.createNewBrush = false;

            #region StiEmptyBrush
            var emptyBrush = this.brush as StiEmptyBrush;
            if (emptyBrush != null)
            {
                // Empty has no editors, so checking the button is the whole update.
                this.btEmpty.IsChecked = true;

                this.createNewBrush = true;
                return;
            }
            #endregion

            #region StiSolidBrush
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
            #endregion

            #region StiGradientBrush
            var gradientBrush = this.brush as StiGradientBrush;
            if (gradientBrush != null)
            {
                this.btGradient.IsChecked = true;

                this.Lock = true;
                this.colorBrGradientStartColor.SelectedBrush = new SolidColorBrush(gradientBrush.StartColor.ToWpfColor());
                this.colorBrGradientEndColor.SelectedBrush = new SolidColorBrush(gradientBrush.EndColor.ToWpfColor());
                this.tbGradientAngle.Text = gradientBrush.Angle.ToString();
                this.Lock = false;

                this.createNewBrush = true;
                return;
            }
            #endregion

            #region StiHatchBrush
            var hatchBrush = this.brush as StiHatchBrush;
            if (hatchBrush != null)
            {
                this.btHatch.IsChecked = true;

                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedBrush = new SolidColorBrush(hatchBrush.ForeColor.ToWpfColor());
                this.colotBtnHatchBackColor.SelectedBrush = new SolidColorBrush(hatchBrush.BackColor.ToWpfColor());
                // The list is cut back to the loaded style alone; CbHatchStyleDropDownOpened
                // builds the full HatchStyle list later.
                this.cbHatchStyle.Items.Clear();
                StiEnumHelper.FillOnlyCurrentValue(this.cbHatchStyle, hatchBrush.Style, StiEnumHelper.GetPropertyGridComboBoxItem);
                // Removing the handler before adding it leaves exactly one subscription. This
                // holds whether the constructor's or an earlier call's handler is still attached
                // or has already removed itself, and it re-arms the full fill for the new style.
                this.cbHatchStyle.DropDownOpened -= new EventHandler(CbHatchStyleDropDownOpened);
                this.cbHatchStyle.DropDownOpened += new EventHandler(CbHatchStyleDropDownOpened);
                this.Lock = false;

                this.createNewBrush = true;
                return;
            }
            #endregion

            #region StiGlareBrush
            var glareBrush = this.brush as StiGlareBrush;
            if (glareBrush != null)
            {
                this.btGlare.IsChecked = true;

                this.Lock = true;
                this.tbGlareAngle.Text = glareBrush.Angle.ToString();
                this.colorBtGlareStartColor.SelectedBrush = new SolidColorBrush(glareBrush.StartColor.ToWpfColor());
                this.colorBtGlareEndColor.SelectedBrush = new SolidColorBrush(glareBrush.EndColor.ToWpfColor());
                // Focus and scale are written with the current culture's float format, the same
                // culture float.TryParse uses when GetGlareBrush reads them back.
                this.tbGlareFocus.Text = glareBrush.Focus.ToString();
                this.tbGlareScale.Text = glareBrush.Scale.ToString();
                this.Lock = false;

                this.createNewBrush = true;
                return;
            }
            #endregion

            #region StiGlassBrush
            var glassBrush = this.brush as StiGlassBrush;
            if (glassBrush != null)
            {
                this.btGlass.IsChecked = true;

                this.Lock = true;
                this.colorBtGlassColor.SelectedBrush = new SolidColorBrush(glassBrush.Color.ToWpfColor());
                this.tbGlassBlend.Text = glassBrush.Blend.ToString();
                this.checkBoxGlassDrawHatch.IsChecked = glassBrush.DrawHatch;
                // Unlike the other branches, this one has no early return and reaches the shared
                // reset of createNewBrush below.
                this.Lock = false;
            }
            #endregion

            // Reached for glass and for a null or unrecognized brush, so the flag is never left
            // false.
            this.createNewBrush = true;
        }

        /// <summary>
        /// Redraws all six preview images at 40 by 14 from the current editor values, whichever
        /// kind is selected, so each button shows what choosing it would produce. Because it calls
        /// the Get*Brush methods, a refresh also rewrites any invalid angle, focus, scale or blend
        /// text with its default.
        /// </summary>
        private void RefreshBrushes()
        {
            int countX = 40;
            int countY = 14;

            this.imageEmpty.Source = new StiEmptyBrush().GetImage(countX, countY).GetImageSource();
            this.imageSolid.Source = this.GetSolidBrush().GetImage(countX, countY).GetImageSource();
            this.imageHatchBrush.Source = this.GetHatchBrush().GetImage(countX, countY).GetImageSource();
            this.imageGradient.Source = this.GetGradientBrush().GetImage(countX, countY).GetImageSource();
            this.imageGlare.Source = this.GetGlareBrush().GetImage(countX, countY).GetImageSource();
            this.imageGlass.Source = this.GetGlassBrush().GetImage(countX, countY).GetImageSource();
        }

        /// <summary>
        /// Shared captions are looked up once and copied: glass reuses the solid color label, and
        /// glare reuses the gradient's angle, start color and end color labels.
        /// </summary>
        private void Localize()
        {
            this.labelSolidColor.Text = StiLocalization.Get("PropertyMain", "Color");
            this.labelGlassColor.Text = this.labelSolidColor.Text;
            this.labelGlassBlend.Text = StiLocalization.Get("PropertyMain", "Blend");
            this.labelGlassDrawHatch.Text = StiLocalization.Get("PropertyMain", "DrawHatch");
            this.labelLGAngle.Text = StiLocalization.Get("PropertyMain", "Angle");
            this.labelGlareAngle.Text = this.labelLGAngle.Text;
            this.labelLGStartColor.Text = StiLocalization.Get("PropertyMain", "StartColor");
            this.labelGlareStartColor.Text = this.labelLGStartColor.Text;
            this.labelLGEndColor.Text = StiLocalization.Get("PropertyMain", "EndColor");
            this.labelGlareEndColor.Text = this.labelLGEndColor.Text;
            this.labelHatchForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor");
            this.labelHatchBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor");
            this.labelHatchStyle.Text = StiLocalization.Get("PropertyMain", "Style");
            this.labelGlareFocus.Text = StiLocalization.Get("PropertyMain", "Focus");
            this.labelGlareScale.Text = StiLocalization.Get("PropertyMain", "Scale");

            this.labelEmpty.Text = StiLocalization.Get("Report", "StiEmptyBrush");
            this.labelSolid.Text = StiLocalization.Get("Report", "StiSolidBrush");
            this.labelHatch.Text = StiLocalization.Get("Report", "StiHatchBrush");
            this.labelGradient.Text = StiLocalization.Get("Report", "StiGradientBrush");
            this.labelGlare.Text = StiLocalization.Get("Report", "StiGlareBrush");
            this.labelGlass.Text = StiLocalization.Get("Report", "StiGlassBrush");
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// The previews are first drawn on load; after that only OnBrushChanged redraws them.
        /// </summary>
        private void PropertyGridBrushControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshBrushes();
        }

        /// <summary>
        /// Filling the full HatchStyle list is deferred to the first drop-down. The handler
        /// unsubscribes itself so the list is filled only once per loaded style, which stays
        /// selected. The Lock stops the selection changes made while filling from rebuilding the
        /// brush.
        /// </summary>
        private void CbHatchStyleDropDownOpened(object sender, EventArgs e)
        {
            this.cbHatchStyle.DropDownOpened -= new EventHandler(CbHatchStyleDropDownOpened);

            this.Lock = true;
            // The Tag of the selected item is passed as the value to keep selected. The cast needs
            // a selected ComboBoxItem whose Tag is a HatchStyle, and unlike GetHatchBrush there is
            // no fallback here.
            StiEnumHelper.FillValues(this.cbHatchStyle, typeof(HatchStyle), (HatchStyle)((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag, StiEnumHelper.GetPropertyGridComboBoxItem);
            this.Lock = false;
        }

        /// <summary>
        /// Handles the six toggle buttons as one group. It unchecks the others, shows the sender's
        /// panel and collapses the rest. It then either builds a brush of that kind from the
        /// editors or, when createNewBrush is false, keeps the assigned one.
        /// </summary>
        private void buttonsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var button = (ToggleButton)sender;
            // Unchecks are ignored, including the user clicking the active button off, which
            // leaves the panel and the brush as they were.
            if (this.Lock || button.IsChecked == false) return;

            // Held across the group update so the IsChecked changes below don't each run this
            // handler again.
            this.Lock = true;
            if (sender == this.btEmpty)
            {
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.gridGlare.Visibility = System.Windows.Visibility.Collapsed;
                this.gridSolid.Visibility = System.Windows.Visibility.Collapsed;
                this.gridHatch.Visibility = System.Windows.Visibility.Collapsed;
                this.gridGlass.Visibility = System.Windows.Visibility.Collapsed;
                this.gridLinearGradient.Visibility = System.Windows.Visibility.Collapsed;

                // Empty has no panel and no Set method; the shared OnBrushChanged at the end
                // reports the new brush.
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
                this.gridSolid.Visibility = System.Windows.Visibility.Visible;
                this.gridGlare.Visibility = System.Windows.Visibility.Collapsed;
                this.gridHatch.Visibility = System.Windows.Visibility.Collapsed;
                this.gridGlass.Visibility = System.Windows.Visibility.Collapsed;
                this.gridLinearGradient.Visibility = System.Windows.Visibility.Collapsed;

                // SetSolidBrush already calls OnBrushChanged, so returning here avoids refreshing
                // and raising BrushChanged twice. Hatch, gradient, glare and glass use the same
                // pattern.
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
                this.gridGlare.Visibility = System.Windows.Visibility.Collapsed;
                this.gridSolid.Visibility = System.Windows.Visibility.Collapsed;
                this.gridGlass.Visibility = System.Windows.Visibility.Collapsed;
                this.gridLinearGradient.Visibility = System.Windows.Visibility.Collapsed;
                this.gridHatch.Visibility = System.Windows.Visibility.Visible;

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
                this.gridGlare.Visibility = System.Windows.Visibility.Collapsed;
                this.gridSolid.Visibility = System.Windows.Visibility.Collapsed;
                this.gridHatch.Visibility = System.Windows.Visibility.Collapsed;
                this.gridGlass.Visibility = System.Windows.Visibility.Collapsed;
                this.gridLinearGradient.Visibility = System.Windows.Visibility.Visible;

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
                this.gridGlare.Visibility = System.Windows.Visibility.Visible;
                this.gridGlass.Visibility = System.Windows.Visibility.Collapsed;
                this.gridSolid.Visibility = System.Windows.Visibility.Collapsed;
                this.gridHatch.Visibility = System.Windows.Visibility.Collapsed;
                this.gridLinearGradient.Visibility = System.Windows.Visibility.Collapsed;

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
                this.gridGlass.Visibility = System.Windows.Visibility.Visible;
                this.gridGlare.Visibility = System.Windows.Visibility.Collapsed;
                this.gridSolid.Visibility = System.Windows.Visibility.Collapsed;
                this.gridHatch.Visibility = System.Windows.Visibility.Collapsed;
                this.gridLinearGradient.Visibility = System.Windows.Visibility.Collapsed;

                if (this.createNewBrush)
                {
                    this.SetGlassBrush();
                    this.Lock = false;
                    return;
                }
            }

            // Reached for the empty kind and whenever createNewBrush is false. In the second case
            // this only happens inside the Brush setter, where isInit is false, so the previews
            // refresh but no event is raised.
            this.OnBrushChanged();
            this.Lock = false;
        }

        #region Events.SolidBrush
        /// <summary>
        /// Each Set*Brush method replaces brush with a new object built from every editor of its
        /// kind, not only the one that changed, and then reports it.
        /// </summary>
        private void SetSolidBrush()
        {
            this.brush = this.GetSolidBrush();
            this.OnBrushChanged();
        }

        private StiSolidBrush GetSolidBrush()
        {
            // Only the color of the selected WPF brush is kept, converted back to a System.Drawing
            // color.
            return new StiSolidBrush(this.colotBtnSolid.SelectedBrush.Color.ToNetColor());
        }

        private void ColotBtnSolidBrushChanged(object sender, StiColorChangedEventArgs e)
        {
            if (this.Lock) return;

            this.SetSolidBrush();
        }
        #endregion

        #region Events.HatchBrush
        private void SetHatchBrush()
        {
            this.brush = this.GetHatchBrush();
            this.OnBrushChanged();
        }

        private StiHatchBrush GetHatchBrush()
        {
            // Falls back to DashedHorizontal when nothing is selected or the selected item's Tag
            // is not a HatchStyle.
            HatchStyle style = this.cbHatchStyle.SelectedItem != null && ((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag is HatchStyle ? (HatchStyle)((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag : HatchStyle.DashedHorizontal;

            return new StiHatchBrush(style,
                this.colotBtnHatchForeColor.SelectedBrush.Color.ToNetColor(),
                this.colotBtnHatchBackColor.SelectedBrush.Color.ToNetColor());
        }

        /// <summary>
        /// Reads both hatch color editors and the style, not only the fore color.
        /// </summary>
        private void ColotBtnHatchForeColorBrushChanged(object sender, StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            this.SetHatchBrush();
        }

        /// <summary>
        /// While CbHatchStyleDropDownOpened refills the list under Lock, the selection changes it
        /// causes stop here without building a brush.
        /// </summary>
        private void CbHatchStyleSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.Lock) return;
            this.SetHatchBrush();
        }
        #endregion

        #region Events.GradientBrush
        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// If parsing fails, TryParse leaves angle at 0 and the box is reset to "0" to match; for
        /// example "abc" gives 0. No range is enforced, so 400 passes through unchanged. Parsing
        /// uses the current culture.
        /// </summary>
        private StiGradientBrush GetGradientBrush()
        {
            double angle;
            if (!Double.TryParse(this.tbGradientAngle.Text, out angle))
                this.tbGradientAngle.Text = "0";
            return new StiGradientBrush(
                this.colorBrGradientStartColor.SelectedBrush.Color.ToNetColor(),
                this.colorBrGradientEndColor.SelectedBrush.Color.ToNetColor(),
                angle);
        }

        /// <summary>
        /// The angle box commits on losing focus or on Return; the color editors commit as soon as
        /// they change.
        /// </summary>
        private void LinearGradientLostFocusChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGradientBrush();
        }

        private void OnGradientKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Handled is set before the Lock check, so Return is consumed even while the
                // control is locked.
                e.Handled = true;
                if (this.Lock) return;
                this.SetGradientBrush();
            }
        }

        private void LinearGradientChange(object sender, StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGradientBrush();
        }
        #endregion

        #region Events.GlareBrush
        private void SetGlareBrush()
        {
            this.brush = this.GetGlareBrush();
            this.OnBrushChanged();
        }

        private StiGlareBrush GetGlareBrush()
        {
            double angle;
            if (!Double.TryParse(this.tbGlareAngle.Text, out angle))
                this.tbGlareAngle.Text = "0";

            float focus;
            // Unparsable focus, or focus outside 0 to 1 inclusive, becomes 0.5. For example, "1.5"
            // and "-0.1" both give 0.5, and the box then shows 0.5 in the current culture's
            // format.
            if (!float.TryParse(this.tbGlareFocus.Text, out focus) || focus < 0 || focus > 1)
            {
                this.tbGlareFocus.Text = ((float)0.5).ToString();
                focus = (float)0.5;
            }

            float scale;
            // Scale follows the same rule with a default of 1; for example "2" becomes 1, while
            // "0" is accepted.
            if (!float.TryParse(this.tbGlareScale.Text, out scale) || scale < 0 || scale > 1)
            {
                this.tbGlareScale.Text = "1";
                scale = (float)1;
            }

            return new StiGlareBrush(
                this.colorBtGlareStartColor.SelectedBrush.Color.ToNetColor(),
                this.colorBtGlareEndColor.SelectedBrush.Color.ToNetColor(),
                angle, focus, scale);
        }

        private void GlareSelectedColorChanged(object sender, StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlareBrush();
        }

        /// <summary>
        /// Receives routed events rather than color changes, but rebuilds the glare brush the same
        /// way from all its editors.
        /// </summary>
        private void GlareColorChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlareBrush();
        }

        private void OnGlareKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (this.Lock) return;
                this.SetGlareBrush();
            }
        }
        #endregion

        #region Events.GlassBrush
        private void SetGlassBrush()
        {
            this.brush = this.GetGlassBrush();
            this.OnBrushChanged();
        }


        private StiGlassBrush GetGlassBrush()
        {
            float blend;
            // Blend must lie between 0 and 1 inclusive; "abc" or "1.2" becomes 0.2, the same
            // default the constructor writes into the box.
            if (!Single.TryParse(this.tbGlassBlend.Text, out blend) || blend < 0 || blend > 1)
            {
                this.tbGlassBlend.Text = ((float)0.2).ToString();
                blend = (float)0.2;
            }

            return new StiGlassBrush(this.colorBtGlassColor.SelectedBrush.Color.ToNetColor(),
                this.checkBoxGlassDrawHatch.IsChecked.GetValueOrDefault(), blend);
        }

        private void GlassColorChangedChange(object sender, StiColorChangedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlassBrush();
        }

        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlassBrush();
        }

        private void OnGlassKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (this.Lock) return;
                this.SetGlassBrush();
            }
        }

        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlassBrush();
        }
        #endregion

        #endregion

        /// <summary>
        /// Occurs when brush has been changed.
        /// </summary>
        public event RoutedEventHandler BrushChanged;

        /// <summary>
        /// Every edit path ends here. The previews are refreshed even while isInit is false; only
        /// the event is gated. The args carry no RoutedEvent, so BrushChanged behaves as a plain
        /// CLR event with this control as the sender.
        /// </summary>
        private void OnBrushChanged()
        {
            this.RefreshBrushes();

            if (!this.isInit) return;
            this.BrushChanged?.Invoke(this, new RoutedEventArgs());
        }

        #region Events
        /// <summary>
        /// Lock is set before InitializeComponent so handlers wired by the markup stay inert while
        /// it loads. In design mode the constructor stops there, leaving Lock set and isInit false,
        /// so the control never reacts or raises events. Otherwise it seeds the focus and blend
        /// boxes with the getters' fallback values, localizes the captions, sets five columns to
        /// 100 wide and seeds the hatch combo with BackwardDiagonal alone.
        /// </summary>
        public PropertyGridBrushControl()
        {
            this.Lock = true;
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.isInit = true;

            this.tbGlareFocus.Text = ((float)0.5).ToString();
            this.tbGlassBlend.Text = ((float)0.2).ToString();

            this.Localize();

            var gridLen = new System.Windows.GridLength(100);

            this.column1.Width = gridLen;
            this.column2.Width = gridLen;
            this.column3.Width = gridLen;
            this.column4.Width = gridLen;
            this.column5.Width = gridLen;

            StiEnumHelper.FillOnlyCurrentValue(this.cbHatchStyle, HatchStyle.BackwardDiagonal, StiEnumHelper.GetPropertyGridComboBoxItem);
            // The full style list is built on the first drop-down by this self-removing handler.
            this.cbHatchStyle.DropDownOpened += this.CbHatchStyleDropDownOpened;

            // Cleared before Loaded is hooked; from here on user edits build brushes and raise
            // BrushChanged.
            this.Lock = false;
            this.Loaded += this.PropertyGridBrushControl_Loaded;
        }
        #endregion
    }
}
