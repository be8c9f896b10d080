/*
 * A ribbon tab that raises its own Checked and Unchecked events when it is selected or unselected.
 * It exposes IsMouseOverEx, which is driven by mouse enter and leave on the template's "bd" grid.
 * It can also switch ribbon groups into overflow form when their combined width exceeds the tab
 * control's width. UpdateControlsOverflow works only on StackPanel content: it sums the children's
 * ActualWidth, then collapses groups from last to first until the sum fits, or expands them from
 * first to last while each expansion still fits. Each group caches lastContentWidth and
 * lastOverflowWidth, so later passes can predict the width change without measuring again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiRibbonTabItem : TabItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonTabItem;
        }
        #endregion IStiWpfV3Control

        /// <summary>
        /// While this is false, RefreshControlsOverflowSize does nothing. Each group also needs its
        /// own UseOverflowButton set before it can collapse.
        /// </summary>
        public bool UseOverflowButton { get; set; } = false;

        public StiRibbonTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            #region bd
            // If the template has no Grid named "bd", IsMouseOverEx is never set by this class.
            if (GetTemplateChild("bd") is Grid bd)
            {
                bd.MouseEnter += Bd_MouseEnter;
                bd.MouseLeave += Bd_MouseLeave;
            }
            #endregion bd
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            // Checked is raised after the base TabItem has processed the selection.
            InvokeChecked();
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            // Overflow is recomputed before Unchecked is raised, so handlers see the groups after
            // this pass.
            RefreshControlsOverflowSize();
            InvokeUnchecked();
        }

        internal void RefreshControlsOverflowSize()
        {
            // Runs only when the tab is selected, its logical Parent is a StiRibbonTabControl and
            // UseOverflowButton is true. The tab control's ActualWidth is the available width.
            if (IsSelected && Parent is StiRibbonTabControl tabControl && UseOverflowButton)
            {
                UpdateControlsOverflow(tabControl.ActualWidth);
            }
        }

        private void UpdateControlsOverflow(double newSizeWidth)
        {
            if (!(Parent is StiRibbonTabControl tabControl))
                return;

            if (!(Content is StackPanel panel))
                return;

            // Four units are reserved from any width above 5. For example, 800 becomes 796, and
            // widths of 5 or less are used unchanged.
            if (newSizeWidth > 5d)
            {
                newSizeWidth -= 4d;
            }

            double sumWidth = 0;
            // The foreach casts each child to FrameworkElement, so a child of another type would
            // throw an InvalidCastException.
            foreach (FrameworkElement child in panel.Children)
            {
                sumWidth += child.ActualWidth;
            }

            if (sumWidth > newSizeWidth)
            {
                // show overflow

                for (int index = panel.Children.Count - 1; index >= 0; index--)
                {
                    // Walking from the last child collapses the rightmost groups first.
                    var control = panel.Children[index] as FrameworkElement;
                    if (control is StiRibbonGroup)
                    {
                        var group = (StiRibbonGroup)panel.Children[index];
                        if (group.UseOverflowButton && !group.ShowOverflow)
                        {
                            // The expanded width is recorded from DesiredSize before switching, so
                            // a later expansion can predict the width it needs.
                            group.lastContentWidth = group.DesiredSize.Width;
                            group.ShowOverflow = true;

                            // The collapsed width is measured only the first time, with a 999 by
                            // 999 available size. Afterwards the cached value is reused.
                            if (group.lastOverflowWidth == 0)
                            {
                                group.Measure(new Size(999, 999));
                                group.InvalidateArrange();

                                group.lastOverflowWidth = group.DesiredSize.Width;
                            }

                            // Example: a sum of 900 with a limit of 796, and a group at 300
                            // expanded and 60 collapsed, gives 660. That is below 796, so the loop
                            // stops with the remaining groups still expanded.
                            sumWidth -= group.lastContentWidth;
                            sumWidth += group.lastOverflowWidth;
                            if (sumWidth < newSizeWidth)
                                break;
                        }
                    }
                }
            }
            else
            {
                // hide overflow
                for (int index = 0; index < panel.Children.Count; index++)
                {
                    // Walking from the first child expands the leftmost groups first, the reverse
                    // of the collapse order.
                    var control = panel.Children[index] as FrameworkElement;
                    if (control is StiRibbonGroup)
                    {
                        var group = (StiRibbonGroup)panel.Children[index];
                        if (group.UseOverflowButton && group.ShowOverflow)
                        {
                            // The collapsed width is refreshed from the group's current
                            // DesiredSize before it is used in the prediction.
                            group.lastOverflowWidth = group.DesiredSize.Width;
                            // Example: a sum of 660, overflow 60 and content 300 predict 900,
                            // which exceeds 796, so the method returns. That group and every later
                            // one stay collapsed.
                            if (sumWidth - group.lastOverflowWidth + group.lastContentWidth > newSizeWidth)
                                return;

                            group.ShowOverflow = false;
                            sumWidth -= group.lastOverflowWidth;
                            sumWidth += group.lastContentWidth;
                        }
                    }
                }
            }
        }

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

        /// <summary>
        /// Registered without metadata, so the default is null until a style or the caller sets it.
        /// </summary>
        public static readonly DependencyProperty SelectedForegroundProperty = DependencyProperty.Register("SelectedForeground", typeof(Brush), typeof(StiRibbonTabItem));



        /// <summary>
        /// Set to true and false by the mouse handlers on the template's "bd" grid, not by WPF's
        /// own IsMouseOver.
        /// </summary>
        public bool IsMouseOverEx
        {
            get
            {
                return (bool)this.GetValue(IsMouseOverExProperty);
            }
            set
            {
                this.SetValue(IsMouseOverExProperty, value);
            }
        }

        public static readonly DependencyProperty IsMouseOverExProperty = DependencyProperty.Register("IsMouseOverEx", typeof(bool), typeof(StiRibbonTabItem));

        /// <summary>
        /// Raised from OnSelected with EventArgs.Empty and this tab as the sender.
        /// </summary>
        public event EventHandler Checked;
        private void InvokeChecked()
        {
            Checked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised from OnUnselected after the overflow refresh.
        /// </summary>
        public event EventHandler Unchecked;
        private void InvokeUnchecked()
        {
            Unchecked?.Invoke(this, EventArgs.Empty);
        }

        private void Bd_MouseLeave(object sender, MouseEventArgs e)
        {
            IsMouseOverEx = false;
        }

        private void Bd_MouseEnter(object sender, MouseEventArgs e)
        {
            IsMouseOverEx = true;
        }

        /// <summary>
        /// Recomputes overflow against the new width from the event. A tab that is not selected
        /// ignores the event.
        /// </summary>
        private void TabControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!IsSelected)
                return;

            UpdateControlsOverflow(e.NewSize.Width);
        }
    }
}
