/*
 * A WPF editor for a Stimulsoft brush: toggle buttons choose the kind (empty, solid, hatch,
 * gradient, glare, glass), and a panel for that kind edits its values. Assigning Brush runs
 * SetBrush, which checks the matching toggle and copies the brush's values into the editors. User
 * edits go the other way: a handler calls a Set*Brush method, which builds a new brush from the
 * editors and calls OnBrushChanged. Three flags coordinate this: Lock mutes handlers while code
 * writes to controls, createNewBrush tells the toggle handler whether to build a brush, and isInit
 * decides whether BrushChanged is raised.
 */
using System.Linq;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Report.WpfDesign.Controls
{
    /// <summary>
    /// Interaction logic for StiWpfBrushControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiWpfBrushControl : System.Windows.Controls.UserControl 
    {
        #region Fields
        /// <summary>
        /// False only while SetBrush runs. In that window the toggle handler just switches panels
        /// and keeps the assigned brush instead of building one from the editors.
        /// </summary>
        bool createNewBrush = true;
        /// <summary>
        /// While true, every change handler returns at once, so code that fills editors or unchecks
        /// sibling toggles does not rebuild the brush or re-enter the toggle handler.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// OnBrushChanged raises BrushChanged only when this is true. It stays false while the
        /// Brush setter loads a value and in design mode.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Holds the brush currently shown. Editor changes never modify it; they replace it with a
        /// newly built instance.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiBrush brush;
        #endregion

        #region Properties
        /// <summary>
        /// Returns the last brush built or assigned. Assigning a brush selects the matching kind
        /// and loads its values without raising BrushChanged.
        /// </summary>
        public Stimulsoft.Base.Drawing.StiBrush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                this.brush = value;
                // Clearing isInit makes any OnBrushChanged reached during SetBrush only refresh
                // the previews, so loading a value does not look like a user change.
                this.isInit = false;
                this.SetBrush();
                this.isInit = true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Matches the brush's runtime type against each kind and copies its values into that
        /// kind's editors. A null brush, or a type not listed, changes nothing in the controls.
        /// </summary>
        private void SetBrush()
        {
            // Cleared before the toggle is checked. A checked handler that runs now will show the
            // panel and keep this.brush instead of replacing it with one built from the editors.
            this.createNewBrush = false;
            if (this.brush is Stimulsoft.Base.Drawing.StiEmptyBrush)
            {
                // The empty brush has no editors to fill, so only the toggle changes.
                this.buttonEmpty.IsChecked = true;
                this.createNewBrush = true;
                return;
            }

            if (this.brush is Stimulsoft.Base.Drawing.StiSolidBrush)
            {
                var solidKey = (Stimulsoft.Base.Drawing.StiSolidBrush)this.brush;
                this.btSolid.IsChecked = true;
                // Lock is set after IsChecked, so the toggle handler can still switch panels. The
                // Lock then mutes the color editor's change handler while its value is written.
                this.Lock = true;
                this.colotBtnSolid.SelectedColor = solidKey.Color.ToWpfColor();
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            if (this.brush is Stimulsoft.Base.Drawing.StiGradientBrush)
            {
                var gradientKey = (Stimulsoft.Base.Drawing.StiGradientBrush)this.brush;
                this.btGradient.IsChecked = true;
                this.Lock = true;
                this.colorBrGradientStartColor.SelectedColor = gradientKey.StartColor.ToWpfColor();
                this.colorBrGradientEndColor.SelectedColor = gradientKey.EndColor.ToWpfColor();
                // Angle is written with the current culture, the same culture GetGradientBrush
                // uses to parse it back.
                this.tbGradientAngle.Text = gradientKey.Angle.ToString();
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            if (this.brush is Stimulsoft.Base.Drawing.StiHatchBrush)
            {
                var hatchKey = (Stimulsoft.Base.Drawing.StiHatchBrush)this.brush;
                this.btHatch.IsChecked = true;
                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedColor = hatchKey.ForeColor.ToWpfColor();
                this.colotBtnHatchBackColor.SelectedColor = hatchKey.BackColor.ToWpfColor();
                // Clearing first keeps the single added item at index 0, which
                // FillOnlyCurrentValue selects. The full style list is loaded again only when the
                // dropdown next opens.
                this.cbHatchStyle.Items.Clear();
                this.FillOnlyCurrentValue(this.cbHatchStyle, hatchKey.Style);
                // Removing and then re-adding the handler leaves exactly one subscription. This
                // holds whether or not an earlier dropdown had already unsubscribed it.
                this.cbHatchStyle.DropDownOpened -= this.CbHatchStyleDropDownOpened;
                this.cbHatchStyle.DropDownOpened += this.CbHatchStyleDropDownOpened;
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            if (this.brush is Stimulsoft.Base.Drawing.StiGlareBrush)
            {
                var glareKey = (Stimulsoft.Base.Drawing.StiGlareBrush)this.brush;
                this.btGlare.IsChecked = true;
                this.Lock = true;
                this.tbGlareAngle.Text = glareKey.Angle.ToString();
                this.colorBtGlareStartColor.SelectedColor = glareKey.StartColor.ToWpfColor();
                this.colorBtGlareEndColor.SelectedColor = glareKey.EndColor.ToWpfColor();
                // Focus and scale are shown as given. GetGlareBrush resets them only when they are
                // rebuilt from the text and fall outside 0 to 1.
                this.tbGlareFocus.Text = glareKey.Focus.ToString();
                this.tbGlareScale.Text = glareKey.Scale.ToString();
                this.Lock = false;
                this.createNewBrush = true;
                return;
            }

            if (this.brush is Stimulsoft.Base.Drawing.StiGlassBrush)
            {
                var glassKey = (Stimulsoft.Base.Drawing.StiGlassBrush)this.brush;
                this.btGlass.IsChecked = true;
                this.Lock = true;
                this.colorBtGlassColor.SelectedColor = glassKey.Color.ToWpfColor();
                this.tbGlassBlend.Text = glassKey.Blend.ToString();
                this.checkBoxGlassDrawHatch.IsChecked = glassKey.DrawHatch;
                this.Lock = false;
            }
            // The glass branch has no early return and arrives here. For a brush that matches no
            // kind, the flag is also restored here.
            this.createNewBrush = true;
        }

        /// <summary>
        /// Lists each constant field of the type, which for an enum is each named member. Every
        /// item is tagged with its value and shown with its localized name, and the item equal to
        /// selectedType is selected.
        /// </summary>
        private void FillValues(Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox comboBox, System.Type type, object selectedType)
        {
            comboBox.Items.Clear();
            // For an enum, IsLiteral keeps the member fields and skips value__, the instance field
            // that is not literal.
            var fields = type.GetFields().Where(field => field.IsLiteral);

            foreach (var field in fields)
            {
                // The fields are static, so the argument passed to GetValue is ignored.
                var fieldValue = field.GetValue(type)!;
                // The localization key is the type name joined to the member name. For example,
                // HatchStyle.Cross gives "HatchStyleCross". If no text exists, the member name
                // itself is shown.
                var displayName = Stimulsoft.Base.Localization.StiLocalization.GetEnumValue(type.Name + fieldValue) ?? fieldValue.ToString();
                var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem { Content = displayName, Tag = fieldValue };
                comboBox.Items.Add(item);
                if (fieldValue.Equals(selectedType))
                {
                    // Runs for each member equal to selectedType, so when several names share one
                    // value, the last one listed stays selected.
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
            }

            // A match was found, so no fallback item is needed.
            if (comboBox.SelectedIndex != -1) 
                return;

            //in case enum does not contain the selected one
            var enumInfo = new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem { Content = selectedType, Tag = selectedType };
            comboBox.Items.Add(enumInfo);
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// Adds one item and selects index 0. This assumes the combo is empty, which holds before
        /// the first FillValues call and after SetBrush clears it.
        /// </summary>
        private void FillOnlyCurrentValue(Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox comboBox, object value)
        {
            // Uses the value's own type name, so the localization key matches the one FillValues
            // builds for the same value. A null value throws here.
            var type = value.GetType();
            var displayName = Stimulsoft.Base.Localization.StiLocalization.GetEnumValue(type.Name + value) ?? value.ToString();
            var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem {Tag = value, Content = displayName};
            comboBox.Items.Add(item);
            comboBox.SelectedIndex = 0;
        }
        
        private void RefreshBrushes()
        {
            // Preview bitmaps are drawn at the UI scale. For example, a factor of 1.5 gives 45 by
            // 30.0 truncated to 33, that is 45 by 33 pixels, while GetBrushImage still lays each
            // one out at 30 by 22.
            var width = (int)(30 * Stimulsoft.Base.StiScaleUI.Factor);
            var height = (int)(22 * Stimulsoft.Base.StiScaleUI.Factor);
            this.buttonEmpty.Content = this.GetBrushImage(new Stimulsoft.Base.Drawing.StiEmptyBrush().GetImage(width, height));
            // Previews are built from the current editor values, not from this.brush. The
            // Get*Brush calls can also rewrite invalid angle, focus, scale or blend text back to
            // its default.
            this.btSolid.Content = this.GetBrushImage(GetSolidBrush().GetImage(width, height));
            this.btHatch.Content = this.GetBrushImage(GetHatchBrush().GetImage(width, height));
            this.btGradient.Content = this.GetBrushImage(GetGradientBrush().GetImage(width, height));
            this.btGlare.Content = this.GetBrushImage(GetGlareBrush().GetImage(width, height));
            this.btGlass.Content = this.GetBrushImage(GetGlassBrush().GetImage(width, height));
        }

        private System.Windows.Controls.Image GetBrushImage(System.Drawing.Image image)
        {
            // The fixed 30 by 22 size with uniform stretch keeps the button layout the same at any
            // scale factor. Turning off hit testing lets clicks pass through the image to the
            // toggle button.
            return new System.Windows.Controls.Image
            {
                Width = 30,
                Height = 22,
                Stretch = System.Windows.Media.Stretch.Uniform,
                IsHitTestVisible = false,
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetImageSource(image)
            };
        }
        
        private void Localize()
        {
            this.labelSolidColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Color");
            // Glass and solid both show the same "Color" label, so the text is copied instead of
            // looked up again. The glare labels below reuse the gradient labels the same way.
            this.labelGlassColor.Text = this.labelSolidColor.Text;
            this.labelLGAngle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Angle");
            this.labelGlareAngle.Text = this.labelLGAngle.Text;
            this.labelLGStartColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "StartColor");
            this.labelGlareStartColor.Text = this.labelLGStartColor.Text;
            this.labelLGEndColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "EndColor");
            this.labelGlareEndColor.Text = this.labelLGEndColor.Text;
            this.labelHatchForeColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ForeColor");
            this.labelHatchBackColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "BackColor");
            this.labelHatchStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Style");
            this.labelGlareFocus.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Focus");
            this.labelGlareScale.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Scale");
        }
        #endregion

        #region Cons
        public StiWpfBrushControl()
        {
            // Mutes the change handlers while the XAML builds the controls and the defaults below
            // are set.
            this.Lock = true;
            InitializeComponent();
            // In the designer the constructor stops here, leaving Lock true and isInit false, so
            // no handler acts and no event is raised.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            // From here on, changes made by the user raise BrushChanged.
            this.isInit = true;

            // These defaults match the fallback values GetGlareBrush and GetGlassBrush use. They
            // are written with the current culture so that their own parsing reads them back.
            this.tbGlareFocus.Text = 0.5f.ToString();
            this.tbGlassBlend.Text = 0.2f.ToString();

            this.Localize();

            // All five columns get the same fixed width of 110 pixels.
            var width = new System.Windows.GridLength(110, System.Windows.GridUnitType.Pixel);
            this.column1.Width = width;
            this.column2.Width = width;
            this.column3.Width = width;
            this.column4.Width = width;
            this.column5.Width = width;

            // Starts the combo with one style so that GetHatchBrush and the preview have a value.
            // The full list is loaded on the first dropdown.
            this.FillOnlyCurrentValue(this.cbHatchStyle, System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal);
            this.cbHatchStyle.DropDownOpened += this.CbHatchStyleDropDownOpened;

            this.Lock = false;
            // Previews are drawn on Loaded, and WPF can raise Loaded again each time the control
            // is reattached, which redraws them.
            this.Loaded += new System.Windows.RoutedEventHandler(this.PropertyGridBrushControl_Loaded);
        }

        private void PropertyGridBrushControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.RefreshBrushes();
        }

        private void CbHatchStyleDropDownOpened(object sender, System.EventArgs e)
        {
            // Unsubscribing first makes the full list load only once per loaded style, which stays
            // selected. Lock keeps the reselection in FillValues from rebuilding the hatch brush.
            this.cbHatchStyle.DropDownOpened -= this.CbHatchStyleDropDownOpened;
            this.Lock = true;
            // The cast assumes the selected item is a ComboBoxItem. A combo with nothing selected
            // would throw here.
            this.FillValues(this.cbHatchStyle, typeof(System.Drawing.Drawing2D.HatchStyle), ((System.Windows.Controls.ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag);
            this.Lock = false;
        }
        #endregion

        #region Events
        #region BrushChanged
        /// <summary>
        /// Raised after user edits, and never while the Brush setter loads a value.
        /// </summary>
        public event System.Windows.RoutedEventHandler BrushChanged;

        /// <summary>
        /// Occurs when the brush changing.
        /// </summary>
        private void OnBrushChanged()
        {
            // Previews are refreshed even during loading, so the toggle images match the editors
            // just filled by SetBrush.
            this.RefreshBrushes();
            if (!this.isInit)
                return;

            this.BrushChanged?.Invoke(this, new System.Windows.RoutedEventArgs());
        }
        #endregion
        
        #region Empty
        /// <summary>
        /// Makes the six toggles behave as one exclusive group: it unchecks the others, shows only
        /// the chosen panel, and builds a brush of that kind. Uncheck events and calls made while
        /// Lock is set are ignored.
        /// </summary>
        private void buttonsCheckedUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var radioButton = (System.Windows.Controls.Primitives.ToggleButton)sender;
            if (this.Lock || radioButton.IsChecked == false)
                return;

            // Set before unchecking siblings. Those uncheck events return at the IsChecked test,
            // and Lock also blocks any other nested handler.
            this.Lock = true;
            if (sender == this.buttonEmpty)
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
                if (this.createNewBrush)
                {
                    // The empty branch has no early return. The new empty brush reaches
                    // OnBrushChanged at the end, the same way as a kept brush.
                    this.brush = new Stimulsoft.Base.Drawing.StiEmptyBrush();
                }
            }
            else if (sender == this.btSolid)
            {
                this.buttonEmpty.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.btGlass.IsChecked = false;

                this.gridSolid.Visibility = System.Windows.Visibility.Visible;
                this.gridGlare.Visibility = System.Windows.Visibility.Collapsed;
                this.gridHatch.Visibility = System.Windows.Visibility.Collapsed;
                this.gridGlass.Visibility = System.Windows.Visibility.Collapsed;
                this.gridLinearGradient.Visibility = System.Windows.Visibility.Collapsed;
                if (this.createNewBrush)
                {
                    // SetSolidBrush already calls OnBrushChanged. Returning here stops a second
                    // call at the end of the method, and Lock must be cleared first because the
                    // return skips that line.
                    this.SetSolidBrush();
                    this.Lock = false;
                    return;
                }
            }
            else if (sender == this.btHatch)
            {
                this.buttonEmpty.IsChecked = false;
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
                this.buttonEmpty.IsChecked = false;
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
                this.buttonEmpty.IsChecked = false;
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
                this.buttonEmpty.IsChecked = false;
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
            // Reached for the empty kind, or while SetBrush loads a brush. In the loading case
            // isInit is false, so only the previews refresh.
            this.OnBrushChanged();
            this.Lock = false;
        }
        #endregion

        #region Solid
        /// <summary>
        /// Every solid, hatch, gradient, glare and glass edit takes this pattern: build a new brush
        /// from the editors, store it, then refresh and notify.
        /// </summary>
        private void SetSolidBrush()
        {
            this.brush = this.GetSolidBrush();
            this.OnBrushChanged();
        }

        private Stimulsoft.Base.Drawing.StiSolidBrush GetSolidBrush()
        {
            return new Stimulsoft.Base.Drawing.StiSolidBrush(this.colotBtnSolid.SelectedColor.ToNetColor());
        }
        #endregion

        #region Hatch
        private void SetHatchBrush()
        {
            this.brush = this.GetHatchBrush();
            this.OnBrushChanged();
        }

        private Stimulsoft.Base.Drawing.StiHatchBrush GetHatchBrush()
        {
            // Falls back to DashedHorizontal when nothing is selected or the selected item is not
            // tagged with a HatchStyle.
            var hatchStyle = this.cbHatchStyle.SelectedItem != null && ((System.Windows.Controls.ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag is System.Drawing.Drawing2D.HatchStyle style ? 
                style : System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;

            return new Stimulsoft.Base.Drawing.StiHatchBrush(
                hatchStyle,
                this.colotBtnHatchForeColor.SelectedColor.ToNetColor(),
                this.colotBtnHatchBackColor.SelectedColor.ToNetColor()
            );
        }

        private void ColotBtnHatchForeColorBrushChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetHatchBrush();
        }

        private void CbHatchStyleSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetHatchBrush();
        }
        #endregion

        #region LinearGradient
        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.OnBrushChanged();
        }
        
        private Stimulsoft.Base.Drawing.StiGradientBrush GetGradientBrush()
        {
            // A failed parse leaves angle at 0 and rewrites the text to match. The angle is not
            // limited to a range, so "450" passes through as is.
            if (!double.TryParse(this.tbGradientAngle.Text, out var angle))
                this.tbGradientAngle.Text = "0";

            return new Stimulsoft.Base.Drawing.StiGradientBrush(
                this.colorBrGradientStartColor.SelectedColor.ToNetColor(),
                this.colorBrGradientEndColor.SelectedColor.ToNetColor(),
                angle
            );
        }

        /// <summary>
        /// Called on focus loss of the angle box, so a half-typed angle is not applied until the
        /// user leaves it.
        /// </summary>
        private void LinearGradientLostFocusChange(object sender, System.EventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetGradientBrush();
        }

        private void LinearGradientChange(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetGradientBrush();
        }


        #endregion

        #region Glare
        private void SetGlareBrush()
        {
            this.brush = this.GetGlareBrush(); 
            this.OnBrushChanged();
        }

        private Stimulsoft.Base.Drawing.StiGlareBrush GetGlareBrush()
        {
            // Same rule as the gradient angle: text that is not a number becomes 0.
            if (!double.TryParse(this.tbGlareAngle.Text, out var angle))
                this.tbGlareAngle.Text = "0";

            // Focus must parse and lie in 0 to 1. For example, "1.5" or "x" resets both the text
            // and the value to 0.5.
            if (!float.TryParse(this.tbGlareFocus.Text, out var focus) || focus < 0 || focus > 1)
            {
                this.tbGlareFocus.Text = 0.5f.ToString();
                focus = 0.5f;
            }

            // Scale uses the same 0 to 1 rule but falls back to 1.
            if (!float.TryParse(this.tbGlareScale.Text, out var scale) || scale < 0 || scale > 1)
            {
                this.tbGlareScale.Text = "1";
                scale = 1;
            }

            return new Stimulsoft.Base.Drawing.StiGlareBrush(
                this.colorBtGlareStartColor.SelectedColor.ToNetColor(),
                this.colorBtGlareEndColor.SelectedColor.ToNetColor(),
                angle, focus, scale);
        }

        /// <summary>
        /// Both glare handlers rebuild from every glare editor, so it does not matter which control
        /// raised the event.
        /// </summary>
        private void GlareSelectedColorChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetGlareBrush();
        }

        private void GlareColorChange(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetGlareBrush();
        }
        #endregion

        #region Glass
        private void SetGlassBrush()
        {
            this.brush = this.GetGlassBrush();
            this.OnBrushChanged();
        }

        private Stimulsoft.Base.Drawing.StiGlassBrush GetGlassBrush()
        {
            // Blend must parse and lie in 0 to 1, or it resets to 0.2. For example, "-0.1" becomes
            // 0.2.
            if (!float.TryParse(this.tbGlassBlend.Text, out var blend) || blend < 0 || blend > 1)
            {
                this.tbGlassBlend.Text = 0.2f.ToString();
                blend = 0.2f;
            }

            // IsChecked == true treats an unset or indeterminate check box as false.
            return new Stimulsoft.Base.Drawing.StiGlassBrush(
                this.colorBtGlassColor.SelectedColor.ToNetColor(),
                this.checkBoxGlassDrawHatch.IsChecked == true, blend);
        }

        private void GlassColorChangedChange(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetGlassBrush();
        }

        private void GlassChange(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetGlassBrush();
        }

        /// <summary>
        /// Toggling the hatch check box rebuilds the glass brush, the same as a color or blend
        /// edit.
        /// </summary>
        private void CheckBoxGlassDrawHatchChange(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetGlassBrush();
        }
        #endregion
        
        /// <summary>
        /// Rebuilds the solid brush whenever the color changes outside a Lock, and replaces the
        /// current brush.
        /// </summary>
        private void ColotBtnSolidSelectedBrushChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) 
                return;

            this.SetSolidBrush();
        }
        #endregion
    }
}
