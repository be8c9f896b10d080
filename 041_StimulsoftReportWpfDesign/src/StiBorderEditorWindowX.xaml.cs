/*
 * A WPF dialog that edits a copy of a report border: which sides are drawn, pen style, line size
 * and color, plus drop shadow, shadow size and shadow color. The constructor clones the incoming
 * border, fills in localized text and images, then calls Init to push the copy's values into the
 * controls and UpdateBorder to draw an 80 by 80 preview. Every control handler writes its value
 * into the copy and then calls UpdateBorder, so the preview always matches the copy. OK sets
 * DialogResult to true, while Cancel and Escape close without it. The edited copy is read back
 * through Border.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiBorderEditorWindowX.xaml
    /// </summary>
	public partial class StiBorderEditorWindowX
	{
		#region Properties
		/// <summary>
		/// Working copy edited by every handler; it stays null until the constructor clones the
		/// caller's border, which the color picker handlers check for.
		/// </summary>
		private StiBorder border;
		public StiBorder Border
		{
			get
			{
				return this.border;
			}
		}
		#endregion

		/// <summary>
		/// Design-mode rendering stops right after InitializeComponent, so none of the
		/// localization, window-state or border setup runs in the XAML designer.
		/// </summary>
		public StiBorderEditorWindowX(StiWpfDesignerControl designer, StiBorder border)
		{
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

			this.HelpUrl = StiHelpProvider.Report.SimpleBorders;
            this.Name = StiWindowHelper.GetName(this);

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

			// The dialog works on a clone, so the caller's border object is not changed by any
			// edit made here.
			this.border = (StiBorder)border.Clone();

            this.Localize();
			this.buttonNone.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderNone());
			this.buttonAll.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderAll());

			this.toggleButtonDropShadow.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderShadow());

            // Both pickers are set from the incoming border before Init, which sets the main color
            // again from the clone; the two hold the same values at this point.
            this.colorPickerShadowColor.SelectedColor = StiBrush.ToColor(border.ShadowBrush).ToWpfColor();
            this.colorPickerColor.SelectedColor = border.Color.ToWpfColor();

			// Order matters: images and controls must be filled before UpdateBorder, which reads
			// only the cloned border to build the preview.
			this.DoScaling();
            this.Init();
			this.UpdateBorder();
		}

		/// <summary>
		/// Loads the image for each pen-style list entry; the solid entry reuses the all-sides
		/// editor image.
		/// </summary>
		private void DoScaling()
		{
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.Editor.BorderAll(), this.imageSolid);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.Dash(), this.imageDash);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.DashDot(), this.imageDashDot);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.DashDotDot(), this.imageDashDotDot);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.Dot(), this.imageDot);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.Double(), this.imageDouble);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.None(), this.imageNone);

		}

		/// <summary>
		/// Rebuilds the preview from scratch; clearing rootBorder first means each call replaces
		/// the previous drawing instead of stacking on top of it.
		/// </summary>
		private void UpdateBorder()
		{
            this.rootBorder.Children.Clear();

			switch (this.border.Style)
			{
				case StiPenStyle.Solid:
					{
						#region Solid
						// Solid uses a white 80 by 80 Border whose thickness is the border size on
						// each present side and 0 on absent ones; for example, Size 2 with only
						// Left and Top gives Thickness(2, 2, 0, 0).
						var rect = new Border
						{
							Background = System.Windows.Media.Brushes.White,
							Width = 80,
							Height = 80,
							BorderBrush = new SolidColorBrush(this.border.Color.ToWpfColor()),
							BorderThickness = new Thickness(
								border.IsLeftBorderSidePresent ? this.border.Size : 0,
								border.IsTopBorderSidePresent ? this.border.Size : 0,
								border.IsRightBorderSidePresent ? this.border.Size : 0,
								border.IsBottomBorderSidePresent ? this.border.Size : 0
							)
						};
						this.rootBorder.Children.Add(rect);
						#endregion
						break;
					}

				case StiPenStyle.Double:
					{
						#region Double
						// Double ignores Size and draws two 1-pixel outlines: an outer 80 by 80
						// one with the white background and an inner 76 by 76 one, each showing
						// only the present sides.
						var rectLarge = new Border
						{
                            Background = System.Windows.Media.Brushes.White,
							Width = 80,
							Height = 80,
							BorderBrush = new SolidColorBrush(this.border.Color.ToWpfColor()),
							BorderThickness = new Thickness(
								border.IsLeftBorderSidePresent ? 1 : 0,
								border.IsTopBorderSidePresent ? 1 : 0,
								border.IsRightBorderSidePresent ? 1 : 0,
								border.IsBottomBorderSidePresent ? 1 : 0
							)
						};

						var rectSmall = new Border
						{
							Width = 80 - 4,
							Height = 80 - 4,
							BorderBrush = new SolidColorBrush(this.border.Color.ToWpfColor()),
							BorderThickness = new Thickness(
								border.IsLeftBorderSidePresent ? 1 : 0,
								border.IsTopBorderSidePresent ? 1 : 0,
								border.IsRightBorderSidePresent ? 1 : 0,
								border.IsBottomBorderSidePresent ? 1 : 0
							)
						};

						this.rootBorder.Children.Add(rectLarge);
						this.rootBorder.Children.Add(rectSmall);
						#endregion
						break;
					}

                case StiPenStyle.None:
					{
						#region None
						// None draws only the white square with no outline, whatever sides are
						// set.
						var rect = new Border
						{
							Background = System.Windows.Media.Brushes.White,
							Width = 80,
							Height = 80
						};

						this.rootBorder.Children.Add(rect);
						#endregion
						break;
					}

				// The dashed and dotted styles draw each present side as its own line figure in an
				// 80 by 80 box, dashed by the array for the current style.
				default:
					{
						var path = new System.Windows.Shapes.Path();
						var pathGeometry = new System.Windows.Media.PathGeometry();
                            
                        if (border.IsLeftBorderSidePresent)
						{
							// No StartPoint is set, so the figure starts at the default origin
							// (0,0): left runs (0,0) to (0,80) and top runs (0,0) to (80,0).
							var pathFigure = new System.Windows.Media.PathFigure();
							pathFigure.Segments.AddLineSegment(0, 80);

							pathGeometry.Figures.Add(pathFigure);
						}

                        if (border.IsTopBorderSidePresent)
						{
							var pathFigure = new System.Windows.Media.PathFigure();
							pathFigure.Segments.AddLineSegment(80, 0);

							pathGeometry.Figures.Add(pathFigure);
						}

                        if (border.IsRightBorderSidePresent)
						{
							var pathFigure = new System.Windows.Media.PathFigure()
							{
								StartPoint = new Point(80, 0)
							};
							pathFigure.Segments.AddLineSegment(80, 80);

							pathGeometry.Figures.Add(pathFigure);
						}

                        if (border.IsBottomBorderSidePresent)
						{
							var pathFigure = new System.Windows.Media.PathFigure()
							{
								StartPoint = new Point(0, 80)
							};
							pathFigure.Segments.AddLineSegment(80, 80);

							pathGeometry.Figures.Add(pathFigure);
						}

						path.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(this.border.Style);
                        path.Fill = System.Windows.Media.Brushes.White;
						path.Data = pathGeometry;

						// The 8-pixel left and top margin shifts the path, and the stroke
						// thickness follows the border size, so a Size 3 dash is drawn 3 pixels
						// wide.
						path.Margin = new Thickness(8, 8, 0, 0);
						path.Stroke = new SolidColorBrush(this.border.Color.ToWpfColor());
						path.StrokeThickness = this.border.Size;
						this.rootBorder.Children.Add(path);
						break;
					}
			}
		}

		/// <summary>
		/// Keeps All and None in step with the four side toggles. IsChecked is a nullable bool, so
		/// comparing with true or false means an indeterminate toggle counts as neither; with Left
		/// and Top checked only, both All and None end up unchecked.
		/// </summary>
		private void  CheckSides()
		{
			var isLeft = this.buttonLeft.IsChecked;
			var isTop = this.buttonTop.IsChecked;
			var isRight = this.buttonRight.IsChecked;
			var isBottom = this.buttonBottom.IsChecked;

			if (isLeft == true && isTop == true && isRight == true && isBottom == true)
				this.buttonAll.IsChecked = true;
			else
				this.buttonAll.IsChecked = false;

			if (this.buttonLeft.IsChecked == false && this.buttonTop.IsChecked == false && this.buttonRight.IsChecked == false && this.buttonBottom.IsChecked == false)
				this.buttonNone.IsChecked = true;
			else
				this.buttonNone.IsChecked = false;
		}
		
		/// <summary>
		/// All takes priority, then None; otherwise the flags of the checked sides are OR-ed, so
		/// Left and Bottom give Left | Bottom.
		/// </summary>
		private void SetBorderSide()
		{
			if (this.buttonAll.IsChecked == true)
				this.border.Side = StiBorderSides.All;
			else if (this.buttonNone.IsChecked == true)
				this.border.Side = StiBorderSides.None;
			else
			{
				var side = StiBorderSides.None;
				if (this.buttonLeft.IsChecked == true)
					side |= StiBorderSides.Left;
				
				if (this.buttonTop.IsChecked == true)
					side |= StiBorderSides.Top;
				
				if (this.buttonRight.IsChecked == true)
					side |= StiBorderSides.Right;
				
				if (this.buttonBottom.IsChecked == true)
					side |= StiBorderSides.Bottom;
				
				this.border.Side = side;
			}
		}

		/// <summary>
		/// Copies the cloned border into the controls; the constructor calls it once before the
		/// first preview.
		/// </summary>
		private void  Init()
		{
			#region Size
			// The size list holds 1 to 5 at indexes 0 to 4; a size outside that range falls back
			// to 1, so Size 3 selects index 2 and Size 0 or 7 selects index 0.
			int size = (int) this.border.Size;
			if (size < 1 || size > 5)
				size = 1;

			this.comboBoxSize.SelectedIndex = size - 1;
			#endregion

			#region Color
			this.colorPickerColor.SelectedColor = this.border.Color.ToWpfColor();
			#endregion

			#region Style
			var style = this.border.Style;
			// These indexes must match the numeric values of StiPenStyle, because
			// listBoxPenStylesSelectionChanged casts the selected index straight back to the enum.
			switch (style)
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
			#endregion

			#region Sides
			var sides = this.border.Side;
			switch (sides)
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

				default:
					// Mixed sides are decoded bit by bit; only the toggles for present sides are
					// checked, and All and None are left as they are.
					if (((int)this.border.Side & (int)StiBorderSides.Left) > 0)
						this.buttonLeft.IsChecked = true;
					if (((int)this.border.Side & (int)StiBorderSides.Top) > 0)
						this.buttonTop.IsChecked = true;
					if (((int)this.border.Side & (int)StiBorderSides.Right) > 0)
						this.buttonRight.IsChecked = true;
					if (((int)this.border.Side & (int)StiBorderSides.Bottom) > 0)
						this.buttonBottom.IsChecked = true;
					break;
			}
			#endregion

			#region Dropshadow
			this.toggleButtonDropShadow.IsChecked = this.border.DropShadow;
			#endregion

			#region ShadowSize
			// Shadow size uses the same 1 to 5 range and the same fallback to 1 as the line size.
			int shadowSize = (int)this.border.ShadowSize;
			if (shadowSize < 1 || shadowSize > 5)
				shadowSize = 1;

			this.comboBoxShadowSize.SelectedIndex = shadowSize - 1;
			#endregion

			#region ShadowColor

			var sColor = StiBrush.ToColor(this.border.ShadowBrush);
            // The drawing color's alpha is kept along with its RGB channels, so a semi-transparent
            // shadow brush stays semi-transparent in the picker.
            this.colorPickerShadowColor.SelectedColor = System.Windows.Media.Color.FromArgb(sColor.A, sColor.R, sColor.G, sColor.B);
			#endregion
		}		

        #region Events
		/// <summary>
		/// Only checking All has an effect; unchecking it leaves the side toggles and the border
		/// unchanged.
		/// </summary>
		private void buttonAllClick(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.buttonAll.IsChecked == false) return;

			this.buttonLeft.IsChecked = true;
			this.buttonTop.IsChecked = true;
			this.buttonRight.IsChecked = true;
			this.buttonBottom.IsChecked = true;
			this.buttonNone.IsChecked = false;

			this.border.Side = StiBorderSides.All;
			this.UpdateBorder();
		}

		/// <summary>
		/// Checking None clears every side toggle and All; unchecking None does nothing.
		/// </summary>
		private void buttonNoneClick(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.buttonNone.IsChecked == false) return;

			this.buttonLeft.IsChecked = false;
			this.buttonTop.IsChecked = false;
			this.buttonRight.IsChecked = false;
			this.buttonBottom.IsChecked = false;
			this.buttonAll.IsChecked = false;

			this.border.Side = StiBorderSides.None;
			this.UpdateBorder();
		}

		/// <summary>
		/// Shared by the four side toggles. CheckSides must run before SetBorderSide: if All was
		/// checked and Left is then unchecked, a stale All would otherwise make SetBorderSide set
		/// All again.
		/// </summary>
		private void buttonLTRBClick(object sender, System.Windows.RoutedEventArgs e)
		{
			this.CheckSides();
			this.SetBorderSide();
			this.UpdateBorder();
		}

		private void comboBoxSizeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Index 0 to 4 maps back to size 1 to 5, the reverse of Init.
			this.border.Size = comboBoxSize.SelectedIndex + 1;
			this.UpdateBorder();
		}

		private void listBoxPenStylesSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Relies on the list order matching the enum values, as set up in Init.
			this.border.Style = (StiPenStyle) this.listBoxPenStyles.SelectedIndex;
			this.UpdateBorder();
		}
		
		private void toggleButtonDropShadowClick(object sender, System.Windows.RoutedEventArgs e)
		{
            // An indeterminate toggle state is stored as no shadow.
            this.border.DropShadow = this.toggleButtonDropShadow.IsChecked.GetValueOrDefault();
			this.UpdateBorder();
		}

		private void comboBoxShadowSizeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			this.border.ShadowSize = this.comboBoxShadowSize.SelectedIndex + 1;
			this.UpdateBorder();
		}
        #endregion

		#region Methods
		private void Localize()
		{
            this.Title = StiLocalization.Get("PropertyMain", "Border"); 
			// Any ampersand in the localized button captions is removed before they are shown.
			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

			this.labelSolid.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
			this.labelDash.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
			this.labelDashDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
			this.labelDashDotDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
			this.labelDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
			this.labelDouble.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
			this.labelNone.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
			this.groupSides.Header = StiLocalization.Get("PropertyMain", "Sides");
			this.groupPenStyle.Header = StiLocalization.Get("PropertyMain", "Style");
			this.groupShadow.Header = StiLocalization.Get("PropertyMain", "Shadow");
			this.groupBorder.Header = StiLocalization.Get("PropertyMain", "Border");
            this.labelDropShadow.Text =  StiLocalization.Get("PropertyMain", "DropShadow");
			this.labelShadowSize.Text = StiLocalization.Get("PropertyMain", "ShadowSize");
			this.labelShadowColor.Text = StiLocalization.Get("PropertyMain", "Color");
			this.labelSize.Text = StiLocalization.Get("PropertyMain", "Size");
			this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color");
		}
		#endregion

		private void buttonOkClick(object sender, System.Windows.RoutedEventArgs e)
		{
			// Setting DialogResult closes a window shown as a dialog with a true result; Cancel
			// and Escape close it without setting one.
			this.DialogResult = true;
		}

		private void buttonCancelClick(object sender, System.Windows.RoutedEventArgs e)
		{
			this.Close();
		}

		private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Marking the key as handled stops Escape from being processed any further once
				// the window closes.
				e.Handled = true;
				this.Close();
			}
		}

        private void Window_Closed(object sender, EventArgs e)
        {
			// Stores the window state on close through the same helper that restored it in the
			// constructor.
			StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(700, 800));
        }

		private void colorPickerShadowColorSelectedColorChanged(object sender, RoutedEventArgs e)
		{
			// Guards against the picker raising its event before the clone exists, which would
			// otherwise dereference a null border.
			if (this.border == null) return;

			this.border.ShadowBrush = new StiSolidBrush(this.colorPickerShadowColor.SelectedColor.ToNetColor());
			this.UpdateBorder();
		}

		private void colorPickerColorSelectedColorChanged(object sender, RoutedEventArgs e)
		{
			if (this.border == null) return;

            this.border.Color = this.colorPickerColor.SelectedColor.ToNetColor();
			this.UpdateBorder();
		}
    }
}
