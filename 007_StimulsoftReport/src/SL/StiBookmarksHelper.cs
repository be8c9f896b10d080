/*
 * Builds and updates bookmark tree item headers. Each header is a horizontal StackPanel holding an
 * icon chosen by StiBookmarksImage, followed by the caption text. UpdateTreeViewImage relies on
 * that layout and swaps the icon at index 0.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml;
using Stimulsoft.Controls.SL;
#endregion

namespace Stimulsoft.Report.SL
{
	internal static class StiBookmarksHelper
	{
		#region Methods
		internal static StackPanel GetTreeViewContent(string text, StiBookmarksImage bookmarksImage)
		{
			StackPanel stackPanel = new StackPanel();
			stackPanel.Orientation = Orientation.Horizontal;
			// An image value other than Item, Items or Report adds no icon, so the text block
			// becomes the first child.
			switch (bookmarksImage)
			{
				case (StiBookmarksImage.Item): stackPanel.Children.Add(new Item()); break;
				case (StiBookmarksImage.Items): stackPanel.Children.Add(new Items()); break;
				case (StiBookmarksImage.Report): stackPanel.Children.Add(new global::Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml.Report()); break;
			}

			TextBlock textBlock = new TextBlock();
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(3, 0, 3, 0);
			textBlock.Text = text;
			stackPanel.Children.Add(textBlock);

			return stackPanel;
		}

		/// <summary>
		/// Expects item.Header to be a StackPanel and replaces its first child. That child is the
		/// icon only when the header came from GetTreeViewContent with a matching image value. Any
		/// other image value leaves the header unchanged.
		/// </summary>
		internal static void UpdateTreeViewImage(StiTreeViewItem item, StiBookmarksImage bookmarksImage)
		{
			switch (bookmarksImage)
			{
				case StiBookmarksImage.Item: (((StackPanel)item.Header).Children)[0] = (new Item()); break;
				case StiBookmarksImage.Items: (((StackPanel)item.Header).Children)[0] = (new Items()); break;
				case StiBookmarksImage.Report: (((StackPanel)item.Header).Children)[0] = (new global::Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml.Report()); break;
			}			
		}		
		#endregion	
	}
}
