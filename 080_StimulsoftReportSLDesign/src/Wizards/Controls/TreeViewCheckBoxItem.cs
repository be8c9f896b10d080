/*
 * A tree item whose header is a checkbox holding a horizontal panel of an image followed by a text
 * block. Checking makes the text bold and unchecking makes it normal, and both changes raise
 * CheckedChanged. The constructors build the same layout, either from an image id looked up in the
 * image cache or from a ready Image. Text and IsChecked pass straight through to the inner text
 * block and checkbox, and ImagePath swaps the image in place.
 */
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign.ImageCache;

namespace Stimulsoft.Report.SLDesign.Wizards.Controls
{
	public class TreeViewCheckBoxItem : StiTreeViewItem
	{
		#region Fields
		private TextBlock textBlock;
		internal StiCheckBox checkBox;
		#endregion

		#region Properties
		public string Text
		{
			get
			{
				return this.textBlock.Text;
			}
			set
			{
				this.textBlock.Text = value;				
			}
		}

		/// <summary>
		/// Set-only. With [image, text] the count is 2, so the old image is removed and the new one
		/// inserted at the front, giving [new image, text]; with fewer children nothing is removed
		/// before the insert.
		/// </summary>
		public StiDictionaryImageId ImagePath
		{
			set
			{
                Image image = StiSLDictionaryImageCache.GetImage(value);
                if (((StackPanel)this.checkBox.Content).Children.Count >= 2)
                    ((StackPanel)this.checkBox.Content).Children.RemoveAt(0);
                ((StackPanel)this.checkBox.Content).Children.Insert(0, image);
			}
		}


        public bool IsChecked
        {
            get
            {
                return checkBox.IsChecked;
            }
            set
            {
                checkBox.IsChecked = value;
            }
        }
		#endregion

		#region Methods.Events
		private void checkBox_Unchecked(object sender, RoutedEventArgs e)
		{
			this.textBlock.FontWeight = FontWeights.Normal;
            this.InvokeCheckedChanged();
		}

		/// <summary>
		/// Both transitions raise the same CheckedChanged, so handlers read IsChecked to tell them
		/// apart.
		/// </summary>
		private void checkBox_Checked(object sender, RoutedEventArgs e)
		{
			this.textBlock.FontWeight = FontWeights.Bold;
            this.InvokeCheckedChanged();
		}

        public event RoutedEventHandler CheckedChanged;
        /// <summary>
        /// The sender is this tree item, not the inner checkbox.
        /// </summary>
        private void InvokeCheckedChanged()
        {
            if (CheckedChanged != null)
                CheckedChanged(this, new RoutedEventArgs());
        }
		#endregion

		#region Methods
		public TreeViewCheckBoxItem()
			: this(string.Empty, StiDictionaryImageId.DocumentNewHS16)
		{
		}

		public TreeViewCheckBoxItem(string text, StiDictionaryImageId id)
		{
			var panel = new StackPanel();
			panel.Orientation = Orientation.Horizontal;

			this.textBlock = new TextBlock();
			this.textBlock.Margin = new Thickness(4, 1, 1, 1);
			this.textBlock.Text = text;
			this.textBlock.VerticalAlignment = VerticalAlignment.Center;


			Image image = StiSLDictionaryImageCache.GetImage(id);
			panel.Children.Add(image);
			panel.Children.Add(this.textBlock);

			this.checkBox = new StiCheckBox();
			this.checkBox.Content = panel;
            this.checkBox.Checked += new RoutedEventHandler(checkBox_Checked);
			this.checkBox.Unchecked += new RoutedEventHandler(checkBox_Unchecked);

			this.Header = this.checkBox;
		}

        /// <summary>
        /// Same layout as the other constructor, but the given Image becomes a child of this
        /// header's panel.
        /// </summary>
        public TreeViewCheckBoxItem(Image image, string text)
		{
			var panel = new StackPanel();
			panel.Orientation = Orientation.Horizontal;

			this.textBlock = new TextBlock();
			this.textBlock.Margin = new Thickness(4, 1, 1, 1);
			this.textBlock.Text = text;
			this.textBlock.VerticalAlignment = VerticalAlignment.Center;
		
			panel.Children.Add(image);
			panel.Children.Add(this.textBlock);

			this.checkBox = new StiCheckBox();
			this.checkBox.Content = panel;
            this.checkBox.Checked += new RoutedEventHandler(checkBox_Checked);
			this.checkBox.Unchecked += new RoutedEventHandler(checkBox_Unchecked);

			this.Header = this.checkBox;
		}
		#endregion
	}
}
