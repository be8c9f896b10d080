/*
 * Templated control with Header, Content and IsExpanded dependency properties that reports each
 * change of IsExpanded through the ExpandedChanged event. It declares Expanded and Collapsed
 * visual states in the CommonStates group for its template to use. The internal fields
 * BuildProperties, BuildEvents, Objs, PropertyGrid and IsBuild are plain storage that this class
 * itself never reads or writes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [TemplateVisualState(Name = "Expanded", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Collapsed", GroupName = "CommonStates")]
    [DesignTimeVisible(false)]
    public sealed class PropertyGridExpander : Control
    {
        #region StiPropertyObject
        internal StiPropertyObject[] BuildProperties;
        internal StiPropertyEventId[] BuildEvents;
        internal object[] Objs;
        #endregion

        #region Properties
        public string Header
        {
            get
            {
                return (string)this.GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
        /// <summary>
        /// The default is null, so Header starts out empty.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(PropertyGridExpander), null);

        public object Content
        {
            get
            {
                return (object)GetValue(ContentProperty);
            }
            set
            {
                SetValue(ContentProperty, value);
            }
        }
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(PropertyGridExpander), null);

        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }
        /// <summary>
        /// Starts collapsed (false). The callback fires only on a real change, so assigning the
        /// same value again raises nothing.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PropertyGridExpander), new PropertyMetadata(false, OnExpandedChanged));
        #endregion

        internal StiPropertyGrid PropertyGrid;

        internal bool IsBuild;

        #region Events
        public event RoutedEventHandler ExpandedChanged;

        /// <summary>
        /// Public and static because WPF invokes it as the property's change callback. It casts the
        /// target and raises the instance event as a plain CLR event with new RoutedEventArgs, not
        /// as a routed event.
        /// </summary>
        public static void OnExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGridExpander control = (PropertyGridExpander)d;

            if (control.ExpandedChanged != null)
                control.ExpandedChanged(control, new RoutedEventArgs());
        }
        #endregion
    }
}
