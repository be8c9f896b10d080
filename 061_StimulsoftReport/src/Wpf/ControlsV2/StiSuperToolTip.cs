/*
 * Shows a hover tooltip in its own Popup, with a 300 ms delay before it opens or closes and a 300
 * ms opacity fade. Mouse enter and leave events on the owner element and on the tooltip set a
 * pending direction in openState and restart one shared DispatcherTimer. Timer_Tick then fades the
 * tooltip in or out. CheckPosition places the tooltip in screen coordinates next to the owner, or
 * below a container when one is given, and runs again when the tooltip's size changes while it is
 * open. Dispose detaches every handler and releases the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Stimulsoft.Base;
using System.Security;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Represents a tooltip shown in a popup next to a control.
    /// </summary>
	[DesignTimeVisible(false)]
    public class StiSuperToolTip : ContentControl, IStiWpfV2Control
    {
        #region Fields
        private StiMenuItem menuItem;
        private bool isMenuItem;
        private FrameworkElement button;
        private FrameworkElement yContainer;

        /// <summary>
        /// Set from the constructor argument; nothing in this class reads it.
        /// </summary>
        public string Url;

        /// <summary>
        /// These offsets are added to or subtracted from the computed position in CheckPosition,
        /// depending on Placement.
        /// </summary>
        public int HorizontalOffset;
        public int VerticalOffset;
        /// <summary>
        /// Without a container, only Right, Bottom, Top and Left move the tooltip. The default
        /// value, Absolute, matches none of them, so both offsets stay 0.
        /// </summary>
        public PlacementMode Placement;

        private Popup popup;
        /// <summary>
        /// One timer serves both the open delay and the close delay. It is created on the first
        /// mouse enter, and openState tells each tick which way to go.
        /// </summary>
        private DispatcherTimer timer;
        #endregion

        #region Methods
        /// <summary>
        /// With no owner, no hover handlers are attached, so the timer is never created and the
        /// tooltip does not open by itself.
        /// </summary>
        public StiSuperToolTip()
        : this(null, null, null)
        { }

        /// <summary>
        /// Holds the direction the next timer tick will apply: true opens, false closes.
        /// </summary>
        private bool openState = true;
        /// <summary>
        /// The tooltip's last measured size, used to put it above or left of the owner. It stays 0
        /// by 0 until the first SizeChanged, so a first Top placement puts the tooltip's top at the
        /// owner's top.
        /// </summary>
        private Size lastFullSize = new Size(0, 0);
        public StiSuperToolTip(FrameworkElement button, FrameworkElement yContainer, string url)
        {
            // In the designer the constructor stops here, leaving popup and every handler unset.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            #region Load Theme
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
            #endregion
            UseLayoutRounding = true;
            this.button = button;
            this.yContainer = yContainer;
            this.Url = url;

            // The owner's IsSubmenuOpen is checked in both mouse enter handlers when it is a
            // StiMenuItem.
            this.menuItem = button as StiMenuItem;
            if (this.menuItem != null)
            {
                this.isMenuItem = true;
            }
            // Starts invisible so the first fade-in begins from 0.
            this.Opacity = 0;

            // The popup hosts this control. AllowsTransparency lets the opacity fade show through
            // to what lies behind.
            this.popup = new Popup()
            {
                AllowsTransparency = true,
                Child = this
            };

            this.popup.SetValue(Canvas.ZIndexProperty, 100);

            // Handlers go on both the owner and the tooltip, so moving the pointer from the button
            // onto the tooltip stops a pending close.
            if (this.button != null)
            {                
                this.button.MouseEnter += This_MouseEnter;
                this.button.MouseLeave += This_MouseLeave;
                this.button.PreviewMouseDown += MenuPreview_MouseDown;

                this.MouseEnter += Popup_MouseEnter;
                this.MouseLeave += Popup_MouseLeave;
                this.SizeChanged += This_SizeChanged;
            }
        }

        /// <summary>
        /// Returns a control identificator.
        /// </summary>
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiSuperToolTip;

        /// <summary>
        /// The owner's events hold references to this instance, so calling Dispose detaches them
        /// and breaks the link between the popup and its child.
        /// </summary>
        public void Dispose()
        {
            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer.Tick -= this.Timer_Tick;
                this.timer = null;
            }

            this.menuItem = null;

            this.SizeChanged -= this.This_SizeChanged;
            this.MouseEnter -= this.Popup_MouseEnter;
            this.MouseLeave -= this.Popup_MouseLeave;

            if (this.button != null)
            {
                this.button.MouseEnter -= this.This_MouseEnter;
                this.button.MouseLeave -= this.This_MouseLeave;
                this.button.PreviewMouseDown -= this.MenuPreview_MouseDown;
            }
            this.button = null;

            this.Content = null;
            if (this.popup != null)
            {
                this.popup.Child = null;
            }
            this.popup = null;
        }

        /// <summary>
        /// Uses the owner's top-left screen point multiplied by StiScale.System. For example, with
        /// Right placement, X=100, scale 1, HorizontalOffset 5 and ActualWidth 40, the left edge is
        /// 145.
        /// </summary>
        private bool CheckPosition()
        {
            double scale = StiScale.System;

            double mleft = 0;
            double mtop = 0;

            if (this.yContainer == null)
            {
                Point location1 = this.button.PointToScreen(new Point(0, 0));

                if (this.Placement == PlacementMode.Right)
                {
                    mleft = location1.X * scale + this.HorizontalOffset + this.button.ActualWidth;
                    mtop = location1.Y * scale + this.VerticalOffset;
                }
                else if (this.Placement == PlacementMode.Bottom)
                {
                    mleft = location1.X * scale + this.HorizontalOffset;
                    mtop = location1.Y * scale + this.VerticalOffset + this.button.ActualHeight;
                }
                else if (this.Placement == PlacementMode.Top)
                {
                    mleft = location1.X * scale + this.HorizontalOffset;
                    // Subtracts the tooltip height so its bottom sits at the owner's top. For
                    // example, Y=200, height 30 and VerticalOffset 4 give 166.
                    mtop = location1.Y* scale - this.lastFullSize.Height - this.VerticalOffset;
                }
                else if (this.Placement == PlacementMode.Left)
                {
                    // Subtracts the tooltip width so its right edge sits at the owner's left, less
                    // HorizontalOffset.
                    mleft = location1.X* scale - this.HorizontalOffset - this.lastFullSize.Width;
                    mtop = location1.Y* scale + this.VerticalOffset;
                }
            }
            else
            {
                Point location1 = this.button.PointToScreen(new Point(0, 0));

                Point location2;
                // When the ribbon group shows its overflow part, the overflow's bottom edge is
                // used instead of the group's own bottom edge.
                if (this.yContainer is RibbonGroup ribbonGroup && ribbonGroup.ShowOverflow && ribbonGroup.ribbonGroupOverflow != null)
                {
                    location2 = ribbonGroup.ribbonGroupOverflow.PointToScreen(new Point(0, ribbonGroup.ribbonGroupOverflow.ActualHeight));
                }
                else
                {
                    location2 = this.yContainer.PointToScreen(new Point(0, this.yContainer.ActualHeight));
                }

                mleft = location1.X * scale + this.HorizontalOffset;
                // The left edge follows the owner and the top follows the container's bottom. For
                // example, a container bottom at Y=120 with VerticalOffset 0 gives 119.
                mtop = location2.Y * scale - this.VerticalOffset - 1;
            }

            this.popup.Placement = this.Placement;
            this.popup.HorizontalOffset = mleft;
            this.popup.VerticalOffset = mtop;

            return true;
        }

        /// <summary>
        /// Hides at once with no fade. The timer and openState are left unchanged.
        /// </summary>
        public void Close()
        {
            if (this.popup != null)
            {
                this.popup.IsOpen = false;
            }
        }

        /// <summary>
        /// A click on the owner stops any pending tick and hides the tooltip at once, with no fade.
        /// </summary>
        private void MenuPreview_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.timer != null && this.popup != null)
            {
                this.timer.Stop();

                this.openState = false;
                this.popup.IsOpen = false;
            }
        }

        /// <summary>
        /// Entering the tooltip stops a pending close. The timer restarts only for a menu item
        /// whose submenu is closed; for other owners the tooltip simply stays as it is.
        /// </summary>
        private void Popup_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.timer != null)
            {
                this.timer.Stop();
            }
            else
            {
                this.timer = new DispatcherTimer()
                {
                    Interval = TimeSpan.FromMilliseconds(300)
                };
                this.timer.Tick += this.Timer_Tick;
            }

            if (this.isMenuItem && !this.menuItem.IsSubmenuOpen)
            {
                this.openState = true;
                this.timer.Start();
            }
        }

        /// <summary>
        /// Leaving the tooltip schedules a close 300 ms later, which another enter can cancel.
        /// </summary>
        private void Popup_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.timer != null && this.popup != null)
            {
                this.timer.Stop();

                this.openState = false;
                this.timer.Start();
            }
        }

        private void This_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.timer != null)
            {
                this.timer.Stop();
            }
            else
            {
                this.timer = new DispatcherTimer()
                {
                    Interval = TimeSpan.FromMilliseconds(300)
                };
                this.timer.Tick += this.Timer_Tick;
            }

            // When a menu item's submenu is open, the tooltip is hidden at once and nothing is
            // scheduled.
            if (this.isMenuItem && this.menuItem.IsSubmenuOpen)
            {
                if (this.popup.IsOpen)
                {
                    this.popup.IsOpen = false;
                }
                return;
            }

            // Schedules an open 300 ms later; leaving before then turns it into a close.
            this.openState = true;
            this.timer.Start();
        }

        private void This_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.timer != null && this.popup != null)
            {
                this.timer.Stop();

                this.openState = false;
                this.timer.Start();
            }
        }

        /// <summary>
        /// Keeps the real size for Top and Left placement and repositions the tooltip if it is
        /// already open.
        /// </summary>
        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.lastFullSize = e.NewSize;
            if (this.popup != null && this.popup.IsOpen)
            {
                this.CheckPosition();
            }
        }
                
        [SecuritySafeCritical]
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Each tick is one-shot; the mouse handlers start the timer again.
            this.timer.Stop();

            // Check hovered open state
            if (this.openState)
            {
                // An owner that is checked or has its drop-down or submenu open turns a pending
                // open into a close, so the tooltip does not cover that popup.
                if (this.button is RibbonColorButtonV2 rcb && rcb.IsChecked == true)
                {
                    this.openState = false;
                }
                if (this.button is DropDownButton ddb && ddb.IsChecked == true)
                {
                    this.openState = false;
                }
                if (this.button is StiMenuItem mi && mi.IsSubmenuOpen)
                {
                    this.openState = false;
                }
                if (this.button is ComboBox cmb && cmb.IsDropDownOpen)
                {
                    this.openState = false;
                }
            }

            if (this.openState)
            {
                // Already open: returning here avoids restarting the fade.
                if (this.popup.IsOpen)
                {
                    return;
                }

                if (!this.CheckPosition())
                {
                    return;
                }

                // Resets opacity so the fade always starts from 0 after the popup opens.
                this.Opacity = 0;
                this.popup.IsOpen = true;

                var dblOpacityAnimation = new DoubleAnimation()
                {
                    BeginTime = TimeSpan.Zero,
                    Duration = TimeSpan.FromMilliseconds(300),
                    To = 1
                };

                var storyboard = new Storyboard();

                storyboard.Children.Add(dblOpacityAnimation);
                Storyboard.SetTarget(dblOpacityAnimation, this);
                Storyboard.SetTargetProperty(dblOpacityAnimation, new PropertyPath(OpacityProperty));

                storyboard.Begin();
            }
            else
            {
                // Nothing to hide. Otherwise the popup fades to 0, and Hide_Completed then closes
                // it.
                if (!this.popup.IsOpen)
                {
                    return;
                }

                var dblOpacityAnimation = new DoubleAnimation()
                {
                    BeginTime = TimeSpan.Zero,
                    Duration = TimeSpan.FromMilliseconds(300),
                    To = 0
                };

                var storyboard = new Storyboard();
                storyboard.Completed += this.Hide_Completed;

                storyboard.Children.Add(dblOpacityAnimation);
                Storyboard.SetTarget(dblOpacityAnimation, this);
                Storyboard.SetTargetProperty(dblOpacityAnimation, new PropertyPath(OpacityProperty));

                storyboard.Begin();
            }
        }

        /// <summary>
        /// Runs after the fade-out. The popup is checked for null because Dispose may have cleared
        /// it while the fade ran.
        /// </summary>
        private void Hide_Completed(object sender, EventArgs e)
        {
            if (this.popup != null)
            {
                this.popup.IsOpen = false;
            }
        }
        #endregion
    }
}
