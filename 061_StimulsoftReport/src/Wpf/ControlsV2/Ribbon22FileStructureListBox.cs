/*
 * A ListBox that wraps each item that is not already a ListBoxItem in a
 * Ribbon22FileStructureListBoxItem. It exposes the vertical position of its templated scroll
 * viewer and raises BeforeMouseUp for left-button releases. One class handler, registered in the
 * static constructor, catches MouseUp on every instance, even after an inner element has marked it
 * handled. The scroll viewer is captured in OnApplyTemplate, so VerticalOffset depends on the
 * template having been applied.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Список файлов и указателей.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22FileStructureListBox : ListBox, IStiWpfV2Control
    {
        #region Fields

        private StiSimpleScrollViewer scrollViewer;
        #endregion

        #region Properties

        public object Header
        {
            get
            {
                return (object)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
        public static readonly DependencyProperty HeaderProperty;
        #endregion

        #region Methods

        protected override DependencyObject GetContainerForItemOverride()
        {
            // Called only for items that are not their own container. The base ListBox treats any
            // ListBoxItem, including a Ribbon22FileStructureListBoxItem, as its own container.
            return new Ribbon22FileStructureListBoxItem();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as-cast leaves the field null if the template has no PART_ScrollViewer or it is
            // another scroll viewer type; VerticalOffset then returns 0, as it does before the
            // template is applied.
            scrollViewer = GetTemplateChild("PART_ScrollViewer") as StiSimpleScrollViewer;
        }
        #endregion

        #region Constructors

        static Ribbon22FileStructureListBox()
        {
            HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(Ribbon22FileStructureListBox));

            // handledEventsToo is true, so releases already marked handled by list items still
            // arrive. Class handlers run before instance handlers on the same element, so
            // BeforeMouseUp fires ahead of ordinary MouseUp subscribers on this list box.
            EventManager.RegisterClassHandler(typeof(Ribbon22FileStructureListBox), Mouse.MouseUpEvent, new MouseButtonEventHandler(Mouse_ButtonUp), true);
        }

        public Ribbon22FileStructureListBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))// hangs VS2012 if code excecutes
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22FileStructureListBox;
        }
        #endregion

        #region IStiWpfControl

        public double VerticalOffset
        {
            get
            {
                if (scrollViewer != null)
                {
                    return scrollViewer.VerticalOffset;
                }
                return 0;
            }
        }
        #endregion

        #region Event

        public event MouseButtonEventHandler BeforeMouseUp;
        private static void Mouse_ButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }
            Ribbon22FileStructureListBox listBox = sender as Ribbon22FileStructureListBox;
            if (listBox != null)
            {
                listBox.BeforeMouseUp?.Invoke(listBox, e);
            }
        }
        #endregion
    }
}
