/*
 * A WPF user control that edits one StiBorder object in place: the CurrentBorder setter stores the
 * reference, Init copies its values into the pickers, combo boxes, pen-style list and side toggle
 * buttons, and UpdateSample draws an 81-pixel preview. After that, each event handler writes the
 * changed value straight back onto that same border and usually redraws the preview. The isInit
 * flag stops the color and topmost handlers from writing during construction, before any border
 * exists. Localize and DoScaling run once from the constructor to fill in label text and button
 * images.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Size = System.Windows.Size;
using Stimulsoft.Controls.Wpf;


namespace ObtaFen.Editors
{
	[DesignTimeVisible(false)]
    public partial class StiSimpleControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays false until the constructor has finished localizing and scaling. The color-picker
        /// and topmost handlers return early while it is false.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// The border being edited. Every handler and UpdateSample dereference it directly, so it
        /// has to be assigned through CurrentBorder before the user works with the control.
        /// </summary>
        private StiBorder currentBorder = null;
        #endregion

        #region Properties
        /// <summary>
        /// The setter calls UpdateSample a second time at the end. Init changes the combo and list
        /// selections, and their SelectionChanged handlers can write values back onto the border.
        /// For example, a Size of 7 is clamped to index 0, which the size handler stores back as 1.
        /// The second call draws the preview from the border's final state.
        /// </summary>
        public StiBorder CurrentBorder
		{
            get
            {
                return this.currentBorder;
            }
            set
            {
                this.currentBorder = value;
                UpdateSample();
                this.colorPickerShadowColor.SelectedColor = StiBrush.ToColor(value.ShadowBrush).ToWpfColor();
                this.colorPickerColor.SelectedColor = value.Color.ToWpfColor();
                Init();        
                UpdateSample();
            }
        }        
        #endregion

        #region Methods
        /// <summary>
        /// Text comes from the "PropertyEnum" and "PropertyMain" localization groups. Any colon is
        /// stripped, so an entry that ends with ":" still shows as a plain label.
        /// </summary>
        public void Localize()
        {
            this.labelSolid.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid").Replace(":", "");
            this.labelDash.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDash").Replace(":", "");
            this.labelDashDot.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot").Replace(":", "");
            this.labelDashDotDot.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot").Replace(":", "");
            this.labelDot.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDot").Replace(":", "");
            this.labelDouble.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble").Replace(":", "");
            this.labelNone.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleNone").Replace(":", "");
            this.groupBoxSides.Header = StiLocalization.Get("PropertyMain", "Sides");
            this.groupBoxPenStyle.Header = StiLocalization.Get("PropertyMain", "Style");
            this.groupBoxShadow.Header = StiLocalization.Get("PropertyMain", "Shadow");
            this.groupBoxBorderColor.Header = StiLocalization.Get("PropertyMain", "Border");

            this.labelTopmost.Text = StiLocalization.Get("PropertyMain", "Topmost").Replace(":", "");
            this.labelDropShadow.Text = StiLocalization.Get("PropertyMain", "DropShadow").Replace(":", "");
            this.labelShadowSize.Text = StiLocalization.Get("PropertyMain", "ShadowSize").Replace(":", "");
            this.labelShadowColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
            this.labelSize.Text = StiLocalization.Get("PropertyMain", "Size").Replace(":", "");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
        }

        /// <summary>
        /// Puts the designer's All and None border images on the two toggle buttons as WPF images.
        /// </summary>
        private void DoScaling()
        {
            this.buttonAll.Content = StiDesignerWpfImages.Editor.BorderAll().ToImage();
            this.buttonNone.Content = StiDesignerWpfImages.Editor.BorderNone().ToImage();
        }

        /// <summary>
        /// Rebuilds the preview from scratch on each call by clearing rootBorder's children first.
        /// Solid uses one Border whose thickness follows Size. Double uses two fixed 1-pixel
        /// frames. None uses only a filled square. Every other style draws each present side as a
        /// separate stroked line with a dash pattern.
        /// </summary>
        private void UpdateSample()
        {
            this.rootBorder.Children.Clear();
            switch(this.currentBorder.Style)
            {
                case StiPenStyle.Solid:
                {
                    // Each side's thickness is Size or zero. For example, Size 3 with only Left
                    // and Top present gives Thickness(3,3,0,0), so just those two edges are drawn.
                    var sampleBorder = new Border()
                    {
                        Background = new SolidColorBrush(Color.FromRgb(245, 245, 245)),
                        Width = 81,
                        Height = 81,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        BorderBrush = new SolidColorBrush(this.currentBorder.Color.ToWpfColor()),
                        BorderThickness = new Thickness(this.currentBorder.IsLeftBorderSidePresent ? this.currentBorder.Size : 0, 
                            this.currentBorder.IsTopBorderSidePresent ? this.currentBorder.Size : 0,
                            this.currentBorder.IsRightBorderSidePresent ? this.currentBorder.Size : 0,
                            this.currentBorder.IsBottomBorderSidePresent ? this.currentBorder.Size : 0)
                    };
                    this.rootBorder.Children.Add(sampleBorder);
                    break;
                }
                case StiPenStyle.Double:
                {
                    // Double ignores Size. Each present side gets a 1-pixel line on the 81-pixel
                    // outer frame and another on the 75-pixel inner frame, and the 6-pixel
                    // difference leaves a gap between the two lines.
                    var outerBorder = new Border()
                    {
                        Background = new SolidColorBrush(Color.FromRgb(245, 245, 245)),
                        Width = 81,
                        Height = 81,
                        BorderBrush = new SolidColorBrush(this.currentBorder.Color.ToWpfColor()),
                        BorderThickness = new Thickness(this.currentBorder.IsLeftBorderSidePresent ? 1 : 0,
                        this.currentBorder.IsTopBorderSidePresent ? 1 : 0,
                        this.currentBorder.IsRightBorderSidePresent ? 1 : 0,
                        this.currentBorder.IsBottomBorderSidePresent ? 1 : 0)
                    };
                    var innerBorder = new Border()
                    {
                        Width = 75,
                        Height = 75,
                        BorderBrush = new SolidColorBrush(this.currentBorder.Color.ToWpfColor()),
                        BorderThickness = new Thickness(this.currentBorder.IsLeftBorderSidePresent ? 1 : 0,
                        this.currentBorder.IsTopBorderSidePresent ? 1 : 0,
                        this.currentBorder.IsRightBorderSidePresent ? 1 : 0,
                        this.currentBorder.IsBottomBorderSidePresent ? 1 : 0)
                    };
                    this.rootBorder.Children.Add(outerBorder);
                    this.rootBorder.Children.Add(innerBorder);
                    break;
                }
                // No outline is drawn. The filled square keeps the same size and the same 4-pixel
                // offset as the dashed styles' path.
                case StiPenStyle.None:
                {
                    var sampleEmpty = new Rectangle()
                    {   
                        Fill = new SolidColorBrush(Color.FromRgb(245, 245, 245)),
                        Width = 81,
                        Height = 81,
                        Margin = new Thickness(4, 4, 0, 0),
                    };
                    this.rootBorder.Children.Add(sampleEmpty);
                    break;
                }
                default:
                {
                    // Each side is its own figure, so any subset of sides can be drawn without
                    // joining corners. Left and top start at the default origin; right and bottom
                    // set their own start points.
                    var path = new Path();
                    var pathGeometry = new PathGeometry();
                    if (this.currentBorder.IsLeftBorderSidePresent)
                    {
                        var pathFigureForLeftBorderLine = new PathFigure();
                        pathFigureForLeftBorderLine.Segments.AddLineSegment(0, 81);
                        pathGeometry.Figures.Add(pathFigureForLeftBorderLine);
                    }
                    if (this.currentBorder.IsTopBorderSidePresent)
                    {
                        var pathFigureForTopBorderLine = new PathFigure();
                        pathFigureForTopBorderLine.Segments.AddLineSegment(81, 0);
                        pathGeometry.Figures.Add(pathFigureForTopBorderLine);
                    }
                    if (this.currentBorder.IsRightBorderSidePresent)
                    {
                        var pathFigure1ForRightBorderLine = new PathFigure
                        {
                            StartPoint = new Point(81, 0)
                        };
                        pathFigure1ForRightBorderLine.Segments.AddLineSegment(81, 81);
                        pathGeometry.Figures.Add(pathFigure1ForRightBorderLine);
                    }
                    if (this.currentBorder.IsBottomBorderSidePresent)
                    {
                        var pathFigure1ForBottomBorderLine = new PathFigure
                        {
                            StartPoint = new Point(0, 81)
                        };
                        pathFigure1ForBottomBorderLine.Segments.AddLineSegment(81, 81);
                        pathGeometry.Figures.Add(pathFigure1ForBottomBorderLine);
                    }
                    // WPF measures dash lengths in multiples of StrokeThickness, so the pattern
                    // from StiPenStyleHelper scales with Size.
                    path.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(this.currentBorder.Style);
                    path.Fill = new SolidColorBrush(Color.FromRgb(245, 245, 245));
                    path.Data = pathGeometry;
                    path.Margin = new Thickness(1, 1, 0, 0);
                    path.Stroke = new SolidColorBrush(this.currentBorder.Color.ToWpfColor());
                    path.StrokeThickness = this.currentBorder.Size;
                    // This margin replaces the one set a few lines above and matches the offset
                    // used by the None rectangle.
                    path.Margin = new Thickness(4, 4, 0, 0);
                    this.rootBorder.Children.Add(path);
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps the All and None toggles consistent with the four side toggles. All is checked
        /// only when all four sides are checked, and None only when all four are explicitly false.
        /// A mixed selection leaves both off.
        /// </summary>
        private void CheckSides()
        {   
            if (this.buttonLeft.IsChecked.GetValueOrDefault() && this.buttonTop.IsChecked.GetValueOrDefault() && this.buttonRight.IsChecked.GetValueOrDefault() && this.buttonBottom.IsChecked.GetValueOrDefault())
                this.buttonAll.IsChecked = true;
            else
                this.buttonAll.IsChecked = false;
            if (this.buttonLeft.IsChecked == false && this.buttonTop.IsChecked == false && this.buttonRight.IsChecked == false && this.buttonBottom.IsChecked == false)
                this.buttonNone.IsChecked = true;
            else
                this.buttonNone.IsChecked = false;
        }

        /// <summary>
        /// All and None take priority over the individual buttons, which is why CheckSides must run
        /// first. Otherwise each checked side's flag is toggled once into a value that starts at
        /// None. For example, Left and Bottom checked gives Left combined with Bottom.
        /// </summary>
        private void SetBorderSide()
        {
            if (this.buttonAll.IsChecked.GetValueOrDefault())
                this.currentBorder.Side = StiBorderSides.All;
            else if (this.buttonNone.IsChecked.GetValueOrDefault())
                this.currentBorder.Side = StiBorderSides.None;
            else
            {
                var newSide = StiBorderSides.None;
                if (this.buttonLeft.IsChecked.GetValueOrDefault())
                {
                    newSide ^= StiBorderSides.Left;
                }
                if (this.buttonTop.IsChecked.GetValueOrDefault())
                {
                    newSide ^= StiBorderSides.Top;
                }
                if (this.buttonRight.IsChecked.GetValueOrDefault())
                {
                    newSide ^= StiBorderSides.Right;
                }
                if (this.buttonBottom.IsChecked.GetValueOrDefault())
                {
                    newSide ^= StiBorderSides.Bottom;
                }
                this.currentBorder.Side = newSide;
            }
        }

        /// <summary>
        /// Copies the border into the controls without drawing anything. The size cast truncates,
        /// so 2.7 becomes 2 and selects index 1. Values outside 1 to 5 fall back to index 0,
        /// matching the index-plus-one mapping in ComboBoxSize_SelectionChanged.
        /// </summary>
        private void Init()
        {
            int size = (int)this.currentBorder.Size;
            if (size < 1 || size > 5)
                size = 1;
            this.comboBoxSize.SelectedIndex = size - 1;

            this.colorPickerColor.SelectedColor = this.currentBorder.Color.ToWpfColor();
            
            // The list order runs Solid, Dash, DashDot, DashDotDot, Dot, Double, None.
            // ListBoxPenStyles_SelectionChanged casts the index straight back to StiPenStyle, so
            // this order and the enum's numeric values must agree for a value to round-trip. A
            // style not listed here leaves the current selection unchanged.
            switch (this.currentBorder.Style)
            {
                case StiPenStyle.Solid:
                    this.listBoxPenStyles.SelectedIndex = 0;
                    break;
                case StiPenStyle.Dash:
                    this.listBoxPenStyles.SelectedIndex = 1;
                    break;
                case StiPenStyle.DashDot:
                    this.listBoxPenStyles.SelectedIndex = 2;
                    break;
                case StiPenStyle.DashDotDot:
                    this.listBoxPenStyles.SelectedIndex = 3;
                    break;
                case StiPenStyle.Dot:
                    this.listBoxPenStyles.SelectedIndex = 4;
                    break;
                case StiPenStyle.Double:
                    this.listBoxPenStyles.SelectedIndex = 5;
                    break;
                case StiPenStyle.None:
                    this.listBoxPenStyles.SelectedIndex = 6;
                    break;
            }

            // All six toggles are cleared first so no state from a previously assigned border
            // survives. Only the buttons matching the new Side are then turned on.
            var side = this.currentBorder.Side;
            this.buttonNone.IsChecked = false;
            this.buttonAll.IsChecked = false;
            this.buttonLeft.IsChecked = false;
            this.buttonTop.IsChecked = false;
            this.buttonRight.IsChecked = false;
            this.buttonBottom.IsChecked = false;

            switch (side)
            {
                case StiBorderSides.None:
                    this.buttonNone.IsChecked = true;
                    break;
                case StiBorderSides.All:
                    this.buttonAll.IsChecked = true;
                    this.buttonLeft.IsChecked = true;
                    this.buttonTop.IsChecked = true;
                    this.buttonRight.IsChecked = true;
                    this.buttonBottom.IsChecked = true;
                    break;
                // Partial combinations are tested bit by bit. For example, Top with Right checks
                // only those two buttons and leaves All and None off.
                default:
                    if ((this.currentBorder.Side & StiBorderSides.Left) > 0)
                    {
                        this.buttonLeft.IsChecked = true;
                    }
                    if ((this.currentBorder.Side & StiBorderSides.Top) > 0)
                    {
                        this.buttonTop.IsChecked = true;
                    }
                    if ((this.currentBorder.Side & StiBorderSides.Right) > 0)
                    {
                        this.buttonRight.IsChecked = true;
                    }
                    if ((this.currentBorder.Side & StiBorderSides.Bottom) > 0)
                    {
                        this.buttonBottom.IsChecked = true;
                    }
                    break;
            }
            this.checkBoxTopmost.IsChecked = this.currentBorder.Topmost;
            this.checkBoxDropShadow.IsChecked = this.currentBorder.DropShadow;
            // Uses the same truncation and the same fallback to 1 as the border size.
            int shadowSize = (int)this.currentBorder.ShadowSize;
            if (shadowSize < 1 || shadowSize > 5)
                shadowSize = 1;
            this.comboBoxShadowSize.SelectedIndex = shadowSize - 1;
            // The shadow brush is reduced to a single color and rebuilt channel by channel as a
            // WPF color, keeping its alpha.
            var shadowColor = StiBrush.ToColor(currentBorder.ShadowBrush);
            this.colorPickerShadowColor.SelectedColor = System.Windows.Media.Color.FromArgb(shadowColor.A, shadowColor.R, shadowColor.G, shadowColor.B);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// isInit is set only after InitializeComponent, Localize and DoScaling, so the guarded
        /// handlers ignore anything raised during those steps.
        /// </summary>
        public StiSimpleControl()
        {
            InitializeComponent();
            Localize();
            DoScaling();
            isInit = true;
        }

        /// <summary>
        /// Unchecking All does nothing, because the early return leaves the sides as they were.
        /// Checking it forces all four side buttons on and None off, then sets the border directly
        /// without going through SetBorderSide.
        /// </summary>
        private void ButtonAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.buttonAll.IsChecked == false)
                return;
            this.buttonLeft.IsChecked = true;
            this.buttonTop.IsChecked = true;
            this.buttonRight.IsChecked = true;
            this.buttonBottom.IsChecked = true;
            this.buttonNone.IsChecked = false;
            this.currentBorder.Side = StiBorderSides.All;
            UpdateSample();
        }

        /// <summary>
        /// This mirrors ButtonAll_Click: unchecking None is ignored, and checking it turns every
        /// other toggle off and sets Side to None.
        /// </summary>
        private void ButtonNone_Click(object sender, RoutedEventArgs e)
        {
            if (this.buttonNone.IsChecked == false)
                return;
            this.buttonLeft.IsChecked = false;
            this.buttonTop.IsChecked = false;
            this.buttonRight.IsChecked = false;
            this.buttonBottom.IsChecked = false;
            this.buttonAll.IsChecked = false;
            this.currentBorder.Side = StiBorderSides.None;
            UpdateSample();
        }

        /// <summary>
        /// Shared by the four side buttons. The order matters: for example, checking the fourth
        /// remaining side makes CheckSides turn All on, so SetBorderSide then stores
        /// StiBorderSides.All.
        /// </summary>
        private void ButtonLTRB_Click(object sender, RoutedEventArgs e)
        {
            CheckSides();
            SetBorderSide();            
            UpdateSample();            
        }

        /// <summary>
        /// The selected index maps to a size of index plus one. For example, index 2 stores 3.0.
        /// </summary>
        private void ComboBoxSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.currentBorder.Size = (double)(this.comboBoxSize.SelectedIndex + 1);
            UpdateSample();
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so marking it handled keeps it from
        /// reaching ancestor selectors. The index is cast directly to the enum, following the order
        /// set in Init.
        /// </summary>
        private void ListBoxPenStyles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            this.currentBorder.Style = (StiPenStyle)this.listBoxPenStyles.SelectedIndex;
            UpdateSample();
        }

        /// <summary>
        /// GetValueOrDefault treats an indeterminate check box as false.
        /// </summary>
        private void ToggleButtonDropShadow_Click(object sender, RoutedEventArgs e)
        {
            this.currentBorder.DropShadow = this.checkBoxDropShadow.IsChecked.GetValueOrDefault();
            UpdateSample();
        }

        private void ComboBoxShadowSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.currentBorder.ShadowSize = (double)(this.comboBoxShadowSize.SelectedIndex + 1);
            UpdateSample();
        }

        /// <summary>
        /// The picked color replaces the shadow with a new solid brush, whatever kind of brush the
        /// border held before.
        /// </summary>
        private void ColorPickerShadowColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {   
            if (!isInit)
                return;
            this.currentBorder.ShadowBrush = new StiSolidBrush(this.colorPickerShadowColor.SelectedColor.ToNetColor());
            UpdateSample();
        }

        private void ColorPickerColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!isInit)
                return;
            this.currentBorder.Color = this.colorPickerColor.SelectedColor.ToNetColor();
            UpdateSample();
        }

        /// <summary>
        /// Only the Topmost flag is stored. The preview does not show it, so nothing is redrawn.
        /// </summary>
        private void CheckBoxTopMost_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInit)
                return;
            this.currentBorder.Topmost = this.checkBoxTopmost.IsChecked.GetValueOrDefault();
        }
        #endregion
    }
}
