/*
 * Builds WPF tooltips for designer controls and assigns each one to the given element's ToolTip
 * property, replacing any tooltip already there. Every variant creates a ToolTip with the same
 * static gradient background, a bold header and a wrapped, justified body, and some variants add
 * an image. Most bodies are looked up by key in the localization table. The toolbox variant
 * instead takes its header, picture and description from the component's type, its attributes and
 * an optional localization interface, and each later source overwrites the one before it.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.Wpf
{
	public static class StiSuperToolTipHelper
    {
        /// <summary>
        /// Created once and reused by every tooltip built here; the last argument is the gradient
        /// angle in degrees, so 90 blends the two colours from top to bottom.
        /// </summary>
        private static LinearGradientBrush superToolTipBrush = new LinearGradientBrush
            (Color.FromArgb(0xff, 0xfd, 0xfd, 0xfe), Color.FromArgb(0xff, 228, 228, 240), 90);

		/// <summary>
		/// Uses a panel width limit of 264, the same limit the hot-key overload hard-codes.
		/// </summary>
		public static void SetSuperToolTip(FrameworkElement comp, string header, string bodyKey)
		{
			SetSuperToolTip(comp, header, bodyKey, 264);
		}

		/// <summary>
		/// Passes a null body text, so the body comes only from the localization key; a null or
		/// empty key leaves the body null.
		/// </summary>
		public static void SetSuperToolTip(FrameworkElement button, string header, string bodyKey, int maxWidth)
		{
			SetSuperToolTip(button, header, null, bodyKey, maxWidth);
		}

		/// <summary>
		/// bodyText is shown as given only when bodyKey is null or empty; otherwise the key is
		/// looked up in the HelpDesigner section and bodyText is ignored. maxWidth bounds the whole
		/// stack panel, so the body wraps within it.
		/// </summary>
		public static void SetSuperToolTip(FrameworkElement button, string header, string bodyText, string bodyKey, int maxWidth)
		{
			ToolTip toolTip = new ToolTip();
			toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			toolTip.VerticalOffset = 5;
			toolTip.HasDropShadow = true;
			toolTip.Background = superToolTipBrush;

			StackPanel panel = new StackPanel();
			TextBlock textHeader = new TextBlock();
			TextBlock textBody = new TextBlock();

			panel.Orientation = Orientation.Vertical;
			panel.MaxWidth = maxWidth;

			textHeader.Text = header;
			textHeader.Margin = new Thickness(2);
			textHeader.FontWeight = FontWeights.Bold;

			textBody.Text = string.IsNullOrEmpty(bodyKey) ? bodyText : StiLocalization.Get("HelpDesigner", bodyKey);
			textBody.Margin = new Thickness(6, 2, 1, 0);
			textBody.TextAlignment = TextAlignment.Justify;
			textBody.TextWrapping = TextWrapping.WrapWithOverflow;

			panel.Children.Add(textHeader);
			panel.Children.Add(textBody);
			toolTip.Content = panel;
			
			button.ToolTip = toolTip;
		}

		/// <summary>
		/// Puts the header above a horizontal row holding the picture and the body. Unlike the
		/// other overloads, body here is always a localization key, and maxWidth limits only the
		/// body text block, so the row can be as wide as the image plus maxWidth plus margins.
		/// </summary>
		public static void SetSuperToolTip(FrameworkElement button, string header, string body, int maxWidth, string imageName)
		{
			ToolTip toolTip = new ToolTip();
			toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			toolTip.VerticalOffset = 5;
			toolTip.HasDropShadow = true;
            toolTip.Background = superToolTipBrush;

			StackPanel panel = new StackPanel();
			StackPanel panelH = new StackPanel();
			TextBlock textHeader = new TextBlock();
			TextBlock textBody = new TextBlock();
			
			panel.Orientation = Orientation.Vertical;
			panelH.Orientation = Orientation.Horizontal;

			textHeader.Text = header;
			textHeader.Margin = new Thickness(2);
			textHeader.FontWeight = FontWeights.Bold;

			textBody.Text = StiLocalization.Get("HelpDesigner", body);
			textBody.MaxWidth = maxWidth;
			textBody.Margin = new Thickness(6, 2, 1, 0);
			textBody.TextAlignment = TextAlignment.Justify;
			textBody.TextWrapping = TextWrapping.WrapWithOverflow;			

			Image image = new Image();
			image.Margin = new Thickness(0, 2, 0, 0);
			// imageName is appended as given to a pack path inside the WpfDesign assembly's
			// ToolTip image folder, with no extension added; Stretch.None keeps the bitmap at its
			// natural size.
			image.Source = new BitmapImage(new Uri("/Stimulsoft.Report.WpfDesign;component/Images/ToolTip/" + imageName, UriKind.RelativeOrAbsolute));
			image.Stretch = Stretch.None;
			
			panel.Children.Add(textHeader);
			panelH.Children.Add(image);
			panelH.Children.Add(textBody);
			panel.Children.Add(panelH);
			
			toolTip.Content = panel;
			
			button.ToolTip = toolTip;
		}
		
		/// <summary>
		/// hotKey only decides whether hotKeyHeader is appended to the header; the two are
		/// concatenated directly, so any separator must be part of hotKeyHeader. The body is always
		/// a HelpDesigner localization key.
		/// </summary>
		public static void SetSuperToolTip(FrameworkElement comp, string header, string body, string hotKeyHeader, bool hotKey)
		{
			ToolTip toolTip1 = new ToolTip();
			toolTip1.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			toolTip1.VerticalOffset = 5;
			toolTip1.HasDropShadow = true;
			toolTip1.Background = superToolTipBrush;

			StackPanel panel = new StackPanel();
			TextBlock textTooltip1 = new TextBlock();
			TextBlock textTooltip2 = new TextBlock();

			panel.Orientation = Orientation.Vertical;
			panel.MaxWidth = 264;

			textTooltip1.Margin = new Thickness(2, 2, 2, 2);
			if(hotKey)
				textTooltip1.Text = header + hotKeyHeader;
			else 
				textTooltip1.Text = header;
			textTooltip1.FontWeight = FontWeights.Bold;

			textTooltip2.Margin = new Thickness(8, 0, 2, 0);
			textTooltip2.TextWrapping = TextWrapping.WrapWithOverflow;
			textTooltip2.TextAlignment = TextAlignment.Justify;
			textTooltip2.Text = StiLocalization.Get("HelpDesigner", body);

			panel.Children.Add(textTooltip1);
			panel.Children.Add(textTooltip2);
			toolTip1.Content = panel;
			comp.ToolTip = toolTip1;
		}

		/// <summary>
		/// Shows the tooltip to the right of the element; the picture and the description are each
		/// resolved in stages, and every later stage overwrites the earlier one.
		/// </summary>
		public static void SetToolboxToolbarSuperToolTip(FrameworkElement comp, StiComponent service)
		{
			ToolTip toolTip = new ToolTip();
			toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
			toolTip.HorizontalOffset = 5;
			toolTip.HasDropShadow = true;
			toolTip.Background = superToolTipBrush;

			StackPanel panel = new StackPanel();
			StackPanel panelH = new StackPanel();
			TextBlock text = new TextBlock();
			Image image = new Image();
			TextBlock textDescription = new TextBlock();
			TextBlock textDescriptionExt = new TextBlock();
			
			panel.Orientation = Orientation.Vertical;
			panelH.Orientation = Orientation.Horizontal;
			image.Stretch = Stretch.None;
                // First choice of picture: a PNG named after the component's type name, used only
                // when the type's assembly full name contains Stimulsoft.Report.
                if (service.GetType().Assembly.FullName.IndexOf("Stimulsoft.Report") != -1)
                {
                    BitmapImage image1 = new BitmapImage(
                        new Uri(string.Format(@"pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/ToolTip/{0}.png", service.GetType().Name),
                        UriKind.RelativeOrAbsolute));
                    image.Source = image1;
                }

			// A bitmap attribute replaces that picture when it yields an image. Inside the same
			// branch, a component implementing IStiSuperToolTipLocalization replaces the picture
			// again with its own image, so that interface affects the picture only when the
			// attribute is present.
			object[] attrs = service.GetType().GetCustomAttributes(typeof(StiSuperToolTipBitmapAttribute), true);
			if (attrs != null && attrs.Length > 0) 
			{
				System.Drawing.Image image2 = ((StiSuperToolTipBitmapAttribute)attrs[0]).GetImage();
				if (image2 != null)
				{
					image.Source = StiImageHelper.GetBitmapImageFromImage(image2);
				}

                if (service is IStiSuperToolTipLocalization)
                {
                    image.Source = StiImageHelper.GetBitmapImageFromImage(((IStiSuperToolTipLocalization)service).SuperTooltipImage);
                }
			}

			panelH.Margin = new Thickness(4, 1, 0, 4);
			text.Margin = new Thickness(2, 2, 2, 2);
			text.FontWeight = FontWeights.Bold;
			text.Text = service.ServiceName;

			textDescription.Margin = new Thickness(12, 0, 2, 0);
			textDescription.TextWrapping = TextWrapping.WrapWithOverflow;
			textDescription.TextAlignment = TextAlignment.Justify;
			// The description has a fixed width of 200, so it always wraps at that width
			// regardless of content.
			textDescription.Width = 200;
		    // The lookup key is the type name, under HelpDialogs for StiReportControl types and
		    // under HelpComponents for everything else; a text attribute and then the localization
		    // interface can each override the result.
		    if (service is StiReportControl)
		    {
                textDescription.Text = StiLocalization.Get("HelpDialogs", service.GetType().Name, false);

		    }
		    else
		    {
                textDescription.Text = StiLocalization.Get("HelpComponents", service.GetType().Name, false);
            }
			
            object[] attrs2 = service.GetType().GetCustomAttributes(typeof(StiSuperToolTipTextAttribute), true);
			if (attrs2 != null && attrs2.Length > 0) 
			{
				textDescription.Text = ((StiSuperToolTipTextAttribute)attrs2[0]).Text;
			}

            if (service is IStiSuperToolTipLocalization)
            {
                textDescription.Text = ((IStiSuperToolTipLocalization)service).SuperTooltipText;
            }

			panelH.Children.Add(image);
			panelH.Children.Add(textDescription);
			panel.Children.Add(text);
			panel.Children.Add(panelH);
			toolTip.Content = panel;
			comp.ToolTip = toolTip;
		}
	}
}
