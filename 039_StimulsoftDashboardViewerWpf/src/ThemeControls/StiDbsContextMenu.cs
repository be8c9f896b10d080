/*
 * Defines themed menu and list-box subclasses for the dashboard viewer, all hidden from the
 * toolbox and designer. Only the context menu and the list-box item add members. The menu exposes
 * an ItemsBody dependency property that holds any content. The item keeps a bindable IsChecked
 * flag that flips on each left click before Click is raised, so handlers see the new state. The
 * other types add nothing to their base controls.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDbsContextMenu : ContextMenu
    {
        /// <summary>
        /// Registered without metadata, so its default value is null.
        /// </summary>
        public static readonly DependencyProperty ItemsBodyProperty = DependencyProperty.Register("ItemsBody", typeof(object), typeof(StiDbsContextMenu));

        public object ItemsBody
        {
            get
            {
                return GetValue(ItemsBodyProperty);
            }

            set
            {
                SetValue(ItemsBodyProperty, value);
            }
        }
    }

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDbsContextMenuListBox : ListBox
    {

    }

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDbsContextMenuListBoxItem : ListBoxItem
    {
        /// <summary>
        /// Registered without metadata, so items start unchecked (false).
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(StiDbsContextMenuListBoxItem));

        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }

            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base handler runs first, then the flag flips (false becomes true) and Click
            // fires with the updated value.
            base.OnMouseLeftButtonDown(e);
            this.IsChecked = !IsChecked;
            Click?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Raised once per left button press on the item, after IsChecked has already toggled.
        /// </summary>
        public event System.EventHandler Click;
    }

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDbsMenu : System.Windows.Controls.Menu
    {

    }

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDbsMenuItem : System.Windows.Controls.MenuItem
    {

    }

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDbsSeparator : System.Windows.Controls.Separator
    {

    }
}
