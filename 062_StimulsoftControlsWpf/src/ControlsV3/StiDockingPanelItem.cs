/*
 * Radio-button header for StiDockingPanel. Each item owns a StiDockingItemContainer whose content
 * and header text are bound to this item's Body and HeaderText, so the panel can show that
 * container in its presenter while the item sits in the header strip. As siblings in one header
 * panel with no GroupName set here, checking one item unchecks the others. The panel sets and
 * clears the back-reference through SetDockingPanel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    [ContentProperty("Body")]
    [DefaultProperty("Body")]
    public sealed class StiDockingPanelItem : RadioButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDockingPanelItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// A separate auto-property that shadows the inherited Content. Values set here reach
        /// neither Body nor the container.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Need to use the Body property")]
        public object Content { get; set; }

        /// <summary>
        /// Set only through SetDockingPanel. It is null while the item is not attached to a panel.
        /// </summary>
        internal StiDockingPanel DockingPanel
        {
            get
            {
                return this.dockingPanel;
            }
        }

        public UIElement Body
        {
            get
            {
                return (UIElement)this.GetValue(BodyProperty);
            }
            set
            {
                this.SetValue(BodyProperty, value);
            }
        }
        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
            "Body",
            typeof(UIElement),
            typeof(StiDockingPanelItem));

        public object HeaderIcon
        {
            get
            {
                return this.GetValue(HeaderIconProperty);
            }
            set
            {
                this.SetValue(HeaderIconProperty, value);
            }
        }
        public static readonly DependencyProperty HeaderIconProperty = DependencyProperty.Register(
            "HeaderIcon",
            typeof(object),
            typeof(StiDockingPanelItem));

        public string HeaderText
        {
            get
            {
                return (string)this.GetValue(HeaderTextProperty);
            }
            set
            {
                this.SetValue(HeaderTextProperty, value);
            }
        }
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register(
           "HeaderText",
           typeof(string),
           typeof(StiDockingPanelItem));

        public Visibility ShowLeftSeparator
        {
            get
            {
                return (Visibility)GetValue(ShowLeftSeparatorProperty);
            }
            set
            {
                SetValue(ShowLeftSeparatorProperty, value);
            }
        }
        /// <summary>
        /// Defaults to Collapsed, so the separator stays hidden unless set.
        /// </summary>
        public static readonly DependencyProperty ShowLeftSeparatorProperty =
            DependencyProperty.Register("ShowLeftSeparator", typeof(Visibility), typeof(StiDockingPanelItem), new PropertyMetadata(Visibility.Collapsed));
        #endregion

        private StiDockingPanel dockingPanel;
        /// <summary>
        /// Created once per item and never replaced. The panel puts it into PART_Presenter when
        /// this item is checked.
        /// </summary>
        internal StiDockingItemContainer ItemContainer;

        public StiDockingPanelItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            this.ItemContainer = new StiDockingItemContainer();
            // With Source set to this item, the container follows later changes to Body and
            // HeaderText, not only their values at construction.
            Binding bindingBody = new Binding
            {
                Source = this,
                Path = new PropertyPath("Body", new object[0])
            };
            this.ItemContainer.SetBinding(StiDockingItemContainer.ContentProperty, bindingBody);

            Binding bindingHeader = new Binding
            {
                Source = this,
                Path = new PropertyPath("HeaderText", new object[0])
            };
            this.ItemContainer.SetBinding(StiDockingItemContainer.HeaderTextProperty, bindingHeader);
        }

        /// <summary>
        /// Called by the panel with itself when the item is added or the template is applied, and
        /// with null when the item is removed or the collection is reset.
        /// </summary>
        internal void SetDockingPanel(StiDockingPanel dockingPanel)
        {
            this.dockingPanel = dockingPanel;
        }
    }
}
