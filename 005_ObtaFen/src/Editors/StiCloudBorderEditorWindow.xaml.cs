/*
 * Shows a dialog that edits a copy of a report border and previews it. The constructor clones the
 * border and fills the controls from it via Init, then draws the preview. Each control handler
 * writes one value into the clone and calls UpdateBorder, which rebuilds the 80x80 preview from
 * scratch. The side toggles keep the All and None buttons consistent with the four side buttons
 * through CheckSides and SetBorderSide, in that order. OK flags the designer's report as modified
 * and closes with a true DialogResult; Cancel and Escape close without it, and the edited clone
 * stays readable through Border.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Editors
{
    public sealed partial class StiCloudBorderEditorWindow : StiWindow
    {
        #region Methods

        /// <summary>
        /// Fills the window title, buttons, group headers and labels from the localization tables
        /// under the PropertyMain, PropertyEnum and Buttons categories.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Border");

            // Every "&" is removed from the localized button captions before they are shown.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // Colons are stripped so each pen style label shows only the style name.
            this.labelSolid.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid").Replace(":", "");
            this.labelDash.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash").Replace(":", "");
            this.labelDashDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot").Replace(":", "");
            this.labelDashDotDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot").Replace(":", "");
            this.labelDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot").Replace(":", "");
            this.labelDouble.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble").Replace(":", "");
            this.labelNone.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone").Replace(":", "");

            this.groupBoxSides.Header = StiLocalization.Get("PropertyMain", "Sides");
            this.groupBoxPenStyle.Header = StiLocalization.Get("PropertyMain", "Style");
            this.groupBoxShadow.Header = StiLocalization.Get("PropertyMain", "Shadow");
            this.groupBoxBorderColor.Header = StiLocalization.Get("PropertyMain", "Border");

            // The same colon stripping applies to the shadow and border labels; the shadow color
            // and border color labels share one localization key.
            this.labelDropShadow.Text = StiLocalization.Get("PropertyMain", "DropShadow").Replace(":", "");
            this.labelShadowSize.Text = StiLocalization.Get("PropertyMain", "ShadowSize").Replace(":", "");
            this.labelShadowColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
            this.labelSize.Text = StiLocalization.Get("PropertyMain", "Size").Replace(":", "");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
        }

        /// <summary>
        /// Puts the designer images on the All, None and drop-shadow buttons; the constructor calls
        /// it once before localization.
        /// </summary>
        private void DoScale()
        {
            this.buttonAll.Content = StiDesignerWpfImages.Editor.BorderAll().ToDesignerImage();
            this.buttonNone.Content = StiDesignerWpfImages.Editor.BorderNone().ToDesignerImage();

            this.toggleButtonDropShadow.Content = StiDesignerWpfImages.Editor.BorderShadow().ToDesignerImage();
        }

        /// <summary>
        /// Redraws the preview from the clone's style, color, size and sides. Clearing the children
        /// first keeps repeated calls from stacking previews on top of each other.
        /// </summary>
        private void UpdateBorder()
        {
            this.rootBorder.Children.Clear();
            StiPenStyle penStyle = this.border.Style;

            switch (penStyle)
            {
                // Solid uses a WPF Border whose thickness per side is the border Size, or 0 for an
                // absent side. For example, Size 3 with only left and bottom present gives
                // Thickness(3, 0, 0, 3).
                case StiPenStyle.Solid:
                    var rec1 = new Border()
                    {
                        Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(245, 245, 245)),
                        Width = 80,
                        Height = 80,
                        BorderBrush = new SolidColorBrush(this.border.Color.ToWpfColor()),
                        BorderThickness = new Thickness(this.border.IsLeftBorderSidePresent ? this.border.Size : 0,
                            this.border.IsTopBorderSidePresent ? this.border.Size : 0,
                            this.border.IsRightBorderSidePresent ? this.border.Size : 0,
                            this.border.IsBottomBorderSidePresent ? this.border.Size : 0)
                    };
                    this.rootBorder.Children.Add(rec1);
                    break;

                // Double draws two frames: an outer 80x80 and an inner 76x76, each with 1-unit
                // lines on the present sides. Size is not used for this style.
                case StiPenStyle.Double:
                    var rec2 = new Border()
                    {
                        Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(245, 245, 245)),
                        Width = 80,
                        Height = 80,
                        BorderBrush = new SolidColorBrush(this.border.Color.ToWpfColor()),
                        BorderThickness = new Thickness(this.border.IsLeftBorderSidePresent ? 1 : 0,
                            this.border.IsTopBorderSidePresent ? 1 : 0,
                            this.border.IsRightBorderSidePresent ? 1 : 0,
                            this.border.IsBottomBorderSidePresent ? 1 : 0)
                    };

                    var rec3 = new Border()
                    {
                        Width = 76,
                        Height = 76,
                        BorderBrush = new SolidColorBrush(this.border.Color.ToWpfColor()),
                        BorderThickness = new Thickness(this.border.IsLeftBorderSidePresent ? 1 : 0,
                            this.border.IsTopBorderSidePresent ? 1 : 0,
                            this.border.IsRightBorderSidePresent ? 1 : 0,
                            this.border.IsBottomBorderSidePresent ? 1 : 0)
                    };
                    
                    // The outer frame is added first, so the inner one is drawn over it.
                    this.rootBorder.Children.Add(rec2);
                    this.rootBorder.Children.Add(rec3);
                    break;

                // None shows only the filled 80x80 background with no outline.
                case StiPenStyle.None:
                    var rect = new Rectangle()
                    {
                        Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(245, 245, 245)),
                        Width = 80,
                        Height = 80
                    };
                    this.rootBorder.Children.Add(rect);
                    break;

                // The remaining styles (dash, dot and their mixes) become one Path, with one
                // figure per present side, so gaps in the dashes follow each side separately.
                default:
                    var path = new System.Windows.Shapes.Path();
                    var geometryGroup = new PathGeometry();

                    if (this.border.IsLeftBorderSidePresent)
                    {
                        // A figure with no StartPoint begins at (0,0), so the left side runs from
                        // the top-left corner down to (0,80).
                        var linePath = new PathFigure();
                        linePath.Segments.AddLineSegment(0, 80);
                        geometryGroup.Figures.Add(linePath);
                    }

                    if (this.border.IsTopBorderSidePresent)
                    {
                        // Top also starts at the default (0,0) and runs across to (80,0).
                        var linePath = new PathFigure();
                        linePath.Segments.AddLineSegment(80, 0);
                        geometryGroup.Figures.Add(linePath);
                    }

                    if (this.border.IsRightBorderSidePresent)
                    {
                        // Right and bottom need explicit start points because they do not begin at
                        // the top-left corner.
                        var linePath = new PathFigure()
                        {
                            StartPoint = new Point(80, 0)
                        };
                        linePath.Segments.AddLineSegment(80, 80);
                        geometryGroup.Figures.Add(linePath);
                    }

                    if (this.border.IsBottomBorderSidePresent)
                    {
                        var linePath = new PathFigure()
                        {
                            StartPoint = new Point(0, 80)
                        };
                        linePath.Segments.AddLineSegment(80, 80);
                        geometryGroup.Figures.Add(linePath);
                    }

                    // The helper turns the pen style into a dash pattern. WPF measures dash
                    // lengths in multiples of StrokeThickness, so dashes grow with Size.
                    path.StrokeDashArray = StiBorderHelper.GetBorderStyle(this.border.Style);
                    path.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(245, 245, 245));
                    path.Data = geometryGroup;
                    // Offsets the path one unit right and down inside its container.
                    path.Margin = new Thickness(1, 1, 0, 0);
                    path.Stroke = new SolidColorBrush(this.border.Color.ToWpfColor());
                    path.StrokeThickness = this.border.Size;
                    this.rootBorder.Children.Add(path);
                    break;
            }
        }

        /// <summary>
        /// Works out the All and None states from the four side buttons. IsChecked is nullable, so
        /// "!= true" counts an indeterminate button as unchecked. With only Top checked, both All
        /// and None end up unchecked.
        /// </summary>
        private void CheckSides()
        {
            if (buttonLeft.IsChecked == true &&
                buttonTop.IsChecked == true &&
                buttonRight.IsChecked == true &&
                buttonBottom.IsChecked == true)
                buttonAll.IsChecked = true;
            else
                buttonAll.IsChecked = false;

            if (buttonLeft.IsChecked != true &&
                buttonTop.IsChecked != true &&
                buttonRight.IsChecked != true &&
                buttonBottom.IsChecked != true)
                buttonNone.IsChecked = true;

            else
                buttonNone.IsChecked = false;
        }

        /// <summary>
        /// Builds the clone's Side from the buttons. A checked All or None wins and returns early;
        /// otherwise one flag is added per checked side.
        /// </summary>
        private void SetBorderSide()
        {
            if (this.buttonAll.IsChecked == true)
            {
                this.border.Side = StiBorderSides.All;
                return;
            }
            if (this.buttonNone.IsChecked == true)
            {
                this.border.Side = StiBorderSides.None;
                return;
            }

            // Each flag is XORed at most once onto the starting None value, so Left and Right
            // checked gives Left ^ Right.
            StiBorderSides sides = StiBorderSides.None;

            if (this.buttonLeft.IsChecked == true)
            {
                sides ^= StiBorderSides.Left;
            }
            if (this.buttonTop.IsChecked == true)
            {
                sides ^= StiBorderSides.Top;
            }
            if (this.buttonRight.IsChecked == true)
            {
                sides ^= StiBorderSides.Right;
            }
            if (this.buttonBottom.IsChecked == true)
            {
                sides ^= StiBorderSides.Bottom;
            }

            this.border.Side = sides;
        }

        /// <summary>
        /// Copies the clone's values into the controls; the constructor calls it before the first
        /// preview.
        /// </summary>
        private void Init()
        {
            // The size is truncated to an int and shown as combo index size - 1; values outside
            // 1..5 show as 1. For example, Size 3.7 gives 3 and then index 2.
            int size = (int)this.border.Size;
            if (size < 1 || size > 5)
                size = 1;

            this.comboBoxSize.SelectedIndex = size - 1;
            this.colorPickerColor.SelectedBrush = new SolidColorBrush(this.border.Color.ToWpfColor());

            // ListBoxPenStyles_SelectionChanged casts the list index straight back to StiPenStyle.
            // The list items, this mapping and the enum's numeric values therefore have to stay in
            // the same order.
            switch (this.border.Style)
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

            // None and All are matched exactly. Any other combination is decoded flag by flag with
            // a bitwise AND.
            switch (this.border.Side)
            {
                // For None only the None button is checked; the side buttons are left in their
                // current state.
                case StiBorderSides.None:
                    this.buttonNone.IsChecked = true;
                    break;


                // All also checks the four side buttons, so a later CheckSides call keeps All
                // checked.
                case StiBorderSides.All:
                    this.buttonAll.IsChecked = true;

                    this.buttonLeft.IsChecked = true;
                    this.buttonTop.IsChecked = true;
                    this.buttonRight.IsChecked = true;
                    this.buttonBottom.IsChecked = true;
                    break;

                default:
                    if ((this.border.Side & StiBorderSides.Left) > 0)
                    {
                        this.buttonLeft.IsChecked = true;
                    }
                    if ((this.border.Side & StiBorderSides.Top) > 0)
                    {
                        this.buttonTop.IsChecked = true;
                    }
                    if ((this.border.Side & StiBorderSides.Right) > 0)
                    {
                        this.buttonRight.IsChecked = true;
                    }
                    if ((this.border.Side & StiBorderSides.Bottom) > 0)
                    {
                        this.buttonBottom.IsChecked = true;
                    }
                    break;
            }

            this.toggleButtonDropShadow.IsChecked = this.border.DropShadow;

            // Shadow size uses the same truncation and the same 1..5 range as the border size.
            int shadow = (int)this.border.ShadowSize;
            if (shadow < 1 || shadow > 5)
                shadow = 1;

            this.comboBoxShadowSize.SelectedIndex = shadow - 1;

            // The shadow brush is reduced to one color and rebuilt as a WPF brush, keeping its
            // alpha.
            var colorShadow = StiBrush.ToColor(this.border.ShadowBrush);
            this.colorPickerShadowColor.SelectedBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(colorShadow.A, colorShadow.R, colorShadow.G, colorShadow.B));
        }
        #endregion

        #region Events

        /// <summary>
        /// Clicking All when it ends up unchecked does nothing, so the sides and Side stay as they
        /// were. Otherwise all four sides are checked and None is cleared.
        /// </summary>
        private void ButtonAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.buttonAll.IsChecked == false)
                return;

            this.buttonLeft.IsChecked = true;
            this.buttonTop.IsChecked = true;
            this.buttonRight.IsChecked = true;
            this.buttonBottom.IsChecked = true;

            this.buttonNone.IsChecked = false;
            this.border.Side = StiBorderSides.All;

            this.UpdateBorder();
        }

        /// <summary>
        /// The mirror of ButtonAll_Click: an unchecked None is ignored, and a checked None clears
        /// every side and All.
        /// </summary>
        private void ButtonNone_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.buttonNone.IsChecked == false)
                return;

            this.buttonLeft.IsChecked = false;
            this.buttonTop.IsChecked = false;
            this.buttonRight.IsChecked = false;
            this.buttonBottom.IsChecked = false;

            this.buttonAll.IsChecked = false;
            this.border.Side = StiBorderSides.None;

            this.UpdateBorder();
        }

        /// <summary>
        /// Shared by the four side buttons. CheckSides has to run first: a stale All or None state
        /// would otherwise make SetBorderSide override the individual sides.
        /// </summary>
        private void ButtonLTRB_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.CheckSides();
            this.SetBorderSide();

            this.UpdateBorder();
        }

        private void ComboBoxSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Combo indexes 0..4 map to sizes 1..5. With no selection the index is -1, which gives
            // 0.
            this.border.Size = this.comboBoxSize.SelectedIndex + 1;
            this.UpdateBorder();
        }

        private void ListBoxPenStyles_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Marking the event handled stops the routed SelectionChanged from bubbling up to
            // parent controls.
            e.Handled = true;

            // Index 6 maps to None, under the same ordering rule noted in Init.
            this.border.Style = (StiPenStyle)this.listBoxPenStyles.SelectedIndex;
            this.UpdateBorder();
        }

        private void ToggleButtonDropShadow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // An indeterminate toggle state counts as no shadow.
            this.border.DropShadow = this.toggleButtonDropShadow.IsChecked == true;
            this.UpdateBorder();
        }

        private void ComboBoxShadowSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Uses the same index-to-size rule as the border size combo.
            this.border.ShadowSize = this.comboBoxShadowSize.SelectedIndex + 1;
            this.UpdateBorder();
        }

        private void ColorPickerShadowColor_SelectedColorChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Replaces the shadow brush with a new solid brush of the picked color, whatever brush
            // type it had before.
            this.border.ShadowBrush = new StiSolidBrush(this.colorPickerShadowColor.SelectedColor.ToNetColor());
            this.UpdateBorder();
        }

        private void ColorPickerColor_SelectedColorChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Converts the picked WPF color back to the drawing color that the border stores.
            this.border.Color = this.colorPickerColor.SelectedColor.ToNetColor();
            this.UpdateBorder();
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The report is marked modified only on OK, and only when the designer has a report
            // loaded.
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            // Setting DialogResult on a window shown as a dialog closes it and makes ShowDialog
            // return true.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closing without a DialogResult makes ShowDialog return false.
            this.Close();
        }

        /// <summary>
        /// Escape behaves like Cancel, and the key press is marked handled.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Saves the window's size and position on close, with the same 300x300 default used
            // when loading.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(300, 300));
        }
        #endregion

        #region Properties

        /// <summary>
        /// The designer whose report gets flagged as modified on OK.
        /// </summary>
        private readonly StiDesignerControl designerControl;

        /// <summary>
        /// The clone owned by this window; every handler edits it, and the caller's border is never
        /// touched here.
        /// </summary>
        private readonly StiBorder border;

        /// <summary>
        /// Hands out the edited clone. Callers decide from DialogResult whether to use it.
        /// </summary>
        public StiBorder Border => this.border;

        #endregion

        /// <summary>
        /// The order matters: controls exist after InitializeComponent, the clone is made before
        /// Init, and the preview is drawn last.
        /// </summary>
        public StiCloudBorderEditorWindow(StiDesignerControl designerControl, StiBorder border)
        {
            this.InitializeComponent();
            // In the XAML designer it stops here, leaving the fields unset, so the visual designer
            // can build the window without real arguments.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/report_internals_appearance_borders_simple_borders.htm";
            this.Name = StiWindowHelper.GetName(this);
            // Restores the saved window state before any content is filled in.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(300, 300), false);
            this.designerControl = designerControl;

            // Edits go to a clone, so cancelling leaves the border passed in unchanged.
            this.border = (StiBorder)border.Clone();

            this.DoScale();
            this.Localize();

            // The pickers are seeded from the border passed in, whose values still equal the
            // clone's at this point.
            this.colorPickerShadowColor.SelectedColor = StiBrush.ToColor(border.ShadowBrush).ToWpfColor();
            this.colorPickerColor.SelectedColor = border.Color.ToWpfColor();

            this.Init();
            // Draws the first preview explicitly rather than relying on control events fired
            // during Init.
            this.UpdateBorder();
        }   
    }
}
