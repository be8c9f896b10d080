/*
 * A tree view row whose header is a check box holding an optional image and a text block. Toggling
 * the box makes the text bold or normal. It then re-raises the change as the item's own bubbling
 * Checked or Unchecked routed event with the item as source, so a parent tree can handle all rows
 * in one place. The Text, ImagePath and IsChecked properties read and write the inner controls
 * built by either constructor.
 */
namespace Stimulsoft.Report.WpfDesign.Wizards.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

	#region TreeViewCheckBoxItem
	/// <summary>
    /// Класс, описывающий строку дерева с флажком.
    /// </summary>
    public class TreeViewCheckBoxItem : TreeViewItem
    {
        #region Events
        /// <summary>
        /// Bubbling routed events owned by this class. They are raised by the check box handlers
        /// below, not by TreeViewItem itself.
        /// </summary>
        public static readonly RoutedEvent CheckedEvents = EventManager.RegisterRoutedEvent(
        "Checked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TreeViewCheckBoxItem));
        public static readonly RoutedEvent UncheckedEvents = EventManager.RegisterRoutedEvent(
        "Unchecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TreeViewCheckBoxItem));

        /// <summary>
        /// Событие "Check", которое вызывается при включении флажка на строке.
        /// </summary>
        public event RoutedEventHandler Checked
        {
            // Handlers attached through this CLR event and through AddHandler with the same routed
            // event are the same subscriptions.
            add { AddHandler(CheckedEvents, value); }
            remove { RemoveHandler(CheckedEvents, value); }
        }
        /// <summary>
        /// Событие "Uncheck", которое вызывается при выключении флажка на строке.
        /// </summary>
        public event RoutedEventHandler Unchecked
        {
            add { AddHandler(UncheckedEvents, value); }
            remove { RemoveHandler(UncheckedEvents, value); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Строка заголовка строки.
        /// </summary>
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
        /// Адрес до файла изображения.
        /// </summary>
        public string ImagePath
        {
			// Write-only. A null or empty path is ignored. With two or more children, the first is
			// taken as the old image and removed, e.g. [image, text] becomes [newImage, text],
			// while [text] becomes [newImage, text].
			set
			{
				if ((value != null) && (value.Length > 0))
				{
					UIElement image = Report.Wpf.StiWpfXamlHelper.GetImage(value);					
					if (((StackPanel)checkBox.Content).Children.Count >= 2) ((StackPanel)checkBox.Content).Children.RemoveAt(0);
					((StackPanel)checkBox.Content).Children.Insert(0, image);
				}
			}
        }
        /// <summary>
        /// Состояние флажка. True, если флажок установлен.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                // Reads the nullable state with .Value, so the box must hold true or false; a null
                // state throws InvalidOperationException.
                return this.checkBox.IsChecked.Value;
            }
            set
            {
                this.checkBox.IsChecked = value;
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Обработчик события при выключении флажка на строке.
        /// </summary>
        private void checkBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // The weight is reset before the event is raised, so handlers see the updated look.
            this.textBlock.FontWeight = FontWeights.Normal;
			RoutedEventArgs args = new RoutedEventArgs(TreeViewCheckBoxItem.UncheckedEvents, this);
			RaiseEvent(args);
		}

        /// <summary>
        /// Обработчик события при включении флажка на строке.
        /// </summary>
        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            // The bold text marks checked rows; the event is raised with this item as its source.
            this.textBlock.FontWeight = FontWeights.Bold;
            RoutedEventArgs args = new RoutedEventArgs(TreeViewCheckBoxItem.CheckedEvents, this);
            RaiseEvent(args);
        }
        #endregion

        #region Fields
        private TextBlock textBlock;
        private CheckBox checkBox;
        #endregion

        #region TreeViewCheckBoxItem constructor
        /// <summary>
        /// Creates a row with empty text and no image.
        /// </summary>
        public TreeViewCheckBoxItem()
            : this("", null)
        {
        }

        /// <summary>
        /// Создает новый экземпляр класса TreeViewCheckBoxItem.
        /// </summary>
        /// <param name="text">Строка заголовка строки.</param>
        /// <param name="imagePath">Адрес до файла изображения.</param>
        public TreeViewCheckBoxItem(string text, string imagePath)
        {
            StackPanel item = new StackPanel();
            item.Orientation = System.Windows.Controls.Orientation.Horizontal;

            this.textBlock = new TextBlock();
            this.textBlock.Margin = new Thickness(4, 1, 1, 1);
            this.textBlock.Text = text;
			this.textBlock.VerticalAlignment = VerticalAlignment.Center;

            // An image is added before the text only when GetImage returns one for the path.
            UIElement image = Report.Wpf.StiWpfXamlHelper.GetImage(imagePath);
            if (image != null)
            {
                item.Children.Add(image);
            }
            item.Children.Add(textBlock);

            this.checkBox = new CheckBox();
            this.checkBox.Content = item;
            this.checkBox.Checked += new RoutedEventHandler(checkBox_Checked);
            this.checkBox.Unchecked += new RoutedEventHandler(checkBox_Unchecked);
            // The check box is the whole header, so clicking the image or the text toggles it.
            this.Header = checkBox;
        }

        /// <summary>
        /// Создает новый экземпляр класса TreeViewCheckBoxItem.
        /// </summary>
        /// <param name="image">Изображение строки.</param>
        /// <param name="text">Строка заголовка строки.</param>
        public TreeViewCheckBoxItem(Viewbox image, string text)
        {
            StackPanel item = new StackPanel();
            item.Orientation = System.Windows.Controls.Orientation.Horizontal;

            this.textBlock = new TextBlock();
            this.textBlock.Margin = new Thickness(4, 1, 1, 1);
            this.textBlock.Text = text;
            this.textBlock.VerticalAlignment = VerticalAlignment.Center;

            if (image != null)
            {
                item.Children.Add(image);
            }
            item.Children.Add(textBlock);

            this.checkBox = new CheckBox();
            this.checkBox.Content = item;
            this.checkBox.Checked += new RoutedEventHandler(checkBox_Checked);
            this.checkBox.Unchecked += new RoutedEventHandler(checkBox_Unchecked);
            this.Header = checkBox;
        }
        #endregion
    }
	#endregion
}
