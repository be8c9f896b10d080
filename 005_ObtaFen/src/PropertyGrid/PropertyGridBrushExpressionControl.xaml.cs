/*
 * Edits a report brush, or an expression that stands in for one, inside the property grid. Six
 * toggle buttons pick Empty, Solid, Hatch, Gradient, Glare or Glass, and a seventh switches to
 * expression mode; picking one shows its panel and hides the others. Each editor change rebuilds
 * the brush through a matching Set…Brush/Get…Brush pair and raises BrushChanged. Loading goes the
 * other way, through the Brush setter and SetBrush, with Lock, createNewBrush and isInit held so
 * the editors' own events neither rebuild the brush nor notify listeners. The expression path
 * opens a modal text editor and raises ExpressionChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Interaction logic for PropertyGridBrushExpressionControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    sealed partial class PropertyGridBrushExpressionControl : UserControl
    {
        private bool Lock = true;//Если этот признак = true, то обработка событий не происходит.
        private bool createNewBrush = true; //Признак того, что нужно создавать новую кисть, а не присваивать свойству тэга.        
        /// <summary>
        /// Gates OnBrushChanged and OnExpressionChanged. It is cleared only while the Brush setter
        /// loads a brush, and it stays false if the constructor returns early in design mode, so no
        /// events are raised there.
        /// </summary>
        private bool isInit = false;

        private StiPropertyGrid propertyGrid;
        private StiBrush brush = null;        

        /// <summary>
        /// Конструктор.
        /// </summary>        
        public PropertyGridBrushExpressionControl(StiPropertyGrid propertyGrid, bool isExpressionSpecified, string currentExpression, StiBrush brush)
        {
            // Held true until the editors are set up, so change handlers fired by
            // InitializeComponent and by the first text assignments do nothing.
            this.Lock = true;

            this.InitializeComponent();

            // In design mode the control keeps Lock true and isInit false, so every handler and
            // event stays inert.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.isInit = true;
            this.propertyGrid = propertyGrid;

            // Default glare focus and glass blend, formatted in the current culture so the later
            // TryParse calls read them back. They match the fallbacks in GetGlareBrush and
            // GetGlassBrush.
            this.tbGlareFocus.Text = 0.5f.ToString();
            this.tbGlassBlend.Text = 0.2f.ToString();

            this.Localize();

            // All five layout columns get the same fixed width of 100 pixels.
            GridLength gr = new GridLength(100, GridUnitType.Pixel);
            this.column1.Width = gr;
            this.column2.Width = gr;
            this.column3.Width = gr;
            this.column4.Width = gr;
            this.column5.Width = gr;

            //Fill hatch styles
            StiEnumHelper.FillOnlyCurrentValue(this.cbHatchStyle, System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, new DelegateGetComboBoxItem(StiEnumHelper.GetPropertyGridComboBoxItem));
            // The combo box starts with BackwardDiagonal as its only entry; this handler fills the
            // full HatchStyle list the first time the drop-down opens.
            this.cbHatchStyle.DropDownOpened += new EventHandler(cbHatchStyle_DropDownOpened);

            // Unlocked before the brush is loaded, so the type button's checked handler runs and
            // switches to the matching panel.
            this.Lock = false;

            // Expression is set first because the toggle handler reads it. With no expression, the
            // brush goes through the Brush setter, which checks its type button. Otherwise the
            // brush is only stored and the expression button is checked; its handler shows the
            // expression panel with the edit caption and, since createNewBrush is still true,
            // returns without raising BrushChanged.
            this.Expression = currentExpression;
            if (string.IsNullOrEmpty(currentExpression)) this.Brush = brush;
            else {
                this.brush = brush;
                this.labelExpression.Text = currentExpression;
                this.buttonExpression.IsChecked = true;
            }

            // Preview images are drawn once the control has loaded.
            this.Loaded += new RoutedEventHandler(PropertyGridBrushControl_Loaded);
        }      

        /// <summary>
        /// Raised after an edit replaces this.brush, or at the end of a toggle that built no brush
        /// inline. It stays silent while the Brush setter runs.
        /// </summary>
        public event RoutedEventHandler BrushChanged;

        /// <summary>
        /// Raised after the expression editor dialog closes, whether or not it was accepted.
        /// </summary>
        public event RoutedEventHandler ExpressionChanged;

        private void OnBrushChanged()
        {
            if (!isInit) return;

            if (this.BrushChanged != null)
                this.BrushChanged(this, new RoutedEventArgs());
        }
        
        private void OnExpressionChanged()
        {
            if (!isInit) return;

            if (this.ExpressionChanged != null)
                this.ExpressionChanged(this, new RoutedEventArgs());
        }        

        /// <summary>
        /// Возвращает или устанавливает кисть.
        /// </summary>
        public StiBrush Brush
        {
            get { return this.brush; }
            set
            {
                // isInit is cleared around SetBrush, so the OnBrushChanged call reached through
                // the toggle handler stays silent for a brush assigned from outside.
                this.brush = value;
                this.isInit = false;
                this.SetBrush();
                this.isInit = true;
            }
        }

        /// <summary>
        /// Set by the constructor and by the expression dialog. Every toggle except the expression
        /// button resets it to null.
        /// </summary>
        public string Expression {
            get; 
            private set;
        }

        /// <summary>
        /// Caption for the expression button once an expression exists; LocInsertExpression is used
        /// while it is empty.
        /// </summary>
        private string LocEditExpression
        {
            get {
                return Loc.Get("Dashboard", "EditExpression");
            }
        }

        private string LocInsertExpression {
            get {
                return Loc.Get("FormRichTextEditor", "Insert");
            }
        }

        /// <summary>
        /// The glass and glare labels copy texts already fetched for the solid and gradient labels,
        /// so each copy must run after its source.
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

            this.buttonExpression.Content = Loc.GetMain("Expression");
        }

        /// <summary>
        /// Loads this.brush into the matching editors and checks its type button. The type checks
        /// run in a fixed order and the first match wins; a null or unknown brush checks nothing.
        /// Hatch style is loaded as the combo box's only entry; the full list follows on the next
        /// drop-down.
        /// </summary>
        private void SetBrush()
        {            
            // Cleared before a type button is checked, so the toggle handler switches panels but
            // keeps this.brush instead of rebuilding it from the editors' old values. It is set
            // back to true on every exit.
            this.createNewBrush = false;

            var brush = this.brush as StiEmptyBrush;
            if (brush != null)
            {
                this.btEmpty.IsChecked = true;
                this.createNewBrush = true;
                return;
            }

            var brush1 = this.brush as StiSolidBrush;
            if (brush1 != null)
            {
                // Checked while Lock is still false, so buttonsCheckedUnchecked runs and switches
                // panels. Lock is then set so that filling the pickers does not fire their rebuild
                // handlers.
                this.btSolid.IsChecked = true;

                this.Lock = true;
                this.colotBtnSolid.SelectedBrush = new SolidColorBrush(brush1.Color.ToWpfColor());
                this.Lock = false;

                this.createNewBrush = true;
                return;
            }

            var brush2 = this.brush as StiGradientBrush;
            if (brush2 != null)
            {
                this.btGradient.IsChecked = true;

                this.Lock = true;
                this.colorBrGradientStartColor.SelectedBrush = new SolidColorBrush(brush2.StartColor.ToWpfColor());
                this.colorBrGradientEndColor.SelectedBrush = new SolidColorBrush(brush2.EndColor.ToWpfColor());
                // The angle is written with the current culture, the same culture GetGradientBrush
                // parses with.
                this.tbGradientAngle.Text = brush2.Angle.ToString();
                this.Lock = false;

                this.createNewBrush = true;
                return;
            }

            var brush3 = this.brush as StiHatchBrush;
            if (brush3 != null)
            {
                this.btHatch.IsChecked = true;

                this.Lock = true;
                this.colotBtnHatchForeColor.SelectedBrush = new SolidColorBrush(brush3.ForeColor.ToWpfColor());                
                this.colotBtnHatchBackColor.SelectedBrush = new SolidColorBrush(brush3.BackColor.ToWpfColor());                
                // The list is cut back to the loaded style alone, so the next drop-down refills it
                // around that style.
                this.cbHatchStyle.Items.Clear();
                StiEnumHelper.FillOnlyCurrentValue(this.cbHatchStyle, brush3.Style, new DelegateGetComboBoxItem(StiEnumHelper.GetPropertyGridComboBoxItem));
                // Removing before adding leaves exactly one subscription, whether or not an
                // earlier opening already consumed the previous one.
                this.cbHatchStyle.DropDownOpened -= new EventHandler(cbHatchStyle_DropDownOpened);
                this.cbHatchStyle.DropDownOpened += new EventHandler(cbHatchStyle_DropDownOpened);
                this.Lock = false;

                this.createNewBrush = true;
                return;
            }

            var brush4 = this.brush as StiGlareBrush;
            if (brush4 != null)
            {
                this.btGlare.IsChecked = true;

                this.Lock = true;
                this.tbGlareAngle.Text = brush4.Angle.ToString();
                this.colorBtGlareStartColor.SelectedBrush = new SolidColorBrush(brush4.StartColor.ToWpfColor());
                this.colorBtGlareEndColor.SelectedBrush = new SolidColorBrush(brush4.EndColor.ToWpfColor());
                this.tbGlareFocus.Text = brush4.Focus.ToString();
                this.tbGlareScale.Text = brush4.Scale.ToString();
                this.Lock = false;

                this.createNewBrush = true;
                return;
            }

            // Glass is the last type tried, so it needs no return; it and an unknown brush both
            // reach the shared reset below.
            var brush5 = this.brush as StiGlassBrush;
            if (brush5 != null)
            {
                this.btGlass.IsChecked = true;

                this.Lock = true;
                this.colorBtGlassColor.SelectedBrush = new SolidColorBrush(brush5.Color.ToWpfColor());
                this.tbGlassBlend.Text = brush5.Blend.ToString();
                this.checkBoxGlassDrawHatch.IsChecked = brush5.DrawHatch;
                this.Lock = false;
            }

            this.createNewBrush = true;
        }
        
        /// <summary>
        /// Draws a preview for each type button through the same Get…Brush methods used for real
        /// edits, so the previews show the current editor values. The size is StiScale.XXI(20) by
        /// StiScale.YYI(10). The Get calls can rewrite invalid angle, focus, scale or blend text
        /// back to defaults.
        /// </summary>
        private void RefreshBrushes()
        {
            int imageWidth = StiScale.XXI(20);
            int imageHeight = StiScale.YYI(10);
            this.imageEmpty.Source = StiWpfImageHelper.GetImageSource(new StiEmptyBrush().GetImage(imageWidth, imageHeight));
            this.imageSolid.Source = StiWpfImageHelper.GetImageSource(this.GetSolidBrush().GetImage(imageWidth, imageHeight));
            this.imageHatchBrush.Source = StiWpfImageHelper.GetImageSource(this.GetHatchBrush().GetImage(imageWidth, imageHeight));
            this.imageGradient.Source = StiWpfImageHelper.GetImageSource(this.GetGradientBrush().GetImage(imageWidth, imageHeight));
            this.imageGlare.Source = StiWpfImageHelper.GetImageSource(this.GetGlareBrush().GetImage(imageWidth, imageHeight));
            this.imageGlass.Source = StiWpfImageHelper.GetImageSource(this.GetGlassBrush().GetImage(imageWidth, imageHeight));
        }

        private void PropertyGridBrushControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshBrushes();
        }

        /// <summary>
        /// Fills the full style list only once per loaded style, which stays selected; the handler
        /// removes itself so later openings keep the list and selection. Locked so the refill does
        /// not rebuild the hatch brush.
        /// </summary>
        private void cbHatchStyle_DropDownOpened(object sender, EventArgs e)
        {
            this.cbHatchStyle.DropDownOpened -= new EventHandler(cbHatchStyle_DropDownOpened);
            this.Lock = true;
            // The current selection's Tag is passed so the refilled list keeps that style
            // selected, and Lock keeps the resulting SelectionChanged from rebuilding the brush.
            StiEnumHelper.FillValues(this.cbHatchStyle, typeof(System.Drawing.Drawing2D.HatchStyle), ((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag, new DelegateGetComboBoxItem(StiEnumHelper.GetPropertyGridComboBoxItem));
            this.Lock = false;
        }      
        
        /// <summary>
        /// Makes the seven toggle buttons act as one radio group and switches the visible panel.
        /// All the unchecking happens under Lock, so the Unchecked events it causes are ignored.
        /// When createNewBrush is true, a type button builds its brush via Set…Brush, which raises
        /// BrushChanged itself, and returns. When it is false (inside SetBrush), the handler falls
        /// through to OnBrushChanged, which isInit keeps silent.
        /// </summary>
        private void buttonsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var but = (ToggleButton)sender;
            // Any unchecking, or any event while locked, returns here. For example, btSolid being
            // unchecked because btHatch was checked does nothing.
            if (this.Lock || but.IsChecked == false) return;

            this.Lock = true;

            if (sender == this.btEmpty)
            {
                this.btSolid.IsChecked = false;
                this.btHatch.IsChecked = false;
                this.btGradient.IsChecked = false;
                this.btGlass.IsChecked = false;
                this.btGlare.IsChecked = false;
                this.buttonExpression.IsChecked = false;

                this.gridGlare.Visibility = Visibility.Collapsed;
                this.gridSolid.Visibility = Visibility.Collapsed;
                this.gridHatch.Visibility = Visibility.Collapsed;
                this.gridGlass.Visibility = Visibility.Collapsed;
                this.gridLinearGradient.Visibility = Visibility.Collapsed;
                this.gridExpression.Visibility = Visibility.Collapsed;
                // Choosing a concrete type leaves expression mode, so the stored expression is
                // dropped.
                Expression = null;

                // Empty builds its brush inline and then falls through to the common
                // OnBrushChanged at the end.
                if (this.createNewBrush) this.brush = new StiEmptyBrush();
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

                // Set…Brush has already raised BrushChanged, so the common tail is skipped to
                // avoid a second event. Lock must still be released before returning.
                if (this.createNewBrush)
                {
                    this.SetSolidBrush();
                    //Выйти отсюда без обработки.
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
                    //Выйти отсюда без обработки.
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
                    //Выйти отсюда без обработки.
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
                    //Выйти отсюда без обработки.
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
                    //Выйти отсюда без обработки.
                    this.Lock = false;
                    return;
                }
            }
            else if (sender == this.buttonExpression) {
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

                // The button caption and the label show whether an expression already exists:
                // Insert with a hidden label, or Edit with the expression text.
                if (string.IsNullOrEmpty(this.Expression)) {
                    buttonEditExpression.Content = LocInsertExpression;
                    labelExpression.Visibility = Visibility.Collapsed;
                }
                else {
                    buttonEditExpression.Content = LocEditExpression;
                    labelExpression.Text = this.Expression;
                    labelExpression.Visibility = Visibility.Visible;
                }

                // With createNewBrush true, checking the expression button keeps this.brush as it
                // is and raises no BrushChanged.
                if (this.createNewBrush) {
                    this.Lock = false;
                    return;
                }
            }

            // Reached for Empty, and for any toggle while createNewBrush is false.
            this.OnBrushChanged();
            this.Lock = false;
        }

        private void SetSolidBrush()
        {
            this.brush = this.GetSolidBrush();
            this.OnBrushChanged();
        }

        private StiSolidBrush GetSolidBrush()
        {
            // The WPF colour chosen in the picker is converted with ToNetColor for the
            // StiSolidBrush constructor.
            return new StiSolidBrush(this.colotBtnSolid.SelectedBrush.Color.ToNetColor ());
        }

        private void colotBtnSolid_BrushChanged(object sender, StiColorChangedEventArgs e)
        {
            // Ignored while SetBrush or another locked step is writing the picker.
            if (!Lock) this.SetSolidBrush();
        }        
        
        private void SetHatchBrush()
        {
            this.brush = this.GetHatchBrush();
            this.OnBrushChanged();
        }

        private StiHatchBrush GetHatchBrush()
        {
            // Falls back to DashedHorizontal when nothing is selected or the selected item's Tag
            // is not a HatchStyle.
            var hatchStyle = this.cbHatchStyle.SelectedItem != null && ((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag is System.Drawing.Drawing2D.HatchStyle ? (System.Drawing.Drawing2D.HatchStyle)((ComboBoxItem)this.cbHatchStyle.SelectedItem).Tag : System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
            return new StiHatchBrush(hatchStyle, this.colotBtnHatchForeColor.SelectedBrush.Color.ToNetColor (), this.colotBtnHatchBackColor.SelectedBrush.Color.ToNetColor ());
        }

        private void colotBtnHatchForeColor_BrushChanged(object sender, StiColorChangedEventArgs e)
        {
            if (!Lock) this.SetHatchBrush();
        }

        private void cbHatchStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Lock) this.SetHatchBrush();
        }
       
        private void SetGradientBrush()
        {
            this.brush = this.GetGradientBrush();
            this.OnBrushChanged();
        }

        private StiGradientBrush GetGradientBrush()
        {
            double angle = 0;
            // TryParse leaves angle at 0 on failure, and the box is rewritten to "0". For example,
            // "abc" gives a 0-degree gradient. Parsing uses the current culture.
            if(!double.TryParse(this.tbGradientAngle.Text, out angle)) this.tbGradientAngle.Text = "0";
            return new StiGradientBrush(this.colorBrGradientStartColor.SelectedBrush.Color.ToNetColor (), this.colorBrGradientEndColor.SelectedBrush.Color.ToNetColor (), angle);            
        }

        /// <summary>
        /// Text edits are committed when the box loses focus, or on Return through
        /// OnGradientKeyDown.
        /// </summary>
        private void LinearGradientLostFocusChange(object sender, RoutedEventArgs e) 
        {
            if(!Lock) this.SetGradientBrush();
        }

        private void OnGradientKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return commits. It is marked handled, so routed handlers further along skip it.
            if (e.Key != Key.Return) return;
            e.Handled = true;            
            if (!Lock) this.SetGradientBrush();
        }

        private void LinearGradientChange(object sender, StiColorChangedEventArgs e) 
        {
            if(!Lock) this.SetGradientBrush();
        }
        
        private void SetGlareBrush()
        {
            this.brush = this.GetGlareBrush();
            this.OnBrushChanged();
        }

        private StiGlareBrush GetGlareBrush()
        {
            double angle = 0;
            if (!double.TryParse(this.tbGlareAngle.Text, out angle)) this.tbGlareAngle.Text = "0";
            float focus = 0.5f;
            // An unparsable focus, or one outside 0 to 1, falls back to 0.5 and the box is reset;
            // for example, "1.5" becomes 0.5.
            if (!float.TryParse(this.tbGlareFocus.Text, out focus) || focus < 0 || focus > 1)
            {
                this.tbGlareFocus.Text = 0.5f.ToString();
                focus = 0.5f;
            }
            float scale = 1f;
            // Scale follows the same rule as focus, with a fallback of 1; for example, "2" becomes
            // 1.
            if (!float.TryParse(this.tbGlareScale.Text, out scale) || scale < 0 || scale > 1)
            {
                this.tbGlareScale.Text = 1.ToString();
                scale = 1f;
            }
            // Angle, focus and scale have been checked above; only angle has no range limit.
            return new StiGlareBrush(this.colorBtGlareStartColor.SelectedBrush.Color.ToNetColor(), this.colorBtGlareEndColor.SelectedBrush.Color.ToNetColor(), angle, focus, scale);
        }

        private void GlareSelectedColorChanged(object sender, StiColorChangedEventArgs e)
        {
            if(!Lock) this.SetGlareBrush();
        }

        private void GlareColorChange(object sender, RoutedEventArgs e)
        {
            if(!Lock) this.SetGlareBrush();
        }

        private void OnGlareKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            e.Handled = true;
            if (!Lock) this.SetGlareBrush();
        }
       
        private void SetGlassBrush()
        {
            this.brush = this.GetGlassBrush();
            this.OnBrushChanged();
        }

        private StiGlassBrush GetGlassBrush()
        {            
            float blend = 0.2f;
            // Blend is held to 0 to 1 and falls back to 0.2, the same default the constructor
            // writes; for example, "-0.1" yields 0.2.
            if (!float.TryParse(this.tbGlassBlend.Text, out blend) || blend < 0 || blend > 1)
            {
                this.tbGlassBlend.Text = 0.2f.ToString();
                blend = 0.2f;
            }
            // An indeterminate check box counts as false.
            return new StiGlassBrush(this.colorBtGlassColor.SelectedBrush.Color.ToNetColor(), this.checkBoxGlassDrawHatch.IsChecked.GetValueOrDefault(), blend);
        }

        private void GlassColorChangedChange(object sender, StiColorChangedEventArgs e)
        {
            if(!Lock) this.SetGlassBrush();
        }

        private void GlassChange(object sender, RoutedEventArgs e)
        {
            if(!Lock) this.SetGlassBrush();
        }

        private void OnGlassKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            e.Handled = true;
            if (!Lock) this.SetGlassBrush();
        }       

        private void CheckBoxGlassDrawHatchChange(object sender, RoutedEventArgs e)
        {
            if (!Lock) this.SetGlassBrush();
        }

        #region Expression
        private void ButtonEditExpression_Click(object sender, RoutedEventArgs e)
        {            
            // Sample expressions passed to the editor as hints: a colour name, a hex string, a
            // variable and a conditional.
            string[] types = new[] { 
                "\"Red\", \"33ff95\", MyStringVariable, MyData.MyColumn > 0 ? \"Red\" : \"Green\""
            };
            

            // The dialog edits the current Expression against the designer's report in expression
            // mode, owned by the designer's root window.
            var win = new StiCloudTextEditorWindow(this.propertyGrid.designerControl, this.propertyGrid.designerControl.Report, this.Expression, StiCodeEditorMode.EditorAppExpression, true, types) { 
                Owner = this.propertyGrid.designerControl.Parameters.GetRootWindow() 
            };            

            win.ShowDialog();
            // Only an accepted dialog replaces Expression and switches the caption to Edit.
            // ExpressionChanged fires either way.
            if (win.ResDialogResult)
            {
                this.Expression = win.TextValue;
                this.labelExpression.Text = this.Expression;
                this.labelExpression.Visibility = Visibility.Visible;
                this.buttonEditExpression.Content = this.LocEditExpression;
            }
            this.OnExpressionChanged();
        }
        #endregion
    }
}
