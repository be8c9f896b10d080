/*
 * Tab item with a ShowMarker flag and its own bubbling Selected and UnSelected routed events. The
 * overrides of OnSelected and OnUnselected let the base handling run first and then raise these
 * events. A container can therefore react to selection changes of any such item below it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiVerticalRightTabItem : TabItem, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiVerticalRightTabItem;
        }
        #endregion

        public StiVerticalRightTabItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        /// <summary>
        /// Bool that defaults to false and has no change callback; this class does not read it.
        /// </summary>
        public static readonly DependencyProperty ShowMarkerProperty = DependencyProperty.Register("ShowMarker", typeof(bool), typeof(StiVerticalRightTabItem));

        public bool ShowMarker
        {
            get { return (bool)GetValue(ShowMarkerProperty); }
            set { SetValue(ShowMarkerProperty, value); }
        }

        /// <summary>
        /// Registered under this type, so it is a separate event from the selection events of the
        /// WPF base classes. Handlers must be attached through this field or the Selected event
        /// here.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent(
        "Selected", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler),
        typeof(StiVerticalRightTabItem));

        public event RoutedEventHandler Selected
        {
            add { AddHandler(SelectedEvent, value); }
            remove { RemoveHandler(SelectedEvent, value); }
        }

        /// <summary>
        /// The base handling runs first, then the custom event is raised from this item and bubbles
        /// up.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            base.RaiseEvent(new RoutedEventArgs(SelectedEvent));
        }

        public static readonly RoutedEvent UnSelectedEvent = EventManager.RegisterRoutedEvent(
        "UnSelected", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler),
        typeof(StiVerticalRightTabItem));

        public event RoutedEventHandler UnSelected
        {
            add { AddHandler(UnSelectedEvent, value); }
            remove { RemoveHandler(UnSelectedEvent, value); }
        }

        /// <summary>
        /// Same order for deselection: base handling first, then UnSelectedEvent.
        /// </summary>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            base.RaiseEvent(new RoutedEventArgs(UnSelectedEvent));
        }
    }
}
