/*
 * A sealed list box whose generated item containers are always Ribbon22FileStructureListBoxItem
 * instances. It exposes a Header property and a VerticalOffset that it reads from the scroll
 * viewer found in its template. A class-level handler turns every left-button mouse-up inside the
 * list into a BeforeMouseUp event, even one that a child has already handled.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22FileStructureListBox : ListBox, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Stays null until OnApplyTemplate runs, and also stays null if the template has no
        /// PART_ScrollViewer or that part is not a StiSimpleScrollViewer; VerticalOffset guards
        /// against this.
        /// </summary>
        private StiSimpleScrollViewer scrollViewer;

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(Ribbon22FileStructureListBox));
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22FileStructureListBox;
        }
        #endregion

        #region Properties
        public object Header
        {
            get
            {
                return this.GetValue(HeaderProperty);
            }
            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised by the static Mouse_ButtonUp handler with the original event arguments; this
        /// class never marks the event as handled itself.
        /// </summary>
        public event MouseButtonEventHandler BeforeMouseUp;
        #endregion

        #region Constructors
        public Ribbon22FileStructureListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        static Ribbon22FileStructureListBox()
        {
            // Passing true for handledEventsToo makes the handler run even after a child, such as
            // a list item, has marked the mouse-up as handled. A class handler also runs before
            // any instance handlers that are attached to the list.
            EventManager.RegisterClassHandler(typeof(Ribbon22FileStructureListBox), Mouse.MouseUpEvent, new MouseButtonEventHandler(Mouse_ButtonUp), true);
        }
        #endregion

        #region Handlers
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Items that are already ListBoxItem instances are used as their own containers by the
            // base ListBox; only other items are wrapped in this type.
            return new Ribbon22FileStructureListBoxItem();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The "as" cast leaves the field null, rather than throwing, when the part is missing
            // or has another type.
            this.scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as StiSimpleScrollViewer;
        }
        #endregion

        #region Handlers(Static)
        private static void Mouse_ButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Right and middle button releases are ignored, so BeforeMouseUp only ever reports the
            // left button.
            if (e.ChangedButton != MouseButton.Left) return;

            var listbox = sender as Ribbon22FileStructureListBox;
            if (listbox != null)
            {
                // Copying the delegate to a local first means a handler that unsubscribes between
                // the null check and the call cannot cause a null invocation.
                var handler = listbox.BeforeMouseUp;
                if (handler != null)
                    handler(listbox, e);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns 0 before the template has been applied, or when no matching scroll viewer part
        /// was found, so callers cannot tell "scrolled to top" apart from "no scroll viewer".
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                if (this.scrollViewer != null)
                {
                    return this.scrollViewer.VerticalOffset;
                }
                return 0;
            }
        }
        #endregion
    }
}
