/*
 * Extends TabItem with its own bubbling Selected and UnSelected routed events, raised right after
 * the base selection handling, so ancestors can react when this tab gains or loses selection. Like
 * the other controls here, it loads its theme only outside design mode.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class CloudVerticalTabItem : TabItem, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Registered under this type, so handlers attach through the Selected and UnSelected CLR
        /// events below or by routed-event name on an ancestor.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent(
                "Selected",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(CloudVerticalTabItem));

        public static readonly RoutedEvent UnSelectedEvent = EventManager.RegisterRoutedEvent(
                "UnSelected",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(CloudVerticalTabItem));
        #endregion

        #region Constructors
        public CloudVerticalTabItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region Methods

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CloudVerticalTabItem;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Base handling comes first, so IsSelected already holds the new value when the custom
        /// event reaches handlers.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            RaiseEvent(new RoutedEventArgs(SelectedEvent));
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            RaiseEvent(new RoutedEventArgs(UnSelectedEvent));
        }
        #endregion

        #region EventHandlers
        public event RoutedEventHandler Selected
        {
            add => AddHandler(SelectedEvent, value);
            remove => RemoveHandler(SelectedEvent, value);
        }
        public event RoutedEventHandler UnSelected
        {
            add => AddHandler(UnSelectedEvent, value);
            remove => RemoveHandler(UnSelectedEvent, value);
        }
        #endregion
    }
}
