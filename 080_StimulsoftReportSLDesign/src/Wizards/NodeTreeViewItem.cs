/*
 * A tree item that carries the Node it shows, set by Node.AttachTo, and can host a checkbox
 * header. The static factories build a panel of checkbox, optional image and optional text. The
 * checkbox Tag points back to its item, so one shared static handler raises that item's
 * CheckedChanged on both check and uncheck. IsChecked and GetTextFromNode read the header by
 * position: checkbox at index 0, text block last.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign.Notes;
using Stimulsoft.Report.SLDesign.ImageCache;

namespace Stimulsoft.Report.SLDesign.Wizards
{
	public class NodeTreeViewItem : StiTreeViewItem
	{
		#region Fields
		public Node Node;
		#endregion

		#region Events
        public event EventHandler CheckedChanged;
        private void InvokeCheckedChanged()
        {
            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }
		#endregion

		#region Methods
		public static NodeTreeViewItem GetCheckedNodeTreeViewItem(
			string text, StiDictionaryImageId image)
		{
			NodeTreeViewItem item = new NodeTreeViewItem();
			item.Header = GetCheckNodeContent(item, text, 
				StiSLDictionaryImageCache.GetImage(image));

			return item;
		}

		public static NodeTreeViewItem GetCheckedNodeTreeViewItem(
			string text, Image image)
		{
			NodeTreeViewItem item = new NodeTreeViewItem();
			item.Header = GetCheckNodeContent(item, text, image);

			return item;
		}

		/// <summary>
		/// Works for panels of one to three children, such as [text], [image, text] or [checkbox,
		/// image, text]. Any other shape returns null, for example a header built without text,
		/// [checkbox, image], whose second child is an Image.
		/// </summary>
		public string GetTextFromNode()
		{
			StackPanel headerAsPanel = this.Header as StackPanel;
			if (headerAsPanel != null)
			{
                if ((headerAsPanel.Children.Count == 1) && (headerAsPanel.Children[0] is TextBlock))
                {
                    return ((TextBlock)headerAsPanel.Children[0]).Text;
                }
                else if ((headerAsPanel.Children.Count == 2) && (headerAsPanel.Children[1] is TextBlock))
                {
                    return ((TextBlock)headerAsPanel.Children[1]).Text;
                }
                else if ((headerAsPanel.Children.Count == 3) && (headerAsPanel.Children[2] is TextBlock))
                {
                    return ((TextBlock)headerAsPanel.Children[2]).Text;
                }
            }
            
            return null;
		}

		private static StackPanel GetCheckNodeContent(
			NodeTreeViewItem item, string text, Image image)
		{
			StackPanel panel = new StackPanel();
			panel.Orientation = Orientation.Horizontal;

			StiCheckBox checkBox = new StiCheckBox();
			checkBox.Margin = new Thickness(0, 0, 2, 0);
			checkBox.VerticalAlignment = VerticalAlignment.Center;
			checkBox.Tag = item;
            // Check and uncheck both go through one static handler, which finds the owning item
            // through the Tag set just above.
            checkBox.Checked += new RoutedEventHandler(checkBox_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(checkBox_CheckedChanged);
			panel.Children.Add(checkBox);

			if (image != null)
			    panel.Children.Add(image);

			if (text != null)
			{
			    TextBlock textBlock = new TextBlock();
			    textBlock.Margin = new Thickness(4, 1, 1, 1);
			    textBlock.Text = text;
			    textBlock.VerticalAlignment = VerticalAlignment.Center;
			    panel.Children.Add(textBlock);
			}

			return panel;
		}

        /// <summary>
        /// Only checkboxes built by this class subscribe; a checkbox from Node's own check header
        /// carries the Tag but raises no CheckedChanged.
        /// </summary>
        private static void checkBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            StiCheckBox checkBox = sender as StiCheckBox;
            NodeTreeViewItem item = checkBox.Tag as NodeTreeViewItem;
            item.InvokeCheckedChanged();
        }

		/// <summary>
		/// Returns null unless the header is a panel whose first child is a checkbox, the layout
		/// both check-header builders produce.
		/// </summary>
		private StiCheckBox GetCheckBox()
		{
			Panel headerAsPanel = this.Header as Panel;
			if (headerAsPanel == null || headerAsPanel.Children.Count == 0)
				return null;

			if (headerAsPanel.Children[0] is StiCheckBox)
				return headerAsPanel.Children[0] as StiCheckBox;

			return null;
		}

		/// <summary>
		/// Reads false when there is no checkbox or its state is null; a set is ignored when there
		/// is no checkbox.
		/// </summary>
		public bool IsChecked
		{
			get
			{
				StiCheckBox checkBox1 = GetCheckBox();
				if (checkBox1 == null)
					return false;

				bool? chk = checkBox1.IsChecked;
				return chk.HasValue ? chk.Value : false;
			}
			set
			{
				StiCheckBox checkBox1 = GetCheckBox();
				if (checkBox1 == null)
					return;

				checkBox1.IsChecked = value;
			}
		} 
		#endregion
	}
}
