/*
 * Edits a report brush (StiBrush) in a WPF property-grid control: six toggle buttons pick the
 * empty, solid, hatch, gradient, glare or glass kind, and each kind except empty has a panel of
 * colour pickers and text boxes. Assigning Brush copies the brush's values into those editors
 * through SetBrush, with isInit cleared so loading raises no BrushChanged. User edits reach the
 * handlers, which call a Set*Brush method; it rebuilds brush from the editors through the matching
 * Get*Brush, then OnBrushChanged redraws the six preview images and raises BrushChanged. The
 * shared Lock flag makes the handlers ignore values the code writes itself, and createNewBrush
 * tells the toggle handler whether to build a new brush or keep the loaded one. The hatch style
 * list holds only the current style until its drop-down opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf;
using Color = System.Windows.Media.Color;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.WpfDesign.Controls
{
    [DesignTimeVisible(false)]
    public partial class PropertyGridBrushControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The brush being edited, replaced by the Brush setter or by any Set*Brush call and
        /// returned by the Brush getter; it stays null until a brush is assigned or a kind is
        /// chosen.
        /// </summary>
        private StiBrush brush = null;
        /// <summary>
        /// When false, buttonsCheckedUnchecked only switches panels and keeps brush. SetBrush
        /// clears it while checking the toggle for a loaded brush, so the loaded brush is not
        /// replaced by one built from the editors' older values.
        /// </summary>
        private bool createNewBrush = true;
        /// <summary>
        /// Re-entrancy guard: while true, every change handler returns at once, so values written
        /// by code (loading a brush, unchecking the other toggles, filling the hatch list) do not
        /// rebuild brush. It starts true so handlers fired during construction do nothing.
        /// </summary>
        private bool Lock = true;
        /// <summary>
        /// Gates BrushChanged. It is false only while the Brush setter loads a brush, so previews
        /// still refresh but the owner is not told about a value it assigned itself.
        /// </summary>
        private bool isInit = false;
        #endregion

        #region Events
        /// <summary>
        /// Raised after a change of brush kind or of any editor value; read Brush for the new
        /// value.
        /// </summary>
        public event RoutedEventHandler BrushChanged;
        /// <summary>
        /// BrushChanged.
        /// </summary>
        private void OnBrushChanged()
        {
            // Previews are redrawn before the isInit check, so they also follow a brush that is
            // only being loaded.
            RefreshBrushes();

            if (!this.isInit) return;
            this.BrushChanged?.Invoke(this, new RoutedEventArgs());
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets brush.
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

                // Any OnBrushChanged reached during SetBrush, for example through the toggle
                // handler, refreshes previews without raising BrushChanged; isInit is set back to
                // true afterwards.
                this.isInit = false;
                this.SetBrush();
                this.isInit = true;
            }
        }

        #endregion

        #region Methods
        private void SetBrush()
        {
            // Cleared before a toggle is checked below, so the toggle handler, if it runs for that
            // change, keeps the loaded brush instead of building one from the editors.
            this.createNewBrush = false;

            // Each branch first checks its toggle while Lock is still released, so the toggle
            // handler can show the matching panel. It then sets Lock while copying the brush's
            // values into that panel, so the editors' change handlers leave brush alone. A null or
            // unrecognised brush matches no branch and leaves the editors as they were.
            if (this.brush is StiEmptyBrush)
            {
                this.btEmpty.IsChecked = true;
                this.createNewBrush = true;
            }
            else if (this.brush is StiSolidBrush)
            {
                this.btSolid.IsChecked = true;
                this.Lock = true;
                this.colotBtnSolid.SelectedBrush = new SolidColorBrush(((StiSolidBrush)this.brush).Color.ToWpfColor());
                this.Lock = false;

                this.createNewBrush = true;
            }
            else if (this.brush is StiGradientBrush)
            {
                this.btGradient.IsChecked = true;
                this.Lock = true;
                this.colorBrGradientStartColor.SelectedBrush = new SolidColorBrush(((StiGradientBrush)this.brush).StartColor.ToWpfColor());
                this.colorBrGradientEndColor.SelectedBrush = new SolidColorBrush(((StiGradientBrush)this.brush).EndColor.ToWpfColor());
                // Number text uses the current culture, as do the TryParse calls in the Get*Brush
                // methods, so a loaded value parses back unchanged.
                this.tbGradientAngle.Text = ((StiGradientBrush)this.brush).Angle.ToString();
                this.Lock = false;

                this.createNewBrush = true;
            }
            else if (this.brush is StiHatchBrush)
            {
                this.btHatch.IsChecked = true;
                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedBrush = new SolidColorBrush(((StiHatchBrush)this.brush).ForeColor.ToWpfColor());
                this.colotBtnHatchBackColor.SelectedBrush = new SolidColorBrush(((StiHatchBrush)this.brush).BackColor.ToWpfColor());
                // The list is reduced to the brush's own style; the full enum list is built only
                // when the drop-down opens.
                this.cbHatchStyle.Items.Clear();
                this.FillOnlyCurrentValue(this.cbHatchStyle, ((StiHatchBrush)this.brush).Style);
                // Removing the handler before adding it keeps exactly one subscription when
                // SetBrush runs again before the drop-down has been opened.
                this.cbHatchStyle.DropDownOpened -= new EventHandler(this.CbHatchStyleDropDownOpened);
                this.cbHatchStyle.DropDownOpened += new EventHandler(this.CbHatchStyleDropDownOpened);
                this.Lock = false;

                this.createNewBrush = true;
            }
            else if (this.brush is StiGlareBrush brsGlare)
            {
                this.btGlare.IsChecked = true;
                this.Lock = true;
                this.tbGlareAngle.Text = brsGlare.Angle.ToString();
                this.colorBtGlareStartColor.SelectedBrush = new SolidColorBrush(brsGlare.StartColor.ToWpfColor());
                this.colorBtGlareEndColor.SelectedBrush = new SolidColorBrush(brsGlare.EndColor.ToWpfColor());
                this.tbGlareFocus.Text = brsGlare.Focus.ToString();
                this.tbGlareScale.Text = brsGlare.Scale.ToString();
                this.Lock = false;

                this.createNewBrush = true;
            }
            else if (this.brush is StiGlassBrush brsGlass)
            {
                this.btGlass.IsChecked = true;
                this.Lock = true;
                this.colorBtGlassColor.SelectedBrush = new SolidColorBrush(brsGlass.Color.ToWpfColor());
                this.tbGlassBlend.Text = brsGlass.Blend.ToString();
                this.checkBoxGlassDrawHatch.IsChecked = brsGlass.DrawHatch;
                this.Lock = false;
            }

            // Restored after every branch, including glass and the no-match case, so later toggle
            // clicks create new brushes again.
            this.createNewBrush = true;
        }

        /// <summary>
        /// Fills the combo box.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="type">The type.</param>
        /// <param name="selectedType">Type of the selected.</param>
        private void FillValues(PropertyGridComboBoxV1 comboBox, Type type, object selectedType)
        {

            comboBox.Items.Clear();

            // GetFields returns public fields; IsLiteral keeps only constants, which for an enum
            // are its named members, and drops the instance field that holds the value.
            IEnumerable<FieldInfo> fields = type.GetFields().Where(field => field.IsLiteral);

            foreach (FieldInfo field in fields)
            {
                // The argument is ignored for a constant, so this yields the enum value itself.
                object enumValue = field.GetValue(type);
                // The localisation key joins the type name and the member name, e.g. HatchStyle
                // and Cross give HatchStyleCross; when no text is found the member name is shown.
                string elementText = StiLocalization.GetEnumValue(type.Name + enumValue);
                if (elementText == null) elementText = enumValue.ToString();

                var item = new StiComboBoxItem
                {
                    Content = elementText,
                    Tag = enumValue
                };

                comboBox.Items.Add(item);
                // Each match overwrites SelectedIndex, so if several constants share the selected
                // value, the last one listed stays selected.
                if (enumValue.Equals(selectedType))
                {
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
            };

            // When the selected value matches no named constant, it is appended as an item of its
            // own and selected, so the current value is still shown.
            if (comboBox.SelectedIndex == -1)
            {
                var item = new StiComboBoxItem
                {
                    Content = selectedType,
                    Tag = selectedType
                };
                
                comboBox.Items.Add(item);
                comboBox.SelectedIndex = comboBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// Fills the only current value.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="value">The value.</param>
        private void FillOnlyCurrentValue(ComboBox comboBox, object value)
        {
            // value must not be null, since its runtime type is read for the localisation key.
            Type type = value.GetType();
            string elementText = (StiLocalization.GetEnumValue(type.Name + value) ?? value.ToString());

            var item = new StiComboBoxItem {Tag= value, Content= elementText };
            comboBox.Items.Add(item);
            // Selecting index 0 picks the added item only when the list was empty before the call;
            // SetBrush clears the list before calling.
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Refresh images.
        /// </summary>
        private void RefreshBrushes()
        {
            //<!-- *** EmptyBrush *** -->
            this.imageEmpty.Source = StiWpfImageHelper.GetImageSource(new StiEmptyBrush().GetImage(47, 17));
            //<!-- *** SolidBrush *** -->
            this.imageSolid.Source = StiWpfImageHelper.GetImageSource(this.GetSolidBrush().GetImage(47, 17));
            //<!-- *** HatchBrushStyle *** -->
            this.imageHatchBrush.Source = StiWpfImageHelper.GetImageSource(GetHatchBrush().GetImage(47, 17));

            //<!-- *** LinearGradientBrush *** -->
            this.imageGradient.Source = StiWpfImageHelper.GetImageSource(this.GetGradientBrush().GetImage(47, 17));

            //<!-- *** GlareBrush *** -->
            this.imageGlare.Source = StiWpfImageHelper.GetImageSource(this.GetGlareBrush().GetImage(47, 17));

            //<!-- *** GlassBrush *** -->
            this.imageGlass.Source = StiWpfImageHelper.GetImageSource(this.GetGlassBrush().GetImage(47, 17));
        }

        /// <summary>
        /// Sets all control localization.
        /// </summary>
        private void Localize()
        {
            this.labelSolidColor.Text = StiLocalization.Get("PropertyMain", "Color");

            // The glass and glare labels reuse the texts already fetched for the solid and
            // gradient labels.
            this.labelGlassColor.Text = this.labelSolidColor.Text;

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

            // The captions for the brush kinds come from the Report category and are keyed by the
            // brush class names.
            this.labelEmpty.Text = StiLocalization.Get("Report", "StiEmptyBrush");

            this.labelSolid.Text = StiLocalization.Get("Report", "StiSolidBrush");

            this.labelHatch.Text = StiLocalization.Get("Report", "StiHatchBrush");

            this.labelGradient.Text = StiLocalization.Get("Report", "StiGradientBrush");

            this.labelGlare.Text = StiLocalization.Get("Report", "StiGlareBrush");

            this.labelGlass.Text = StiLocalization.Get("Report", "StiGlassBrush");
        }

        #endregion

        #region Handlers
        private void PropertyGridBrushControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Previews are drawn from the editors' current values; each Get*Brush it calls also
            // resets invalid text-box input to that box's default.
            this.RefreshBrushes();
        }

        /// <summary>
        /// Fills the HatchStyle list when the drop down opens for the first time after a style is
        /// loaded, keeping that style selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbHatchStyleDropDownOpened(object sender, EventArgs e)
        {
            // Unsubscribing makes the full list build only once per loaded style; SetBrush
            // subscribes again whenever it reduces the list to one item.
            this.cbHatchStyle.DropDownOpened -= new EventHandler(this.CbHatchStyleDropDownOpened);
            this.Lock = true;
            // The argument is evaluated before FillValues clears the items, so the style shown
            // before opening stays selected; Lock keeps that selection change from rebuilding the
            // brush.
            this.FillValues(cbHatchStyle, typeof(HatchStyle), ((StiComboBoxItem)this.cbHatchStyle.SelectedItem).Tag);
            this.Lock = false;
        }

        /// <summary>
        /// Checked or unchecked buttons events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            // sender must be a ToggleButton or this cast throws.
            ToggleButton sen = (ToggleButton)sender;

            // Unchecking is ignored, and so are the IsChecked changes this method makes on the
            // other toggles, because Lock is set before those changes.
            if (this.Lock == true || sen.IsChecked == false) return;

            // Held for the rest of the method so unchecking the other five toggles does not
            // re-enter here.
            this.Lock = true;

            #region EmptyBrush
            // Each branch unchecks the other five toggles and shows only its own panel; the empty
            // kind shows none because it has no settings.
            if (sender == btEmpty)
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

                // While a brush is being loaded, createNewBrush is false and the loaded empty
                // brush is kept.
                if (this.createNewBrush) this.brush = new StiEmptyBrush();
            }
            #endregion

            #region SolidBrush
            else if (sender == btSolid)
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

                // The new brush is built from the panel's current values. SetSolidBrush already
                // calls OnBrushChanged, so Lock is released and the method returns to avoid a
                // second call below; the other kinds follow the same pattern.
                if (this.createNewBrush)
                {
                    this.SetSolidBrush();
                    this.Lock = false;
                    return;
                }
            }
            #endregion

            #region HatchBrushStyle
            else if (sender == btHatch)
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
            #endregion

            #region GradientBrush
            else if (sender == btGradient)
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
            #endregion

            #region StiGlareBrush
            else if (sender == btGlare)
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
            #endregion

            #region StiGlassBrush
            else if (sender == btGlass)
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
            #endregion

            // Reached for the empty kind and whenever createNewBrush is false; during a load
            // isInit is false, so only the previews refresh.
            this.OnBrushChanged();
            this.Lock = false;
        }


        private void ColotBtnSolidSelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            // Set while SetBrush writes a loaded colour into the picker, so that write does not
            // rebuild the brush.
            if (this.Lock)
                return;

            this.SetSolidBrush();
        }

        /// <summary>
        /// Sets SolidBrush.
        /// </summary>
        private void SetSolidBrush()
        {
            this.brush = this.GetSolidBrush();
            this.OnBrushChanged();
        }

        private StiSolidBrush GetSolidBrush()
        {
            // The picker's SelectedBrush must be a SolidColorBrush or the cast throws; this also
            // holds when RefreshBrushes calls this method for the preview.
            return new StiSolidBrush(((SolidColorBrush)this.colotBtnSolid.SelectedBrush).Color.ToNetColor());
        }

        /// <summary>
        /// Sets HatchBrushStyle.
        /// </summary>
        private void SetHatchBrush()
        {
            this.brush = this.GetHatchBrush();
            this.OnBrushChanged();
        }

        private StiHatchBrush GetHatchBrush()
        {
            // Falls back to DashedHorizontal when nothing is selected or the selected item's Tag
            // is not a HatchStyle.
            HatchStyle style = this.cbHatchStyle.SelectedItem != null &&
                               ((StiComboBoxItem)this.cbHatchStyle.SelectedItem).Tag is HatchStyle
                    ? (HatchStyle)((StiComboBoxItem)this.cbHatchStyle.SelectedItem).Tag
                    : HatchStyle.DashedHorizontal;

            return new StiHatchBrush(style, ((SolidColorBrush)this.colotBtnHatchForeColor.SelectedBrush).Color.ToNetColor(), ((SolidColorBrush)this.colotBtnHatchBackColor.SelectedBrush).Color.ToNetColor());
        }


        private void ColotBtnHatchForeColorBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            // Rebuilds the whole hatch brush, reading the style and both colours again.
            this.SetHatchBrush();
        }

        private void CbHatchStyleSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            this.SetHatchBrush();
        }

        /// <summary>
        /// Sets GradientBrush.
        /// </summary>
        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.OnBrushChanged();
        }

        private StiGradientBrush GetGradientBrush()
        {
            double angle;
            // On unparsable text the box is reset to 0 and angle keeps the 0 that TryParse leaves
            // in it, e.g. "abc" gives 0. Any number that parses, negative or above 360, is passed
            // on unchanged.
            if (!double.TryParse(this.tbGradientAngle.Text, out angle))
                this.tbGradientAngle.Text = @"0";

            return new StiGradientBrush(((SolidColorBrush)this.colorBrGradientStartColor.SelectedBrush).Color.ToNetColor(), ((SolidColorBrush)this.colorBrGradientEndColor.SelectedBrush).Color.ToNetColor(), angle);
        }

        /// <summary>
        /// Applies the gradient angle when its box loses focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinearGradientLostFocusChange(object sender, EventArgs e)
        {
            if (this.Lock) return;

            // Applies the typed angle once editing ends; GetGradientBrush may rewrite the box if
            // the text does not parse.
            this.SetGradientBrush();
        }

        private void LinearGradientChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            this.SetGradientBrush();
        }

        /// <summary>
        /// Sets Glare Brush.
        /// </summary>
        private void SetGlareBrush()
        {
            this.brush = this.GetGlareBrush();
            this.OnBrushChanged();
        }

        private StiGlareBrush GetGlareBrush()
        {
            double angle;
            // Same angle rule as the gradient: unparsable text becomes 0.
            if (!double.TryParse(this.tbGlareAngle.Text, out angle))
                this.tbGlareAngle.Text = @"0";

            float focus;
            // Focus must lie in 0 to 1 inclusive; otherwise, e.g. for "1.5" or "x", both the box
            // and the value fall back to 0.5, written with the current culture's decimal
            // separator.
            if (!float.TryParse(this.tbGlareFocus.Text, out focus) || focus < 0 || focus > 1)
            {
                this.tbGlareFocus.Text = 0.5f.ToString();
                focus = 0.5f;
            }

            float scale;
            // Scale has the same 0 to 1 range and falls back to 1.
            if (!float.TryParse(this.tbGlareScale.Text, out scale) || scale < 0 || scale > 1)
            {
                this.tbGlareScale.Text = @"1";
                scale = 1f;
            }

            return new StiGlareBrush(((SolidColorBrush)this.colorBtGlareStartColor.SelectedBrush).Color.ToNetColor(), ((SolidColorBrush)this.colorBtGlareEndColor.SelectedBrush).Color.ToNetColor(), angle, focus, scale);
        }

        private void GlareSelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            // Each glare handler rebuilds the brush from all five glare editors, not only the one
            // that changed.
            this.SetGlareBrush();
        }

        private void GlareColorChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlareBrush();
        }

        /// <summary>
        /// Sets StiGlassBrush.
        /// </summary>
        private void SetGlassBrush()
        {
            this.brush = this.GetGlassBrush();
            this.OnBrushChanged();
        }

        private StiGlassBrush GetGlassBrush()
        {
            float blend;
            // Blend must lie in 0 to 1 inclusive and otherwise falls back to 0.2, the same value
            // the constructor writes into the box.
            if (!float.TryParse(this.tbGlassBlend.Text, out blend) || blend < 0 || blend > 1)
            {
                this.tbGlassBlend.Text = 0.2f.ToString();
                blend = 0.2f;
            }

            // IsChecked is a nullable bool; the indeterminate state counts as false.
            return new StiGlassBrush(((SolidColorBrush)this.colorBtGlassColor.SelectedBrush).Color.ToNetColor(), this.checkBoxGlassDrawHatch.IsChecked == true, blend);
        }

        private void GlassColorChangedChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            // Like the other glass handlers, this rereads colour, hatch flag and blend together.
            this.SetGlassBrush();
        }

        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlassBrush();
        }

        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.SetGlassBrush();
        }
        #endregion

        #region Constructors
        public PropertyGridBrushControl()
        {
            // Lock is set before InitializeComponent so handlers fired while the markup sets
            // initial values return without touching brush.
            this.Lock = true;
            InitializeComponent();

            // In the designer the constructor stops here, leaving Lock true and isInit false, so
            // every handler stays inert.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Set from construction on, so edits made before any Brush assignment already raise
            // BrushChanged.
            this.isInit = true;
            // The boxes start at the same values their Get*Brush methods use as fallbacks.
            this.tbGlareFocus.Text = 0.5f.ToString();
            this.tbGlassBlend.Text = 0.2f.ToString();
            this.Localize();

            // All five columns get the same fixed width of 100 pixels.
            var columnWidth = new GridLength(100d, GridUnitType.Pixel);
            this.column1.Width = columnWidth;
            this.column2.Width = columnWidth;
            this.column3.Width = columnWidth;
            this.column4.Width = columnWidth;
            this.column5.Width = columnWidth;

            // The hatch list starts with only BackwardDiagonal; the full enum list is built when
            // the drop-down first opens.
            this.FillOnlyCurrentValue(this.cbHatchStyle, HatchStyle.BackwardDiagonal);
            this.cbHatchStyle.DropDownOpened += new EventHandler(this.CbHatchStyleDropDownOpened);
            // Released only after every initial value has been written, so none of those writes
            // rebuilt the brush.
            this.Lock = false;

            // The previews are drawn on Loaded rather than here, from the editor values set above.
            this.Loaded += new RoutedEventHandler(this.PropertyGridBrushControl_Loaded);
        }
        #endregion
    }
}
