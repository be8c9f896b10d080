/*
 * Edits a single border value through WPF controls and redraws a small preview of it. Assigning
 * CurrentBorder stores the object, copies its fields into the controls through Init, and redraws
 * the preview with UpdateSample. After that, each control's event handler writes one field back
 * into the same border object and redraws the preview. The constructor sets isInit last, and only
 * then do the two colour pickers start writing colours back into the border. The side buttons use
 * CheckSides and then SetBorderSide, so the All and None buttons stay in step with the four side
 * buttons before the Side flags are rebuilt.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;
using Path = System.Windows.Shapes.Path;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiSimpleControl
    {
        #region Fields
        /// <summary>
        /// Stays false until the constructor finishes. The two colour-picker handlers check it, so
        /// colour-change events raised during construction do not reach currentBorder while it is
        /// still unset.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// The border being edited. The handlers change this object in place rather than building a
        /// new one, so the caller's instance receives every edit.
        /// </summary>
        private Base.Drawing.StiBorder currentBorder;
        #endregion

        #region Properties
        /// <summary>
        /// The setter needs a non-null value, because UpdateSample reads its Style straight away.
        /// </summary>
        public Base.Drawing.StiBorder CurrentBorder
        {
            get
            {
                return this.currentBorder;
            }
            set
            {
                this.currentBorder = value;

                this.UpdateSample();

                // The pickers raise their change events here. Because isInit is already true, the
                // handlers convert each colour back and store it in the border again.
                colorPickerShadowColor.SelectedColor = Base.Drawing.StiBrush.ToColor(value.ShadowBrush).ToWpfColor();
                colorPickerColor.SelectedColor = value.Color.ToWpfColor();

                // Init moves the size, style, side and shadow controls. Their SelectionChanged and
                // Click handlers can fire and write the clamped control values back into the
                // border, so a Size of 7 can come back as 1.
                this.Init();

                // Redraws once more, because Init and the handlers it triggered may have changed
                // the border after the first redraw.
                this.UpdateSample();
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            // The localized texts are stripped of ':' because they are shown here as plain labels.
            labelSolid.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid").Replace(":", "");
            labelDash.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDash").Replace(":", "");
            labelDashDot.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot").Replace(":", "");
            labelDashDotDot.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot").Replace(":", "");
            labelDot.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDot").Replace(":", "");
            labelDouble.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble").Replace(":", "");
            labelNone.Content = StiLocalization.Get("PropertyEnum", "StiPenStyleNone").Replace(":", "");

            groupBoxSides.Header = StiLocalization.Get("PropertyMain", "Sides");
            groupBoxPenStyle.Header = StiLocalization.Get("PropertyMain", "Style");
            groupBoxShadow.Header = StiLocalization.Get("PropertyMain", "Shadow");
            groupBoxBorderColor.Header = StiLocalization.Get("PropertyMain", "Border");

            labelDropShadow.Text = StiLocalization.Get("PropertyMain", "DropShadow").Replace(":", "");
            labelShadowSize.Text = StiLocalization.Get("PropertyMain", "ShadowSize").Replace(":", "");
            labelShadowColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");

            labelSize.Text = StiLocalization.Get("PropertyMain", "Size").Replace(":", "");
            labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
        }

        /// <summary>
        /// Sets the images on the All, None and drop-shadow buttons.
        /// </summary>
        private void DoScaling()
        {
            buttonAll.Content = StiDesignerWpfImages.Editor.BorderAll().ToImage();
            buttonNone.Content = StiDesignerWpfImages.Editor.BorderNone().ToImage();
            toggleButtonDropShadow.Content = StiDesignerWpfImages.Editor.BorderShadow().ToImage();
        }

        /// <summary>
        /// Rebuilds the preview from scratch on every call. Solid, Double and None get dedicated
        /// shapes, and every other style falls through to a dashed Path. The shadow fields are not
        /// read here.
        /// </summary>
        private void UpdateSample()
        {
            // Clears the old shapes first, so repeated calls do not stack previews on top of each
            // other.
            this.rootBorder.Children.Clear();

            switch (this.currentBorder.Style)
            {
                // Solid uses the border thickness itself. Each present side gets Size pixels and
                // each absent side gets 0. For example, Left+Top with Size 3 gives
                // Thickness(3,3,0,0).
                case Base.Drawing.StiPenStyle.Solid:
                    var border1 = new Border
                    {
                        Background = new SolidColorBrush(Color.FromRgb(245, 245, 245)),
                        Width = 80d,
                        Height = 80d,
                        BorderBrush = new SolidColorBrush(currentBorder.Color.ToWpfColor()),
                        BorderThickness = new Thickness(
                            this.currentBorder.IsLeftBorderSidePresent ? this.currentBorder.Size : 0,
                            this.currentBorder.IsTopBorderSidePresent ? this.currentBorder.Size : 0,
                            this.currentBorder.IsRightBorderSidePresent ? this.currentBorder.Size : 0,
                            this.currentBorder.IsBottomBorderSidePresent ? this.currentBorder.Size : 0)
                    };
                    this.rootBorder.Children.Add(border1);
                    return;

                // Double ignores Size and draws two 1-pixel outlines, one 80×80 and one 76×76. The
                // nested border leaves a 2-pixel gap on each side, which shows as a double line.
                case Base.Drawing.StiPenStyle.Double:
                    var border21 = new Border
                    {
                        Background = new SolidColorBrush(Color.FromRgb(245, 245, 245)),
                        Width = 80d,
                        Height = 80d,
                        BorderBrush = new SolidColorBrush(this.currentBorder.Color.ToWpfColor()),
                        BorderThickness = new Thickness(
                            this.currentBorder.IsLeftBorderSidePresent ? 1 : 0,
                            this.currentBorder.IsTopBorderSidePresent ? 1 : 0,
                            this.currentBorder.IsRightBorderSidePresent ? 1 : 0,
                            this.currentBorder.IsBottomBorderSidePresent ? 1 : 0)
                    };
                    // The inner outline has no Background, so the outer fill shows through it.
                    var border22 = new Border
                    {
                        Width = 76d,
                        Height = 76d,
                        BorderBrush = new SolidColorBrush(this.currentBorder.Color.ToWpfColor()),
                        BorderThickness = new Thickness(
                            this.currentBorder.IsLeftBorderSidePresent ? 1 : 0,
                            this.currentBorder.IsTopBorderSidePresent ? 1 : 0,
                            this.currentBorder.IsRightBorderSidePresent ? 1 : 0,
                            this.currentBorder.IsBottomBorderSidePresent ? 1 : 0)
                    };
                    this.rootBorder.Children.Add(border21);
                    this.rootBorder.Children.Add(border22);
                    return;

                // None draws only the grey 80×80 fill with no stroke.
                case Base.Drawing.StiPenStyle.None:
                    var rect3 = new Rectangle
                    {
                        Fill = new SolidColorBrush(Color.FromRgb(245, 245, 245)),
                        Width = 80d,
                        Height = 80d
                    };
                    this.rootBorder.Children.Add(rect3);
                    return;
            }

            // Each present side becomes a separate open figure, so a missing side leaves a real
            // gap instead of a joined outline.
            var path0 = new Path();
            var pathGeometry = new PathGeometry();
            if (this.currentBorder.IsLeftBorderSidePresent)
            {
                // The left and top figures keep the default StartPoint (0,0). They run from (0,0)
                // to (0,80) and from (0,0) to (80,0).
                var figure = new PathFigure();
                figure.Segments.AddLineSegment(0, 80);
                pathGeometry.Figures.Add(figure);
            }
            if (this.currentBorder.IsTopBorderSidePresent)
            {
                var figure = new PathFigure();
                figure.Segments.AddLineSegment(80, 0);
                pathGeometry.Figures.Add(figure);
            }
            if (this.currentBorder.IsRightBorderSidePresent)
            {
                var figure = new PathFigure { StartPoint = new Point(80, 0) };
                figure.Segments.AddLineSegment(80, 80);
                pathGeometry.Figures.Add(figure);
            }
            if (this.currentBorder.IsBottomBorderSidePresent)
            {
                var figure = new PathFigure { StartPoint = new Point(0, 80) };
                figure.Segments.AddLineSegment(80, 80);
                pathGeometry.Figures.Add(figure);
            }

            // The dash pattern comes from the style, so Dash, Dot and the other line styles share
            // this one drawing path.
            path0.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(this.currentBorder.Style);
            path0.Fill = new SolidColorBrush(Color.FromRgb(245, 245, 245));
            path0.Data = pathGeometry;
            // Shifts the figure by one pixel right and down so strokes drawn on the 0 edge are not
            // clipped.
            path0.Margin = new Thickness(1, 1, 0, 0);
            path0.Stroke = new SolidColorBrush(this.currentBorder.Color.ToWpfColor());
            path0.StrokeThickness = this.currentBorder.Size;
            this.rootBorder.Children.Add(path0);
        }

        /// <summary>
        /// Derives the All and None buttons from the four side buttons. IsChecked is nullable, so a
        /// null side state counts as neither checked (== true) nor unchecked (== false).
        /// </summary>
        private void CheckSides()
        {
            if (this.buttonLeft.IsChecked == true && this.buttonTop.IsChecked == true
                && this.buttonRight.IsChecked == true && this.buttonBottom.IsChecked == true)
            {
                this.buttonAll.IsChecked = true;
            }
            else
            {
                this.buttonAll.IsChecked = false;
            }

            // A null side state keeps None unchecked, because it does not equal false.
            if (this.buttonLeft.IsChecked == false && this.buttonTop.IsChecked == false
                && this.buttonRight.IsChecked == false && this.buttonBottom.IsChecked == false)
            {
                this.buttonNone.IsChecked = true;
            }
            else
            {
                this.buttonNone.IsChecked = false;
            }
        }

        /// <summary>
        /// Turns the button states into Side flags. It must run after CheckSides, because the All
        /// and None early returns depend on those two buttons being up to date.
        /// </summary>
        private void SetBorderSide()
        {
            // When all four sides are checked, CheckSides has set All, so the result is exactly
            // StiBorderSides.All.
            if (this.buttonAll.IsChecked == true)
            {
                this.currentBorder.Side = Base.Drawing.StiBorderSides.All;
                return;
            }
            if (this.buttonNone.IsChecked == true)
            {
                this.currentBorder.Side = Base.Drawing.StiBorderSides.None;
                return;
            }

            // Starts from no flags. Each flag is XOR-ed at most once onto zero, so it acts as a
            // union. For example, Left and Bottom checked gives Left|Bottom.
            Base.Drawing.StiBorderSides sides = 0;
            if (this.buttonLeft.IsChecked == true)
                sides ^= Base.Drawing.StiBorderSides.Left;
            if (this.buttonTop.IsChecked == true)
                sides ^= Base.Drawing.StiBorderSides.Top;
            if (this.buttonRight.IsChecked == true)
                sides ^= Base.Drawing.StiBorderSides.Right;
            if (this.buttonBottom.IsChecked == true)
                sides ^= Base.Drawing.StiBorderSides.Bottom;

            this.currentBorder.Side = sides;
        }

        /// <summary>
        /// Copies every border field into its control. It relies on the list box order matching the
        /// index mapping below and on the combo boxes holding sizes 1 to 5.
        /// </summary>
        private void Init()
        {
            // Truncates and clamps the size to 1..5. For example, 2.5 becomes 2, which is index 1,
            // and 0 or 9 becomes 1, which is index 0.
            var width = (int)this.currentBorder.Size;
            if ((width < 1) || (width > 5)) width = 1;
            this.comboBoxSize.SelectedIndex = width - 1;

            colorPickerColor.SelectedColor = currentBorder.Color.ToWpfColor();

            // A style not listed here leaves the list selection as it was.
            switch (this.currentBorder.Style)
            {
                case Base.Drawing.StiPenStyle.Solid:
                    this.listBoxPenStyles.SelectedIndex = 0;
                    break;

                case Base.Drawing.StiPenStyle.Dash:
                    this.listBoxPenStyles.SelectedIndex = 1;
                    break;

                case Base.Drawing.StiPenStyle.DashDot:
                    this.listBoxPenStyles.SelectedIndex = 2;
                    break;

                case Base.Drawing.StiPenStyle.DashDotDot:
                    this.listBoxPenStyles.SelectedIndex = 3;
                    break;

                case Base.Drawing.StiPenStyle.Dot:
                    this.listBoxPenStyles.SelectedIndex = 4;
                    break;

                case Base.Drawing.StiPenStyle.Double:
                    this.listBoxPenStyles.SelectedIndex = 5;
                    break;

                case Base.Drawing.StiPenStyle.None:
                    this.listBoxPenStyles.SelectedIndex = 6;
                    break;
            }

            // Clears all six buttons first, so no check mark is left over from the previous
            // border.
            this.buttonNone.IsChecked = false;
            this.buttonAll.IsChecked = false;
            this.buttonLeft.IsChecked = false;
            this.buttonTop.IsChecked = false;
            this.buttonRight.IsChecked = false;
            this.buttonBottom.IsChecked = false;

            // All checks every side button as well, so CheckSides and the preview agree with it.
            switch (this.currentBorder.Side)
            {
                case Base.Drawing.StiBorderSides.None:
                    this.buttonNone.IsChecked = true;
                    break;

                case Base.Drawing.StiBorderSides.All:
                    this.buttonAll.IsChecked = true;
                    this.buttonLeft.IsChecked = true;
                    this.buttonTop.IsChecked = true;
                    this.buttonRight.IsChecked = true;
                    this.buttonBottom.IsChecked = true;
                    break;

                // Any other combination is tested flag by flag. For example, Left|Right checks
                // only those two buttons.
                default:
                    if ((this.currentBorder.Side & Base.Drawing.StiBorderSides.Left) > 0)
                        this.buttonLeft.IsChecked = true;
                    if ((this.currentBorder.Side & Base.Drawing.StiBorderSides.Top) > 0)
                        this.buttonTop.IsChecked = true;
                    if ((this.currentBorder.Side & Base.Drawing.StiBorderSides.Right) > 0)
                        this.buttonRight.IsChecked = true;
                    if ((this.currentBorder.Side & Base.Drawing.StiBorderSides.Bottom) > 0)
                        this.buttonBottom.IsChecked = true;
                    break;
            }

            this.toggleButtonDropShadow.IsChecked = this.currentBorder.DropShadow;

            // Uses the same 1..5 clamp and index offset as the border size.
            var shadowWidth = (int)this.currentBorder.ShadowSize;
            if ((shadowWidth < 1) || (shadowWidth > 5)) shadowWidth = 1;
            this.comboBoxShadowSize.SelectedIndex = shadowWidth - 1;

            // Converts the shadow brush to a colour and copies its ARGB into a WPF colour for the
            // picker.
            var color = Base.Drawing.StiBrush.ToColor(this.currentBorder.ShadowBrush);
            this.colorPickerShadowColor.SelectedColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Clicking All while it is checked forces all four sides on, clears None, and sets Side to
        /// All directly.
        /// </summary>
        private void ButtonAll_Click(object sender, RoutedEventArgs e)
        {
            // A click that unchecks All changes neither the side buttons nor the border.
            if (this.buttonAll.IsChecked == false)
                return;

            this.buttonLeft.IsChecked = true;
            this.buttonTop.IsChecked = true;
            this.buttonRight.IsChecked = true;
            this.buttonBottom.IsChecked = true;
            this.buttonNone.IsChecked = false;

            this.currentBorder.Side = Base.Drawing.StiBorderSides.All;
            this.UpdateSample();
        }

        /// <summary>
        /// Mirrors ButtonAll_Click. It clears every side and sets Side to None.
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

            this.currentBorder.Side = Base.Drawing.StiBorderSides.None;
            this.UpdateSample();
        }

        /// <summary>
        /// Shared by the four side buttons. The order matters: sync All/None, then build Side, then
        /// redraw.
        /// </summary>
        private void ButtonLTRB_Click(object sender, RoutedEventArgs e)
        {
            this.CheckSides();
            this.SetBorderSide();
            this.UpdateSample();
        }

        /// <summary>
        /// Index 0..4 maps to size 1..5, the inverse of Init. With no selection the index is -1,
        /// which gives size 0.
        /// </summary>
        private void ComboBoxSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.currentBorder.Size = this.comboBoxSize.SelectedIndex + 1;
            this.UpdateSample();
        }

        private void ListBoxPenStyles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event. Marking it handled keeps ancestor
            // selectors from receiving this list's change.
            e.Handled = true;
            // The list index is cast straight to StiPenStyle. It gives the intended style only
            // when the enum values follow the same 0..6 order Init uses.
            this.currentBorder.Style = (Base.Drawing.StiPenStyle)this.listBoxPenStyles.SelectedIndex;
            this.UpdateSample();
        }

        /// <summary>
        /// A null toggle state is stored as no drop shadow.
        /// </summary>
        private void ToggleButtonDropShadow_Click(object sender, RoutedEventArgs e)
        {
            this.currentBorder.DropShadow = this.toggleButtonDropShadow.IsChecked == true;
            this.UpdateSample();
        }

        /// <summary>
        /// Uses the same index-plus-one mapping as the border size.
        /// </summary>
        private void ComboBoxShadowSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.currentBorder.ShadowSize = this.comboBoxShadowSize.SelectedIndex + 1;
            this.UpdateSample();
        }

        /// <summary>
        /// Wraps the picked colour in a new solid brush, replacing whatever brush type the border
        /// held before.
        /// </summary>
        private void ColorPickerShadowColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            // Ignores change events until the constructor has finished.
            if (!this.isInit)
                return;

            this.currentBorder.ShadowBrush = new Base.Drawing.StiSolidBrush(colorPickerShadowColor.SelectedColor.ToNetColor());
            this.UpdateSample();
        }

        /// <summary>
        /// Writes the picked colour as the border colour, which all three preview shapes read.
        /// </summary>
        private void ColorPickerColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!this.isInit)
                return;

            this.currentBorder.Color = colorPickerColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// currentBorder stays unset after construction. CurrentBorder must be assigned before the
        /// controls are used.
        /// </summary>
        public StiSimpleControl()
        {
            InitializeComponent();

            this.Localize();
            this.DoScaling();

            // Set last, so the colour-picker events raised while the component is built and its
            // texts and images are set are ignored.
            this.isInit = true;
        }
        #endregion
    }
}
