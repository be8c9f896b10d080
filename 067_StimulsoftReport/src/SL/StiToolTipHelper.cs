/*
 * Builds themed ToolTip controls for Silverlight elements and attaches them with ToolTipService.
 * The overloads differ in content: a bold title over a wrapped body, a body alone, a title above a
 * packaged image and body, a grid with a caller-supplied image, or plain text. Bodies wrap at a
 * maximum width of 264. Every tooltip takes its background from brushes that the static
 * constructor reads once. Each is shifted 4 units away from the element in the direction of its
 * placement, though some overloads handle only some placements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.SL
{	
	public sealed class StiToolTipHelper
    {
        #region Fields
        /// <summary>
        /// Shared background for ordinary tooltips, filled by the static constructor. It is null if
        /// the key is missing or the brush is not a LinearGradientBrush, and that null is then
        /// assigned as each tooltip's Background.
        /// </summary>
        private static LinearGradientBrush toolTipBackgound = null;
        /// <summary>
        /// Background used only by the property-grid form of the body-only overload.
        /// </summary>
        private static LinearGradientBrush toolTipBackgoundPropGrid = null;
        private static bool isDrawShadow = true;
        #endregion

        #region Properties
        public static bool IsDrawShadow
        {
            get
            {
                return isDrawShadow;
            }
            set
            {
                isDrawShadow = value;
            }
        }
        #endregion

        #region Methods
		public static void SetToolTip(DependencyObject control, string title, string body)
		{
            // The defaults place the tooltip below the element, 4 units down.
            SetToolTip(control, title, body, PlacementMode.Bottom, 4); 
		}

        public static void SetToolTip(DependencyObject control, string title, string body,
            PlacementMode placement, double verticalOffset)
        {
            var stackPanel = new StackPanel();
            var titleTextBlock = new TextBlock();
            titleTextBlock.Margin = new Thickness(1, 2, 2, 2);
            titleTextBlock.FontWeight = System.Windows.FontWeights.SemiBold;
            titleTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            titleTextBlock.Text = title;

            var bodyTextBlock = new TextBlock();
            bodyTextBlock.Margin = new Thickness(5, 2, 1, 0);
            bodyTextBlock.TextAlignment = System.Windows.TextAlignment.Left;
            bodyTextBlock.MaxWidth = 264;
            bodyTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            bodyTextBlock.Text = body;

            stackPanel.Children.Add(titleTextBlock);
            stackPanel.Children.Add(bodyTextBlock);

            var tooltip = new ToolTip();
            tooltip.BorderBrush = System.Windows.Media.Brushes.DimGray;
            tooltip.Background = toolTipBackgound;
            tooltip.Placement = placement;

            // Only Bottom and Top use verticalOffset, which is negated for Top so the tooltip
            // moves up, away from the element; other placements get no offset.
            if (placement == PlacementMode.Bottom)
                tooltip.VerticalOffset = verticalOffset;
            else if (placement == PlacementMode.Top)
                tooltip.VerticalOffset = -verticalOffset;

            tooltip.Content = stackPanel;

            // Setting the attached tooltip replaces any earlier one on the same element, so
            // repeated calls do not stack.
            ToolTipService.SetToolTip(control, tooltip);
        }

		public static void SetToolTip(DependencyObject control, string body)
		{
			SetToolTip(control, PlacementMode.Bottom, body);
		}

		public static void SetToolTip(DependencyObject control, PlacementMode placement, string body)
		{
            // Defaults to the ordinary, non-property-grid colors.
            SetToolTip(control, placement, body, false);
		}
		
        public static void SetToolTip(DependencyObject control, PlacementMode placement, string body, bool isPropertyGrid)
		{
			var bodyTextBlock = new TextBlock();
			bodyTextBlock.Margin = new Thickness(2, 1, 1, 1);
            bodyTextBlock.TextAlignment = TextAlignment.Left;
            bodyTextBlock.MaxWidth = 264;
			bodyTextBlock.TextWrapping = TextWrapping.Wrap;
			bodyTextBlock.Text = body;

            var tooltip = new ToolTip();

            // The property-grid variant uses a lighter gray border and its own background brush.
            if (isPropertyGrid)
            {
                tooltip.BorderBrush = Brushes.Gray;
                tooltip.Background = toolTipBackgoundPropGrid;
            }
            else
            {
                tooltip.BorderBrush = Brushes.DimGray;
                tooltip.Background = toolTipBackgound;
            }

			tooltip.Placement = placement;

			// Only Bottom and Right are offset here; Top and Left tooltips sit flush with the
			// element.
			if (placement == PlacementMode.Bottom) tooltip.VerticalOffset = 4d;
			else if (placement == PlacementMode.Right) tooltip.HorizontalOffset = 4d;

			tooltip.Content = bodyTextBlock;

			ToolTipService.SetToolTip(control, tooltip);
		}

		public static void SetToolTip(DependencyObject control, string title, string body, string toolTipImage, PlacementMode placement)
		{
			var stackPanel = new StackPanel();
			var infoStackPanel = new StackPanel();

			infoStackPanel.Orientation = Orientation.Horizontal;

			var titleTextBlock = new TextBlock();
			titleTextBlock.Margin = new Thickness(1, 2, 2, 2);
			titleTextBlock.FontWeight = System.Windows.FontWeights.SemiBold;
			titleTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
			titleTextBlock.Text = title;

			var bodyTextBlock = new TextBlock();
			bodyTextBlock.MaxWidth = 264;
			bodyTextBlock.Margin = new Thickness(4, 0, 2, 2);
			bodyTextBlock.TextAlignment = TextAlignment.Left;
			bodyTextBlock.TextWrapping = TextWrapping.Wrap;
			bodyTextBlock.Text = body;

			var image = new Image();
			// toolTipImage is a file name appended to the Images/ToolTip folder of the
			// Stimulsoft.Report.SLDesign assembly, so it must name a resource packaged there.
			image.Source = new BitmapImage(new Uri("/Stimulsoft.Report.SLDesign;component/Images/ToolTip/" + toolTipImage, UriKind.RelativeOrAbsolute));
			// Stretch.None shows the image at its native pixel size, to the left of the body text.
			image.Stretch = System.Windows.Media.Stretch.None;
			image.Margin = new Thickness(0, 2, 0, 2);

            stackPanel.Children.Add(titleTextBlock);

			infoStackPanel.Children.Add(image);
			infoStackPanel.Children.Add(bodyTextBlock);

			stackPanel.Children.Add(infoStackPanel);

			var tooltip = new ToolTip();
			tooltip.BorderBrush = Brushes.DimGray;
			tooltip.Background = toolTipBackgound;
			tooltip.Content = stackPanel;			
			tooltip.Placement = placement;

			if (placement == PlacementMode.Top) tooltip.VerticalOffset = -4d;
			else if (placement == PlacementMode.Bottom) tooltip.VerticalOffset = 4d;
			else if (placement == PlacementMode.Right) tooltip.HorizontalOffset = 4d;
			else if (placement == PlacementMode.Left) tooltip.HorizontalOffset = -4d;

			ToolTipService.SetToolTip(control, tooltip);
		}

		public static void SetToolTip(DependencyObject control, string title, string body, Image bodyImage, PlacementMode placement)
		{
			// Two rows and two columns: the title spans the top row, the body sits at row 1,
			// column 1, and the optional image goes at row 1, column 0. The first row and column
			// are Auto-sized, so column 0 collapses when no image is added.
			var grid = new Grid();
			var rowDef1 = new RowDefinition();
			rowDef1.Height = new GridLength(1, GridUnitType.Auto);
			var rowDef2 = new RowDefinition();
			grid.RowDefinitions.Add(rowDef1);
			grid.RowDefinitions.Add(rowDef2);
			var colDef1 = new ColumnDefinition();
			colDef1.Width = new GridLength(1, GridUnitType.Auto);
			var colDef2 = new ColumnDefinition();
			grid.ColumnDefinitions.Add(colDef1);
			grid.ColumnDefinitions.Add(colDef2);

			var titleTextBlock = new TextBlock();
			titleTextBlock.Margin = new Thickness(1, 2, 2, 2);
			titleTextBlock.FontWeight = System.Windows.FontWeights.SemiBold;
			titleTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
			titleTextBlock.Text = title;
			titleTextBlock.SetValue(Grid.ColumnSpanProperty, 2);

			var bodyTextBlock = new TextBlock();
			bodyTextBlock.Margin = new Thickness(4, 0, 2, 2);
			bodyTextBlock.MaxWidth = 264;
			bodyTextBlock.TextAlignment = TextAlignment.Left;
			bodyTextBlock.TextWrapping = TextWrapping.Wrap;
			bodyTextBlock.Text = body;					
			bodyTextBlock.SetValue(Grid.RowProperty, 1);
			bodyTextBlock.SetValue(Grid.ColumnProperty, 1);

			grid.Children.Add(titleTextBlock);
			grid.Children.Add(bodyTextBlock);

			// The caller's Image is changed in place and made a child of this grid, so it must not
			// already have another parent. An image without a Source is left out.
			if (bodyImage != null && bodyImage.Source != null)
			{
				bodyImage.Margin = new Thickness(3);
				bodyImage.SetValue(Grid.RowProperty, 1);
				bodyImage.VerticalAlignment = System.Windows.VerticalAlignment.Top;

				grid.Children.Add(bodyImage);
			}

			var tooltip = new ToolTip();
			tooltip.BorderBrush = Brushes.DimGray;
			tooltip.Background = toolTipBackgound;
			tooltip.Content = grid;
			tooltip.Placement = placement;

			if (placement == PlacementMode.Top) tooltip.VerticalOffset = -4d;
			else if (placement == PlacementMode.Bottom) tooltip.VerticalOffset = 4d;
			else if (placement == PlacementMode.Right) tooltip.HorizontalOffset = 4d;
			else if (placement == PlacementMode.Left) tooltip.HorizontalOffset = -4d;
			
			ToolTipService.SetToolTip(control, tooltip);
		}
		
        public static void SetSimpleToolTip(DependencyObject control, string body)
        {
            SetSimpleToolTip(control, body, PlacementMode.Bottom);
        }

        public static void SetSimpleToolTip(DependencyObject control, string body, PlacementMode placement)
        {
            var tooltip = new ToolTip();
            tooltip.BorderBrush = Brushes.DimGray;
            tooltip.Background = toolTipBackgound;
            // The string itself is the content, with no wrapping or width limit set here.
            tooltip.Content = body;
            tooltip.Placement = placement;

            if (placement == PlacementMode.Top) tooltip.VerticalOffset = -4d;
            else if (placement == PlacementMode.Bottom) tooltip.VerticalOffset = 4d;
            else if (placement == PlacementMode.Right) tooltip.HorizontalOffset = 4d;
            else if (placement == PlacementMode.Left) tooltip.HorizontalOffset = -4d;

            ToolTipService.SetToolTip(control, tooltip);
        }

        /// <summary>
        /// The brushes are read once, the first time the class is used, and are not read again, so
        /// a later theme change does not reach them.
        /// </summary>
        static StiToolTipHelper()
        {
            toolTipBackgound = Stimulsoft.Controls.SL.StiThemesHelper.GetBrush("SuperToolTipBackgound") as LinearGradientBrush;
            toolTipBackgoundPropGrid = Stimulsoft.Controls.SL.StiThemesHelper.GetBrush("SuperToolTipBackgoundPropGrid") as LinearGradientBrush;
        }
        #endregion
    }
}
