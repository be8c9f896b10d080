using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
    /// Represents a scripting language combo box template selector that inherits the <see cref="System.Windows.Controls.DataTemplateSelector"/> class.
    /// </summary>
    public class StiScriptLanguageComboTemplateSelector : DataTemplateSelector
    {
        #region Properties
		/// <summary>
		/// Gets or sets the <see cref="System.Windows.DataTemplate"/> for common items.
		/// </summary>
        public DataTemplate ItemTemplate { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="System.Windows.DataTemplate"/> for selected item.
        /// </summary>
        public DataTemplate SelectedTemplate { get; set; }
        #endregion


        /// <summary>
        /// When overridden in a derived class, returns a <see cref="System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // Only a FrameworkElement is inspected; any other container gets ItemTemplate.
            if (element != null)
            {
                //for ItemsSource Combo item is a ContentPresenter and its TemplatedParent == ComboBoxItem
                var comboboxItem = element.TemplatedParent;
                // Any other templated parent means the content is the combo's selection box, which
                // gets SelectedTemplate.
                if (comboboxItem is ComboBoxItem)
                    return ItemTemplate;
                return SelectedTemplate;
            }
            return ItemTemplate;
        }
    }
}
