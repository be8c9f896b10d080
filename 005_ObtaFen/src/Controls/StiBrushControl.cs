/*
 * Lets the user choose one of six brush kinds (empty, solid, hatch, gradient, glare, glass) and
 * edit its settings, keeping the result in a single StiBrush field. Assigning Brush copies an
 * existing brush into the type buttons and editors. Each button or editor change rebuilds the
 * brush from the current editor values, redraws the six preview images and raises BrushChanged.
 * Three flags share that work: Lock stops the change handlers while code writes into editors,
 * createNewBrush stops a button toggle from replacing a brush being loaded, and isInit keeps
 * BrushChanged quiet while Brush is assigned.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    public partial class StiBrushControl : UserControl
    {
        /// <summary>
        /// Everything here runs with Lock held, so the handlers do not build brushes from
        /// half-initialised editors.
        /// </summary>
        public StiBrushControl()
        {
            Lock = true;

            this.InitializeComponent();

            // In design mode the constructor returns with Lock still true, so all Lock-guarded
            // handlers stay inert in the designer.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // From here on, OnBrushChanged raises BrushChanged; only the Brush setter turns it off
            // again, and only briefly.
            this.isInit = true;
            // These defaults equal the fallbacks in GetGlareBrush and GetGlassBrush, and ToString
            // uses the current culture that float.TryParse also reads.
            this.textBoxGlareFocus.Text = 0.5f.ToString();
            this.textBoxGlassBlend.Text = 0.2f.ToString();
            this.Localize();
            // The hatch combo starts with one item instead of the whole enum;
            // ComboBoxHatchStyleDropDownOpened fills in the full list the first time it is opened.
            this.FillOnlyCurrentValue(this.comboBoxHatchStyle, HatchStyle.BackwardDiagonal);
            this.comboBoxHatchStyle.DropDownOpened += this.ComboBoxHatchStyleDropDownOpened;

            Lock = false;

            // Previews are drawn on Loaded, when the editors hold their starting values, and
            // redrawn on every later OnBrushChanged.
            this.Loaded += this.PropertyGridBrushControl_Loaded;
        }

        /// <summary>
        /// While true, every editor change handler and Buttons_CheckedUnchecked return without
        /// building a brush.
        /// </summary>
        private bool Lock;

        /// <summary>
        /// While false, checking a type button only switches visible panels and previews and keeps
        /// the current brush object; SetBrush clears it so loading a brush does not replace it with
        /// one built from stale editor values.
        /// </summary>
        private bool createNewBrush = true;
        /// <summary>
        /// Gates the BrushChanged event; it is false only inside the Brush setter.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Stays null until Brush is assigned or the user checks a type button.
        /// </summary>
        private StiBrush brush;

        /// <summary>
        /// Assigning a brush updates the editors without raising BrushChanged, because isInit is
        /// false during SetBrush.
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
                // Later edits made by the user raise BrushChanged again.
                this.isInit = true;
            }
        }

        /// <summary>
        /// Checks the matching type button first, then copies the brush's values into that type's
        /// editors under Lock. A null brush or an unlisted type changes nothing, and brush keeps
        /// the assigned value.
        /// </summary>
        private void SetBrush()
        {
            // Checking a button below can run Buttons_CheckedUnchecked; with this flag false that
            // handler only switches panels and calls OnBrushChanged (which, with isInit false,
            // just redraws previews) and leaves this.brush alone.
            createNewBrush = false;

            // Each button is checked before Lock is set, so the toggle handler still runs; the
            // editors are filled afterwards under Lock so their change handlers do not rebuild the
            // brush.
            if (this.brush is StiEmptyBrush)
            {
                this.buttonEmpty.IsChecked = true;
                createNewBrush = true;
            }
            else if (this.brush is StiSolidBrush)
            {
                this.buttonSolid.IsChecked = true;

                StiSolidBrush stiSolidBrush = (StiSolidBrush)this.brush;
                Lock = true;
                colotBtnSolid.SelectedColor = stiSolidBrush.Color.ToWpfColor();
                Lock = false;
                createNewBrush = true;
            }
            else if (this.brush is StiGradientBrush)
            {
                this.buttonGradient.IsChecked = true;

                StiGradientBrush stiBrGradient = (StiGradientBrush)this.brush;
                Lock = true;
                this.colorBrGradientStartColor.SelectedColor = stiBrGradient.StartColor.ToWpfColor();
                this.colorBrGradientEndColor.SelectedColor = stiBrGradient.EndColor.ToWpfColor();
                this.textBoxGradientAngle.Text = stiBrGradient.Angle.ToString();
                Lock = false;
                createNewBrush = true;
            }
            else if (this.brush is StiHatchBrush)
            {
                this.buttonHatch.IsChecked = true;

                StiHatchBrush stiBrHatch = (StiHatchBrush)this.brush;
                Lock = true;
                // FillOnlyCurrentValue selects index 0, so the list must be emptied first or an
                // old item would stay selected.
                this.comboBoxHatchStyle.Items.Clear();
                this.FillOnlyCurrentValue(this.comboBoxHatchStyle, stiBrHatch.Style);
                // Detaching before attaching leaves exactly one subscription, whether or not the
                // one-shot handler has already removed itself, so the next opening refills the
                // full list again.
                this.comboBoxHatchStyle.DropDownOpened -= this.ComboBoxHatchStyleDropDownOpened;
                this.comboBoxHatchStyle.DropDownOpened += this.ComboBoxHatchStyleDropDownOpened;
                colotBtnHatchForeColor.SelectedColor = stiBrHatch.ForeColor.ToWpfColor();
                colotBtnHatchBackColor.SelectedColor = stiBrHatch.BackColor.ToWpfColor();
                Lock = false;
                createNewBrush = true;
            }
            else if (this.brush is StiGlareBrush)
            {
                this.buttonGlare.IsChecked = true;

                StiGlareBrush stiGlareBrush = (StiGlareBrush)this.brush;
                Lock = true;
                this.textBoxGlareAngle.Text = stiGlareBrush.Angle.ToString();
                this.colorBtGlareStartColor.SelectedColor = stiGlareBrush.StartColor.ToWpfColor();
                this.colorBtGlareEndColor.SelectedColor = stiGlareBrush.EndColor.ToWpfColor();
                // Focus and Scale are written back as text and are parsed again, with range
                // checks, when GetGlareBrush next rebuilds the brush.
                this.textBoxGlareFocus.Text = stiGlareBrush.Focus.ToString();
                this.textBoxGlareScale.Text = stiGlareBrush.Scale.ToString();
                Lock = false;
                createNewBrush = true;
            }
            else if (this.brush is StiGlassBrush)
            {
                this.buttonGlass.IsChecked = true;

                StiGlassBrush stiGlassBrush = (StiGlassBrush)this.brush;
                Lock = true;
                colorBtGlassColor.SelectedColor = stiGlassBrush.Color.ToWpfColor();
                this.textBoxGlassBlend.Text = stiGlassBrush.Blend.ToString();
                this.checkBoxGlassDrawHatch.IsChecked = stiGlassBrush.DrawHatch;
                Lock = false;
                createNewBrush = true;
            }

            // Restored on every path, including a null or unlisted brush that matched no branch.
            createNewBrush = true;
        }

        /// <summary>
        /// Rebuilds comboBox with one item per constant field of type, and selects the item whose
        /// value equals selectedType. For an enum, each member is a literal field, so a HatchStyle
        /// argument lists every hatch style.
        /// </summary>
        private void FillValues(StiComboBox comboBox, Type type, object selectedType)
        {
            comboBox.Items.Clear();

            // Only constant fields are taken; for an enum this skips its non-constant instance
            // field.
            var fields = type.GetFields().Where((field) => { return field.IsLiteral; });
            foreach (var field in fields)
            {
                // The fields are static, so the object passed to GetValue is not used as an
                // instance.
                var value = field.GetValue(type);

                // The localization key joins the type name and the member name, e.g. HatchStyle
                // and BackwardDiagonal give "HatchStyleBackwardDiagonal"; without a translation
                // the plain name is shown.
                var enumValue = StiLocalization.GetEnumValue(type.Name + value);
                if (enumValue == null) enumValue = value.ToString();

                var comboBoxItem = new StiComboBoxItem { Content = enumValue, Tag = value };
                comboBox.Items.Add(comboBoxItem);

                // If several fields hold the same value, the last one added stays selected.
                if (value.Equals(selectedType))
                {
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
            }

            // When nothing matched, the value is appended as a raw item and selected, so the old
            // choice is never lost.
            if (comboBox.SelectedIndex == -1)
            {
                var comboBoxItem = new StiComboBoxItem { Content = selectedType, Tag = selectedType };
                comboBox.Items.Add(comboBoxItem);
                comboBox.SelectedIndex = comboBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// Adds a single item for value and selects index 0. Callers must pass an empty combo box.
        /// </summary>
        private void FillOnlyCurrentValue(StiComboBox comboBox, object value)
        {
            var type = value.GetType();
            var enumType = StiLocalization.GetEnumValue(type.Name + value);
            if (enumType == null) enumType = value.ToString();

            var comboBoxItem = new StiComboBoxItem { Tag = value, Content = enumType };
            comboBox.Items.Add(comboBoxItem);

            // Selecting it can raise the combo's selection event, so callers hold Lock.
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds each preview from the current editor values, not from this.brush, so every button
        /// shows what picking that kind would give.
        /// </summary>
        private void RefreshBrushes()
        {
            // Bitmaps are rendered at the screen scale but shown at 32×24 with Uniform stretch; at
            // factor 1.5 the bitmap is 48×36 pixels inside a 32×24 image.
            int width = (int)(32 * StiScaleUI.Factor);
            int height = (int)(24 * StiScaleUI.Factor);
            buttonEmpty.Content = new Image { Width = 32, Height = 24, Stretch = System.Windows.Media.Stretch.Uniform, Source = StiWpfControlsImageHelper.GetImageSource(new StiEmptyBrush().GetImage(width, height)) };
            buttonSolid.Content = new Image { Width = 32, Height = 24, Stretch = System.Windows.Media.Stretch.Uniform, Source = StiWpfControlsImageHelper.GetImageSource(GetSolidBrush().GetImage(width, height)) };
            buttonHatch.Content = new Image { Width = 32, Height = 24, Stretch = System.Windows.Media.Stretch.Uniform, Source = StiWpfControlsImageHelper.GetImageSource(GetHatchBrush().GetImage(width, height)) };
            buttonGradient.Content = new Image { Width = 32, Height = 24, Stretch = System.Windows.Media.Stretch.Uniform, Source = StiWpfControlsImageHelper.GetImageSource(GetGradientBrush().GetImage(width, height)) };
            buttonGlare.Content = new Image { Width = 32, Height = 24, Stretch = System.Windows.Media.Stretch.Uniform, Source = StiWpfControlsImageHelper.GetImageSource(GetGlareBrush().GetImage(width, height)) };
            buttonGlass.Content = new Image { Width = 32, Height = 24, Stretch = System.Windows.Media.Stretch.Uniform, Source = StiWpfControlsImageHelper.GetImageSource(GetGlassBrush().GetImage(width, height)) };
        }

        /// <summary>
        /// Labels shared by several panels get the same text; the colon is stripped from each text
        /// except the DrawHatch check box caption.
        /// </summary>
        private void Localize()
        {
            var colorLocalize = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
            labelSolidColor.Text = colorLocalize;
            labelGlassColor.Text = colorLocalize;

            var angleLocalize = StiLocalization.Get("PropertyMain", "Angle").Replace(":", "");
            labelLGAngle.Text = angleLocalize;
            labelGlareAngle.Text = angleLocalize;

            var startColorLocalize = StiLocalization.Get("PropertyMain", "StartColor").Replace(":", "");
            labelLGStartColor.Text = startColorLocalize;
            labelGlareStartColor.Text = startColorLocalize;

            var endColorLocalize = StiLocalization.Get("PropertyMain", "EndColor").Replace(":", "");
            labelLGEndColor.Text = endColorLocalize;
            labelGlareEndColor.Text = endColorLocalize;


            labelHatchForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor").Replace(":", "");
            labelHatchBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor").Replace(":", "");
            labelHatchStyle.Text = StiLocalization.Get("PropertyMain", "Style").Replace(":", "");

            labelGlareFocus.Text = StiLocalization.Get("PropertyMain", "Focus").Replace(":", "");
            labelGlareScale.Text = StiLocalization.Get("PropertyMain", "Scale").Replace(":", "");

            labelBlend.Text = StiLocalization.Get("PropertyMain", "Blend").Replace(":", "");
            checkBoxGlassDrawHatch.Content = StiLocalization.Get("PropertyMain", "DrawHatch");
        }

        /// <summary>
        /// Raised after each user-driven change to the brush, but not while Brush is being
        /// assigned.
        /// </summary>
        public event RoutedEventHandler BrushChanged;

        /// <summary>
        /// Previews are redrawn in every case; only the event depends on isInit.
        /// </summary>
        private void OnBrushChanged()
        {
            RefreshBrushes();

            if (!isInit) return;
            BrushChanged?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Draws the previews once the control is loaded.
        /// </summary>
        private void PropertyGridBrushControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshBrushes();
        }

        /// <summary>
        /// Runs once per loaded style: the handler removes itself, then replaces the single item
        /// with the full enum list. Lock stops the selection changes during refilling from
        /// building a hatch brush.
        /// </summary>
        private void ComboBoxHatchStyleDropDownOpened(object sender, EventArgs e)
        {
            // Detaching first means opening the list again does not rebuild it until SetBrush
            // attaches the handler again.
            this.comboBoxHatchStyle.DropDownOpened -= this.ComboBoxHatchStyleDropDownOpened;
            Lock = true;
            // The style selected before the list was filled stays selected.
            this.FillValues(comboBoxHatchStyle, typeof(HatchStyle), ((ComboBoxItem)comboBoxHatchStyle.SelectedItem).Tag);
            Lock = false;
        }

        /// <summary>
        /// Rebuilds the solid brush when its colour changes, unless code is writing the colour
        /// under Lock.
        /// </summary>
        private void ColotBtnSolidSelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetSolidBrush();
            }
        }

        /// <summary>
        /// Makes the checked button exclusive, shows only its settings panel and, when
        /// createNewBrush is true, builds a new brush of that kind from the editor values.
        /// </summary>
        private void Buttons_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var button = (ToggleButton)sender;
            // Unchecked events are ignored, so clearing the other buttons below does nothing here.
            if (Lock || button.IsChecked == false) return;

            // Held while the other buttons are unchecked, so no nested toggle handling happens.
            Lock = true;

            if (sender == this.buttonEmpty)
            {
                this.buttonSolid.IsChecked = false;
                this.buttonHatch.IsChecked = false;
                this.buttonGradient.IsChecked = false;
                this.buttonGlass.IsChecked = false;
                this.buttonGlare.IsChecked = false;

                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                
                // An empty brush has no settings, so it is created here and handled by the shared
                // OnBrushChanged call below.
                if (createNewBrush) brush = new StiEmptyBrush();
            }
            else if (sender == this.buttonSolid)
            {
                this.buttonEmpty.IsChecked = false;
                this.buttonGradient.IsChecked = false;
                this.buttonHatch.IsChecked = false;
                this.buttonGlare.IsChecked = false;
                this.buttonGlass.IsChecked = false;

                this.gridSolid.Visibility = Visibility.Visible;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;

                // Set*Brush already calls OnBrushChanged, so the branch returns early to avoid a
                // second call; Lock must be released before returning.
                if (createNewBrush)
                {
                    this.SetSolidBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.buttonHatch)
            {
                this.buttonEmpty.IsChecked = false;
                this.buttonSolid.IsChecked = false;
                this.buttonGradient.IsChecked = false;
                this.buttonGlare.IsChecked = false;
                this.buttonGlass.IsChecked = false;

                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Visible;

                if (createNewBrush)
                {
                    this.SetHatchBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.buttonGradient)
            {
                this.buttonEmpty.IsChecked = false;
                this.buttonSolid.IsChecked = false;
                this.buttonHatch.IsChecked = false;
                this.buttonGlare.IsChecked = false;
                this.buttonGlass.IsChecked = false;

                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Visible;

                if (createNewBrush)
                {
                    this.SetGradientBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.buttonGlare)
            {
                this.buttonEmpty.IsChecked = false;
                this.buttonSolid.IsChecked = false;
                this.buttonHatch.IsChecked = false;
                this.buttonGlass.IsChecked = false;
                this.buttonGradient.IsChecked = false;

                this.gridGlare.Visibility = Visibility.Visible;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;

                if (createNewBrush)
                {
                    this.SetGlareBrush();
                    Lock = false;
                    return;
                }
            }
            else if (sender == this.buttonGlass)
            {
                this.buttonEmpty.IsChecked = false;
                this.buttonSolid.IsChecked = false;
                this.buttonHatch.IsChecked = false;
                this.buttonGlare.IsChecked = false;
                this.buttonGradient.IsChecked = false;

                this.gridGlass.Visibility = Visibility.Visible;
                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;

                if (createNewBrush)
                {
                    this.SetGlassBrush();
                    Lock = false;
                    return;
                }
            }

            // Reached for the empty button, or when createNewBrush is false (loading a brush), so
            // previews are still refreshed.
            this.OnBrushChanged();
            Lock = false;
        }

        /// <summary>
        /// Each Set*Brush replaces this.brush with a fresh object built from the editors and
        /// announces the change.
        /// </summary>
        private void SetSolidBrush()
        {
            this.brush = GetSolidBrush();
            this.OnBrushChanged();
        }

        private StiSolidBrush GetSolidBrush()
        {
            return new StiSolidBrush(this.colotBtnSolid.SelectedColor.ToNetColor());
        }

        private void SetHatchBrush()
        {
            this.brush = this.GetHatchBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Falls back to DashedHorizontal when nothing is selected or the selected item's Tag is
        /// not a HatchStyle.
        /// </summary>
        private StiHatchBrush GetHatchBrush()
        {
            var hatchStyle = (comboBoxHatchStyle.SelectedItem != null) && (((ComboBoxItem)comboBoxHatchStyle.SelectedItem).Tag is HatchStyle) ? (HatchStyle)((ComboBoxItem)comboBoxHatchStyle.SelectedItem).Tag : HatchStyle.DashedHorizontal;
            return new StiHatchBrush(hatchStyle, colotBtnHatchForeColor.SelectedColor.ToNetColor(), colotBtnHatchBackColor.SelectedColor.ToNetColor());
        }

        /// <summary>
        /// Rebuilds the hatch brush, keeping the current style, when a colour changes outside Lock.
        /// </summary>
        private void ColotBtnHatchForeColorBrushChanged(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetHatchBrush();
            }
        }

        private void CbHatchStyleSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetHatchBrush();
            }
        }

        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// An unparsable angle gives 0, because TryParse sets the out value to 0 on failure, and
        /// the text box is reset to match; e.g. "abc" becomes 0.
        /// </summary>
        private StiGradientBrush GetGradientBrush()
        {
            double angle;
            if (!double.TryParse(this.textBoxGradientAngle.Text, out angle)) this.textBoxGradientAngle.Text = "0";
            return new StiGradientBrush(this.colorBrGradientStartColor.SelectedColor.ToNetColor(), this.colorBrGradientEndColor.SelectedColor.ToNetColor(), angle);
        }

        /// <summary>
        /// Rebuilds the gradient from the editors, except while Lock is held.
        /// </summary>
        private void LinearGradientLostFocusChange(object sender, EventArgs e)
        {
            if (!Lock)
            {
                this.SetGradientBrush();
            }
        }

        private void LinearGradientChange(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetGradientBrush();
            }
        }

        private void SetGlareBrush()
        {
            this.brush = this.GetGlareBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Any field that fails to parse or is out of range is replaced, in both the brush and its
        /// text box, by a default.
        /// </summary>
        private StiGlareBrush GetGlareBrush()
        {
            double angle;
            if (!double.TryParse(this.textBoxGlareAngle.Text, out angle))
            {
                this.textBoxGlareAngle.Text = "0";
            }

            float focus;
            // Focus must lie in 0..1; "1.5" or "x" become 0.5.
            if (!float.TryParse(this.textBoxGlareFocus.Text, out focus) || focus < 0 || focus > 1)
            {
                this.textBoxGlareFocus.Text = 0.5f.ToString();
                focus = 0.5f;
            }

            float scale;
            // Scale must lie in 0..1 and falls back to 1, which also covers an empty scale box
            // that was never filled.
            if (!float.TryParse(this.textBoxGlareScale.Text, out scale) || scale < 0 || scale > 1)
            {
                this.textBoxGlareScale.Text = "1";
                scale = 1;
            }

            return new StiGlareBrush(this.colorBtGlareStartColor.SelectedColor.ToNetColor(), this.colorBtGlareEndColor.SelectedColor.ToNetColor(), angle, focus, scale);
        }

        private void GlareSelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetGlareBrush();
            }
        }

        private void GlareColorChange(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetGlareBrush();
            }
        }

        private void SetGlassBrush()
        {
            this.brush = this.GetGlassBrush();
            this.OnBrushChanged();
        }

        /// <summary>
        /// Blend must lie in 0..1 and falls back to 0.2, e.g. "-1" becomes 0.2.
        /// </summary>
        private StiGlassBrush GetGlassBrush()
        {
            float blend;
            if (!float.TryParse(this.textBoxGlassBlend.Text, out blend) || blend < 0 || blend > 1)
            {
                this.textBoxGlassBlend.Text = 0.2f.ToString();
                blend = 0.2f;
            }

            // An indeterminate check box counts as no hatch.
            return new StiGlassBrush(this.colorBtGlassColor.SelectedColor.ToNetColor(), this.checkBoxGlassDrawHatch.IsChecked.GetValueOrDefault(), blend);
        }

        /// <summary>
        /// Rebuilds the glass brush from all its editors when the colour or the blend text changes
        /// outside Lock.
        /// </summary>
        private void GlassColorChangedChange(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetGlassBrush();
            }
        }

        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetGlassBrush();
            }
        }

        /// <summary>
        /// Toggling DrawHatch also rebuilds the glass brush, with the blend checked again.
        /// </summary>
        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (!Lock)
            {
                this.SetGlassBrush();
            }
        }
    }
}
