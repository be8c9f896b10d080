/*
 * Edits a report brush of one of six kinds (empty, solid, hatch, linear gradient, glare, glass)
 * through a row of toggle buttons, one settings panel per kind and small preview images. Assigning
 * Brush pushes the brush's values into the toggles, color pickers and text boxes. User edits go
 * the other way: each handler rebuilds the whole brush of its kind from that panel's controls and
 * then calls OnBrushChanged. Three flags coordinate this: Lock silences change handlers while code
 * writes to controls, createNewBrush stops the kind toggle from rebuilding a brush that is being
 * loaded, and isInit keeps BrushChanged from firing for a brush the caller just assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Reflection;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    public partial class StiCloudBrushControl : UserControl
    {
        #region Fields
        /// <summary>
        /// When true, checking a kind toggle replaces the brush with one built from that kind's
        /// panel. SetBrush clears it while it checks the toggle matching the loaded brush, so the
        /// loaded brush is kept.
        /// </summary>
        private bool createNewBrush = true;
        /// <summary>
        /// Set while code writes to controls, so the change handlers return early instead of
        /// rebuilding the brush from half-updated values.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// Gates the BrushChanged event in OnBrushChanged. It is false only while the Brush setter
        /// runs, so assigning a brush never echoes back to the caller as a change.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// The brush the control currently represents. It is replaced wholesale on every edit,
        /// never modified in place.
        /// </summary>
        private StiBrush brush;
        #endregion

        #region Properties
        public StiBrush Brush
        {
            get
            {
                return brush;
            }
            // Loading runs with isInit false, so any OnBrushChanged triggered by the toggle
            // redraws previews but raises no event. isInit is set to true again afterwards.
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
        /// Matches the brush against each kind in turn and fills only that kind's controls. A null
        /// brush or an unlisted kind leaves the controls untouched. createNewBrush is false for the
        /// whole method and is restored on every exit path. The glass branch has no return and
        /// reaches the shared reset at the end.
        /// </summary>
        private void SetBrush()
        {
            this.createNewBrush = false;
            var brushType = this.brush as StiEmptyBrush;
            if (brushType != null)
            {
                // The toggle is checked before Lock is set, so its checked handler can still run.
                // It only shows the panel, because createNewBrush is false.
                this.btEmpty.IsChecked = true;
                this.createNewBrush = true;
                return;
            }
            var solidType = this.brush as StiSolidBrush;
            if (solidType != null)
            {
                this.btSolid.IsChecked = true;
                // Lock covers only the picker and text writes, so their change handlers don't
                // rebuild a brush from partly loaded values.
                this.Lock = true;
                this.colotBtnSolid.SelectedBrush = new SolidColorBrush(solidType.Color.ToWpfColor());
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }
            var gradientType = this.brush as StiGradientBrush;
            if (gradientType != null)
            {
                this.btGradient.IsChecked = true;
                this.Lock = true;
                this.colorBrGradientStartColor.SelectedBrush = new SolidColorBrush(gradientType.StartColor.ToWpfColor());
                this.colorBrGradientEndColor.SelectedBrush = new SolidColorBrush(gradientType.EndColor.ToWpfColor());
                this.tbGradientAngle.Text = gradientType.Angle.ToString();
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }
            var hatchType = this.brush as StiHatchBrush;
            if (hatchType != null)
            {
                this.btHatch.IsChecked = true;
                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedBrush = new SolidColorBrush(hatchType.ForeColor.ToWpfColor());
                this.colotBtnHatchBackColor.SelectedBrush = new SolidColorBrush(hatchType.BackColor.ToWpfColor());
                // The combo gets only the loaded style, not all HatchStyle members. The full list
                // is built lazily in CbHatchStyleDropDownOpened.
                this.cbHatchStyle.Items.Clear();
                this.FillOnlyCurrentValue(this.cbHatchStyle, hatchType.Style);
                // Removing before adding keeps the handler from being subscribed twice when
                // several hatch brushes are loaded in a row. The handler may already be detached
                // after an earlier drop-down.
                this.cbHatchStyle.DropDownOpened -= CbHatchStyleDropDownOpened;
                this.cbHatchStyle.DropDownOpened += CbHatchStyleDropDownOpened;
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }
            var glareType = this.brush as StiGlareBrush;
            if (glareType != null)
            {
                this.btGlare.IsChecked = true;
                this.Lock = true;
                this.tbGlareAngle.Text = glareType.Angle.ToString();
                this.colorBtGlareStartColor.SelectedBrush = new SolidColorBrush(glareType.StartColor.ToWpfColor());
                this.colorBtGlareEndColor.SelectedBrush = new SolidColorBrush(glareType.EndColor.ToWpfColor());
                this.tbGlareFocus.Text = glareType.Focus.ToString();
                this.tbGlareScale.Text = glareType.Scale.ToString();
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }
            var glassType = this.brush as StiGlassBrush;
            if (glassType != null)
            {
                this.btGlass.IsChecked = true;
                this.Lock = true;
                this.colorBtGlassColor.SelectedBrush = new SolidColorBrush(glassType.Color.ToWpfColor());
                this.tbGlassBlend.Text = glassType.Blend.ToString();
                this.checkBoxGlassDrawHatch.IsChecked = glassType.DrawHatch;
                this.Lock = false;
            }
            this.createNewBrush = true;
        }

        /// <summary>
        /// Lists every member of an enum type and selects the one equal to selectedType. Literal
        /// (const) fields of an enum type are exactly its members, and GetValue ignores its
        /// argument for static fields. If no member matches, selectedType is appended as an extra
        /// raw item and selected, so the combo always ends with a selection.
        /// </summary>
        private void FillValues(StiComboBox comboBox, Type type, object selectedType)
        {
            comboBox.Items.Clear();
            var fields = type.GetFields().Where((field) => field.IsLiteral);
            foreach (FieldInfo field in fields)
            {
                var value = field.GetValue(type);
                // The localization key is the type name joined to the member name. For example,
                // HatchStyle plus Cross gives "HatchStyleCross". If there is no translation, the
                // member name itself is shown.
                var str = StiLocalization.GetEnumValue(type.Name + value);
                if(str == null)
                    str = value.ToString();
                var item = new StiComboBoxItem
                {
                    Content = str,
                    Tag = value
                };
                comboBox.Items.Add(item);
                if (value.Equals(selectedType))
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
            }
            if (comboBox.SelectedIndex != -1)
                return;
            var currentValueItem = new StiComboBoxItem
            {
                Content = selectedType,
                Tag = selectedType
            };
            comboBox.Items.Add(currentValueItem);
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// Adds one item for value, with its localized text, and selects index 0. The result is
        /// correct only when the combo was empty, which is why SetBrush clears it first.
        /// </summary>
        private void FillOnlyCurrentValue(StiComboBox comboBox, object value)
        {
            // The localization key is built the same way as in FillValues, from the runtime type
            // name and the value's text.
            var type = value.GetType();
            var str = StiLocalization.GetEnumValue(type.Name + value);
            if (str == null)
                str = value.ToString();
            var item = new StiComboBoxItem
            {
                Tag = value,
                Content = str
            };
            comboBox.Items.Add(item);
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Redraws the 30 by 22 preview on each kind's toggle from the current panel values, not
        /// from the stored brush. The Get*Brush calls also rewrite invalid text boxes to their
        /// defaults as a side effect.
        /// </summary>
        private void RefreshBrushes()
        {
            var width = 30;
            var height = 22;
            this.imageEmpty.Source = StiWpfImageHelper.GetImageSource(new StiEmptyBrush().GetImage(width, height));
            this.imageSolid.Source = StiWpfImageHelper.GetImageSource(GetSolidBrush().GetImage(width, height));
            this.imageHatchBrush.Source = StiWpfImageHelper.GetImageSource(GetHatchBrush().GetImage(width, height));
            this.imageGradient.Source = StiWpfImageHelper.GetImageSource(GetGradientBrush().GetImage(width, height));
            this.imageGlare.Source = StiWpfImageHelper.GetImageSource(GetGlareBrush().GetImage(width, height));
            this.imageGlass.Source = StiWpfImageHelper.GetImageSource(GetGlassBrush().GetImage(width, height));
        }

        private void Localize()
        {
            // The colons in the localized labels are removed. Label pairs that share a caption
            // across panels copy the first label's text instead of looking it up again.
            this.labelSolidColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
            this.labelGlassColor.Text = this.labelSolidColor.Text;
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
            this.labelBlend.Text = StiLocalization.Get("PropertyMain", "Blend").Replace(":", "");
            this.checkBoxGlassDrawHatch.Content = StiLocalization.Get("PropertyMain", "DrawHatch");
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Lock stays set through InitializeComponent so that states applied from markup don't run
        /// the change handlers. In design mode the method returns right after that.
        /// </summary>
        public StiCloudBrushControl()
        {
            this.Lock = true;
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            this.isInit = true;
            // These defaults equal the fallbacks that GetGlareBrush and GetGlassBrush apply to
            // invalid input.
            this.tbGlareFocus.Text = (0.5f).ToString();
            this.tbGlassBlend.Text = (0.2f).ToString();
            this.Localize();
            // This is a placeholder so GetHatchBrush has a selected style before the user opens
            // the list.
            this.FillOnlyCurrentValue(this.cbHatchStyle, HatchStyle.BackwardDiagonal);
            this.cbHatchStyle.DropDownOpened += new EventHandler(this.CbHatchStyleDropDownOpened);
            this.Lock = false;
            // The previews are drawn once the control has loaded, instead of during construction.
            this.Loaded += new RoutedEventHandler(this.PropertyGridBrushControl_Loaded);
        }

        private void PropertyGridBrushControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshBrushes();
        }

        private void CbHatchStyleDropDownOpened(object sender, EventArgs e)
        {
            // Unsubscribes first so the full list is built only once per loaded style, which stays
            // selected. Lock keeps the Clear and reselection from calling SetHatchBrush.
            this.cbHatchStyle.DropDownOpened -= CbHatchStyleDropDownOpened;
            this.Lock = true;
            this.FillValues(this.cbHatchStyle, typeof(HatchStyle), ((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag);
            this.Lock = false;
        }

        /// <summary>
        /// Makes the six toggles act as a radio group. Unchecking and re-entrant calls are ignored.
        /// For the checked kind, it clears the other toggles, shows only that kind's panel and,
        /// when createNewBrush is true, builds and publishes a brush from the panel. Lock stays set
        /// throughout, so handlers fired by these control changes return early.
        /// </summary>
        private void buttonsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            ToggleButton button = (ToggleButton)sender;
            if (this.Lock || button.IsChecked == false)
                return;
            this.Lock = true;
            if (sender.Equals(this.btEmpty))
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
                // The empty kind has no panel values. It takes the common exit below, where
                // OnBrushChanged publishes the new empty brush.
                if (this.createNewBrush)
                {
                    this.brush = new Stimulsoft.Base.Drawing.StiEmptyBrush();
                }
            }
            else if (sender.Equals(this.btSolid))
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
                // Each Set*Brush call already calls OnBrushChanged, so these branches return early
                // to avoid raising the event twice.
                if (this.createNewBrush)
                {
                    this.SetSolidBrush();
                    this.Lock = false;
                    return;
                }
            }
            else if (sender.Equals(this.btHatch))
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
            else if (sender.Equals(this.btGradient))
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
            else if (sender.Equals(this.btGlare))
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
            else if (sender.Equals(this.btGlass))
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
            // This is reached for the empty kind, or while a brush is being loaded. In the loading
            // case it only refreshes the previews, because isInit is false.
            this.OnBrushChanged();
            this.Lock = false;
        }

        private void SetSolidBrush()
        {
            this.brush = GetSolidBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Converts the picker's WPF color to a System.Drawing color, the type the report brushes
        /// take.
        /// </summary>
        private StiSolidBrush GetSolidBrush()
        {
            System.Windows.Media.Color mediaColor = (this.colotBtnSolid.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColor = mediaColor.ToNetColor();
            return new StiSolidBrush(netColor);
        }

        private void SetHatchBrush()
        {
            this.brush = GetHatchBrush();
            this.OnBrushChanged();
        }

        private StiHatchBrush GetHatchBrush()
        {
            // Falls back to DashedHorizontal when nothing is selected or the selected item's Tag
            // is not a HatchStyle.
            var style = this.cbHatchStyle.SelectedItem != null && ((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag is HatchStyle ?
                (HatchStyle)((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag :
                HatchStyle.DashedHorizontal;
            System.Windows.Media.Color colorForeColor = (this.colotBtnHatchForeColor.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColorForeColor = colorForeColor.ToNetColor();
            System.Windows.Media.Color colorBackColor = (this.colotBtnHatchBackColor.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColorBackColor = colorBackColor.ToNetColor();
            return new StiHatchBrush(style, netColorForeColor, netColorBackColor);
        }

        private void ColotBtnHatchForeColorBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetHatchBrush();
        }

        private void CbHatchStyleSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetHatchBrush();
        }

        private void SetGradientBrush()
        {
            this.brush = GetGradientBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// When the angle text fails to parse, TryParse leaves result at 0 and the box is reset to
        /// "0". For example, "abc" produces an angle of 0. Parsing uses the current culture, and
        /// any parsed angle is accepted without a range check.
        /// </summary>
        private StiGradientBrush GetGradientBrush()
        {
            double result;
            if (!double.TryParse(this.tbGradientAngle.Text, out result))
                this.tbGradientAngle.Text = "0";
            System.Windows.Media.Color colorForeColor = (this.colorBrGradientStartColor.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColorForeColor = colorForeColor.ToNetColor();
            System.Windows.Media.Color colorBackColor = (this.colorBrGradientEndColor.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColorBackColor = colorBackColor.ToNetColor();
            return new StiGradientBrush(netColorForeColor, netColorBackColor, result);
        }

        /// <summary>
        /// Any change to the gradient inputs rebuilds the whole gradient brush from the current
        /// start color, end color and angle.
        /// </summary>
        private void LinearGradientLostFocusChange(object sender, EventArgs e)
        {
            if (this.Lock)
                return;
            this.SetGradientBrush();
        }

        private void LinearGradientChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetGradientBrush();
        }

        private void SetGlareBrush()
        {
            this.brush = GetGlareBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// The angle is handled as in GetGradientBrush. Focus and scale must parse and lie in 0 to
        /// 1 inclusive, or they are reset to 0.5 and 1. For example, a focus of "1.5" becomes 0.5
        /// and a scale of "-2" becomes 1, and the text boxes are updated to show those values.
        /// </summary>
        private StiGlareBrush GetGlareBrush()
        {
            double angle;
            if (!double.TryParse(this.tbGlareAngle.Text, out angle))
                this.tbGlareAngle.Text = "0";
            float focus;
            if (!float.TryParse(this.tbGlareFocus.Text, out focus) || (focus < 0.0 || focus > 1.0))
            {
                this.tbGlareFocus.Text = (0.5f).ToString();
                focus = 0.5f;
            }
            float scale;
            if (!float.TryParse(this.tbGlareScale.Text, out scale) || (scale < 0.0 || scale > 1.0))
            {
                this.tbGlareScale.Text = "1";
                scale = 1f;
            }
            System.Windows.Media.Color colorStartColor = (this.colorBtGlareStartColor.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColorStartColor = colorStartColor.ToNetColor();
            System.Windows.Media.Color colorEndColor = (this.colorBtGlareEndColor.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColorEndColor = colorEndColor.ToNetColor();
            return new StiGlareBrush(netColorStartColor, netColorEndColor, angle, focus, scale);
        }

        /// <summary>
        /// Color and text edits in the glare panel both rebuild the glare brush from all of its
        /// controls.
        /// </summary>
        private void GlareSelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetGlareBrush();
        }

        private void GlareColorChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetGlareBrush();
        }

        private void SetGlassBrush()
        {
            this.brush = GetGlassBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Blend must parse and lie in 0 to 1 inclusive, otherwise it is reset to 0.2 in both the
        /// value and the text box. An indeterminate hatch checkbox is treated as false.
        /// </summary>
        private StiGlassBrush GetGlassBrush()
        {
            float blend;
            if (!float.TryParse(this.tbGlassBlend.Text, out blend) || (blend < 0.0 || blend > 1.0))
            {
                this.tbGlassBlend.Text = (0.2f).ToString();
                blend = 0.2f;
            }
            System.Windows.Media.Color color = (this.colorBtGlassColor.SelectedBrush as SolidColorBrush).Color;
            System.Drawing.Color netColor = color.ToNetColor();
            return new StiGlassBrush(netColor, this.checkBoxGlassDrawHatch.IsChecked.GetValueOrDefault(), blend);
        }

        /// <summary>
        /// Color, blend and hatch edits each rebuild the glass brush from every glass control.
        /// </summary>
        private void GlassColorChangedChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetGlassBrush();
        }

        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetGlassBrush();
        }

        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetGlassBrush();
        }

        /// <summary>
        /// Raised after a user edit has replaced Brush. Read Brush to get the new value. It is not
        /// raised when Brush is assigned from code.
        /// </summary>
        public event RoutedEventHandler BrushChanged;

        /// <summary>
        /// The previews are refreshed even when isInit is false, so loading a brush still updates
        /// them.
        /// </summary>
        private void OnBrushChanged()
        {
            this.RefreshBrushes();
            if (!this.isInit)
                return;
            if (this.BrushChanged != null)
                this.BrushChanged((object)this, new RoutedEventArgs());
        }

        /// <summary>
        /// Any change to the solid color replaces the brush with a solid brush built from the
        /// picker, unless Lock is set.
        /// </summary>
        private void ColotBtnSolidSelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;
            this.SetSolidBrush();
        }
        #endregion
    }
}
