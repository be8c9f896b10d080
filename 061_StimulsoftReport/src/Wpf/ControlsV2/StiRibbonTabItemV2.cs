/*
 * A radio-button tab whose Body holds the tab's ribbon content. When UseOverflowButton is set and
 * Body is a StackPanel, the tab keeps its RibbonGroup children within the parent tab control's
 * width by switching groups into or out of overflow mode. That check runs when the tab is checked,
 * when the parent's size changes while the tab is checked, and on RefreshControlsOverflowSize.
 * Every Body change raises BodyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// XAML child content of a tab item goes into Body (the ContentProperty), not into the
    /// RadioButton's Content.
    /// </summary>
    [DesignTimeVisible(false)]
    [ContentProperty(nameof(Body))]
    [DefaultProperty(nameof(Body))]
    public class StiRibbonTabItemV2 : RadioButton, IStiWpfV2Control
    {
        #region DependencyProperty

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

        /// <summary>
        /// Every change to Body raises BodyChanged through OnBodyProperty.
        /// </summary>
        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(nameof(Body),
            typeof(UIElement),
            typeof(StiRibbonTabItemV2),
            new FrameworkPropertyMetadata(null, OnBodyProperty));

        /// <summary>
        /// Set by the owning group from the group's BorderBrush.
        /// </summary>
        public Brush SelectedForeground
        {
            get
            {
                return (Brush)this.GetValue(SelectedForegroundProperty);
            }
            set
            {
                this.SetValue(SelectedForegroundProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedForegroundProperty =
            DependencyProperty.Register(nameof(SelectedForeground), typeof(Brush), typeof(StiRibbonTabItemV2));

        public string Header
        {
            get
            {
                return (string)this.GetValue(HeaderProperty);
            }
            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header",
            typeof(string),
            typeof(StiRibbonTabItemV2),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion

        #region Properties

        /// <summary>
        /// Theme mode the constructor passes to the theme loader. It is virtual so subclasses can
        /// choose another mode.
        /// </summary>
        public virtual StiWpfV2ThemeMode ThemeMode
        {
            get { return StiWpfV2ThemeMode.Win11; }
        }

        /// <summary>
        /// Shadows the inherited Content with a plain auto-property, so values set through this
        /// type land here and not in the base Content. Body is where tab content belongs.
        /// </summary>
        [Obsolete("Need to use the Body property")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Content { get; set; }

        /// <summary>
        /// Turns on the overflow logic, which acts only when Body is a StackPanel.
        /// </summary>
        public bool UseOverflowButton { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised by OnBodyProperty after each Body change; the group's EmptyItem listens to it.
        /// </summary>
        internal event EventHandler BodyChanged;

        #endregion

        #region Fields

        private StiRibbonTabControlV2 ParentTabControl;

        #endregion

        #region Constructor

        public StiRibbonTabItemV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }

        #endregion

        #region Methods
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonTabItemV2;
        }

        /// <summary>
        /// Stores the tab control. With overflow on and a StackPanel body, it subscribes to the
        /// control's SizeChanged, removing the handler first so repeated calls keep one
        /// subscription. If the control already has a nonzero width, it fits the groups at once.
        /// </summary>
        internal void SetParentTabControl(StiRibbonTabControlV2 value)
        {
            this.ParentTabControl = value;
            
            if (this.UseOverflowButton && this.Body is StackPanel && this.ParentTabControl != null)
            {
                this.ParentTabControl.SizeChanged -= this.TabControlSizeChanged;
                this.ParentTabControl.SizeChanged += this.TabControlSizeChanged;

                if (this.ParentTabControl.ActualWidth != 0)
                {
                    this.UpdateControlsOverflow(this.ParentTabControl.ActualWidth);
                }
            }
        }

        /// <summary>
        /// Fitting is redone on selection, because size changes are handled only while the tab is
        /// checked.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            if (this.ParentTabControl != null && this.UseOverflowButton)
            {
                this.UpdateControlsOverflow(this.ParentTabControl.ActualWidth);
            }
        }

        internal void RefreshControlsOverflowSize()
        {
            if (this.IsChecked == true && this.ParentTabControl != null && this.UseOverflowButton)
            {
                this.UpdateControlsOverflow(this.ParentTabControl.ActualWidth);
            }
        }

        /// <summary>
        /// Fits the body's RibbonGroup children into newSizeWidth by switching their ShowOverflow.
        /// When content is too wide, groups are collapsed from the last child backwards until the
        /// total drops below the width. Otherwise, collapsed groups are restored from the first
        /// child forwards until one would no longer fit.
        /// </summary>
        private void UpdateControlsOverflow(double newSizeWidth)
        {
            if (this.ParentTabControl == null) return;

            var body = this.Body as StackPanel;
            if (body == null) return;

            // Keeps a 4-pixel margin for widths above 5, so 1000 becomes 996.
            if (newSizeWidth > 5) newSizeWidth -= 4;

            // Sum of the children's current rendered widths.
            double contentSize = 0;
            foreach (FrameworkElement el in body.Children)
            {
                contentSize += el.ActualWidth;
            }

            if (contentSize > newSizeWidth)
            {   //Set OverflowButton
                for (int index = body.Children.Count - 1; index >= 0; index--)
                {
                    var el = body.Children[index] as FrameworkElement;
                    if (el is RibbonGroup group)
                    {
                        var g = (RibbonGroup)body.Children[index];
                        if (g.UseOverflowButton && !g.ShowOverflow)
                        {
                            // Remember the full width before collapsing, so restoring can add it
                            // back.
                            g.lastContentWidth = g.DesiredSize.Width;

                            g.ShowOverflow = true;
                            // The overflow width is measured once and cached, with 0 meaning not
                            // yet measured. Measuring against a 999 by 999 bound gives the
                            // collapsed group's desired width.
                            if (g.lastOverflowWidth == 0)
                            {
                                g.Measure(new Size(999, 999));
                                g.InvalidateArrange();

                                g.lastOverflowWidth = g.DesiredSize.Width;
                            }

                            // Example: content of 1100 against a width of 996. Collapsing a
                            // 300-wide group to 60 gives 1100 - 300 + 60 = 860, which is below
                            // 996, so the loop stops.
                            contentSize -= g.lastContentWidth;
                            contentSize += g.lastOverflowWidth;

                            if (contentSize < newSizeWidth) break;
                        }
                    }
                }
            }
            else
            {   //Clear OverflowButton

                for (int i = 0; i < body.Children.Count; i++)
                {
                    var el = body.Children[i] as FrameworkElement;
                    if (el is RibbonGroup group)
                    {
                        var g = (RibbonGroup)body.Children[i];
                        if (g.UseOverflowButton && g.ShowOverflow)
                        {
                            // Refresh the cached overflow width from the group's current desired
                            // size.
                            g.lastOverflowWidth = g.DesiredSize.Width;

                            // Example: content 860, overflow width 60, full width 300, available
                            // width 996. Since 860 - 60 + 300 = 1100 is more than 996, the group
                            // stays collapsed and the method returns without trying later groups.
                            if (contentSize - g.lastOverflowWidth + g.lastContentWidth > newSizeWidth)
                            {
                                return;
                            }

                            g.ShowOverflow = false;

                            contentSize -= g.lastOverflowWidth;
                            contentSize += g.lastContentWidth;
                        }
                    }
                }
            }
        }

        private static void OnBodyProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var tabItem = (StiRibbonTabItemV2)sender;
            tabItem.BodyChanged?.Invoke(tabItem, EventArgs.Empty);
        }

        private void TabControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only a tab whose IsChecked is exactly false skips the update; a null value still
            // updates.
            if (this.IsChecked == false) return;

            this.UpdateControlsOverflow(e.NewSize.Width);
        }
        #endregion
    }
}
