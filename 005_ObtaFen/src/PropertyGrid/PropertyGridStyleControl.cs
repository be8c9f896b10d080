/*
 * Shows a horizontal row of seven checkable buttons, each with the pen-style image taken from the
 * property grid, and lets the user pick one border pen style. The constructor builds and sizes the
 * buttons, sends all their clicks to one shared handler, adds them in display order and checks the
 * button for the starting style. On a click, the handler clears every button, raises
 * ChangePenStyle with the style for the clicked button, and then checks that button. Subscribers
 * get only the new style, not the previous one.
 */
#region Usings
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    internal sealed class PropertyGridStyleControl : StackPanel
	{
        #region EventArgs
        /// <summary>
        /// Event data holding the pen style picked in the row; the field is set once in the
        /// constructor and cannot change afterwards.
        /// </summary>
        public sealed class StiPenStyleEventArgs : EventArgs
        {
            public readonly StiPenStyle PenStyle;

            public StiPenStyleEventArgs(StiPenStyle penStyle)
            {
                this.PenStyle = penStyle;
            }
        }
        #endregion

        #region Events
        public delegate void StiPenStyleEventHandler(object sender, StiPenStyleEventArgs e);
        /// <summary>
        /// Raised from the click handler when a button press picks a style; it is not raised for
        /// the starting selection set in the constructor.
        /// </summary>
        public event StiPenStyleEventHandler ChangePenStyle;

        /// <summary>
        /// Raises ChangePenStyle with this control as sender; does nothing when no handler is
        /// attached.
        /// </summary>
        private void InvokeChangePenStyle(StiPenStyle style)
        {
            if (this.ChangePenStyle != null)
                this.ChangePenStyle(this, new StiPenStyleEventArgs(style));
        }
        #endregion
	    
        #region Fields
        /// <summary>
        /// One button per pen style, in the same order as they appear on screen; all are assigned
        /// only in the constructor.
        /// </summary>
        readonly PropertyGridCheckedButton btSolid;
        readonly PropertyGridCheckedButton btDash;
	    readonly PropertyGridCheckedButton btDashDot;
        readonly PropertyGridCheckedButton btDashDotDot;
        readonly PropertyGridCheckedButton btDot;
        readonly PropertyGridCheckedButton btDouble;
        readonly PropertyGridCheckedButton btNone;
        #endregion

        #region Event handlers
        /// <summary>
        /// Shared click handler for all seven buttons; the sender identifies which style was
        /// picked.
        /// </summary>
        void BtStylesClick(object sender, RoutedEventArgs e)
        {
            PropertyGridCheckedButton btButton = (PropertyGridCheckedButton)sender;
            // A click that leaves the sender unchecked re-checks it and returns without raising
            // the event, so the current choice cannot be cleared by clicking it again.
            if (btButton.IsChecked == false)
            {
                btButton.IsChecked = true;
                return;
            }

            // Every button is cleared first, so that after the matching branch below only the
            // sender is checked.
            this.btSolid.IsChecked = false;
            this.btDash.IsChecked = false;
            this.btDashDot.IsChecked = false;
            this.btDashDotDot.IsChecked = false;
            this.btDot.IsChecked = false;
            this.btDouble.IsChecked = false;
            this.btNone.IsChecked = false;
            // The sender is compared by reference with each field to find its style; the event is
            // raised before the button is checked again, so handlers run while all seven are still
            // unchecked.
            if (sender == this.btSolid)
            {
                this.InvokeChangePenStyle(StiPenStyle.Solid);
                this.btSolid.IsChecked = true;
            }
            else if (sender == this.btDash)
            {
                this.InvokeChangePenStyle(StiPenStyle.Dash);
                this.btDash.IsChecked = true;
            }
            else if (sender == this.btDashDot)
            {
                InvokeChangePenStyle(StiPenStyle.DashDot);
                this.btDashDot.IsChecked = true;
            }
            else if (sender == this.btDashDotDot)
            {
                this.InvokeChangePenStyle(StiPenStyle.DashDotDot);
                this.btDashDotDot.IsChecked = true;
            }
            else if (sender == this.btDot)
            {
                this.InvokeChangePenStyle(StiPenStyle.Dot);
                this.btDot.IsChecked = true;
            }
            else if (sender == this.btDouble)
            {
                this.InvokeChangePenStyle(StiPenStyle.Double);
                this.btDouble.IsChecked = true;
            }
            else if (sender == this.btNone)
            {
                this.InvokeChangePenStyle(StiPenStyle.None);
                this.btNone.IsChecked = true;
            }
        }
        #endregion

        /// <summary>
        /// propertyGrid supplies the button images through GetImage; defaultValue picks the button
        /// that starts checked.
        /// </summary>
        public PropertyGridStyleControl(StiPropertyGrid propertyGrid, StiPenStyle defaultValue)
		{
			// Horizontal stacking lays the buttons out left to right in the order they are added
			// below.
			this.Orientation = Orientation.Horizontal;

            var imgSolid = new Image
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = propertyGrid.GetImage(StiPropertyGridImage.BorderStyleSolid)
            };

            // Each button is 20 by 16; only this first one has a left margin of 4, and the rest
            // use 1, so the row is inset from the left edge.
            this.btSolid = new PropertyGridCheckedButton
            {
                Content = imgSolid,
                Width = 20,
                Height = 16,
                Margin = new Thickness(4, 0, 1, 0)
            };

            var imgDash = new Image()
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = propertyGrid.GetImage(StiPropertyGridImage.BorderStyleDash)
            };

            this.btDash = new PropertyGridCheckedButton
            {
                Content = imgDash,
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            var imgDashDot = new Image()
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = propertyGrid.GetImage(StiPropertyGridImage.BorderStyleDashDot)
            };

            this.btDashDot = new PropertyGridCheckedButton
            {
                Content = imgDashDot,
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            var imgDashDotDot = new Image()
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = propertyGrid.GetImage(StiPropertyGridImage.BorderStyleDashDotDot)
            };

            this.btDashDotDot = new PropertyGridCheckedButton
            {
                Content = imgDashDotDot,
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            var imgDot = new Image()
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = propertyGrid.GetImage(StiPropertyGridImage.BorderStyleDot)
            };

            this.btDot = new PropertyGridCheckedButton
            {
                Content = imgDot,
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            var imgDouble = new Image()
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = propertyGrid.GetImage(StiPropertyGridImage.BorderStyleDouble)
            };

            this.btDouble = new PropertyGridCheckedButton
            {
                Content = imgDouble,
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            var imgNone = new Image()
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = propertyGrid.GetImage(StiPropertyGridImage.BorderStyleNone)
            };

            this.btNone = new PropertyGridCheckedButton
            {
                Content = imgNone,
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            // All seven buttons share one handler, so adding a style means a new field, a new
            // branch in BtStylesClick and a new case in the switch below.
            this.btSolid.Click += new RoutedEventHandler(BtStylesClick);
            this.btDash.Click += new RoutedEventHandler(BtStylesClick);
            this.btDashDot.Click += new RoutedEventHandler(BtStylesClick);
            this.btDashDotDot.Click += new RoutedEventHandler(BtStylesClick);
            this.btDot.Click += new RoutedEventHandler(BtStylesClick);
            this.btDouble.Click += new RoutedEventHandler(BtStylesClick);
            this.btNone.Click += new RoutedEventHandler(BtStylesClick);

            // The order of these calls sets the on-screen order: Solid, Dash, DashDot, DashDotDot,
            // Dot, Double, None.
            this.Children.Add(this.btSolid);
            this.Children.Add(this.btDash);
            this.Children.Add(this.btDashDot);
            this.Children.Add(this.btDashDotDot);
            this.Children.Add(this.btDot);
            this.Children.Add(this.btDouble);
            this.Children.Add(this.btNone);
		    
            // Sets the starting selection by setting IsChecked directly, without going through
            // InvokeChangePenStyle. A value that matches none of the seven cases leaves every
            // button unchecked until the user clicks one.
            switch (defaultValue)
            {
                case StiPenStyle.None:
                    this.btNone.IsChecked = true;
                    return;

                case StiPenStyle.Dash:
                    this.btDash.IsChecked = true;
                    return;

               case StiPenStyle.DashDot:
                    this.btDashDot.IsChecked = true;
                    return;
                
                case StiPenStyle.DashDotDot:
                    this.btDashDotDot.IsChecked = true;
                    return;
                
                case StiPenStyle.Dot:
                    this.btDot.IsChecked = true;
                    return;
                
                case StiPenStyle.Double:
                    this.btDouble.IsChecked = true;
                    return;

                case StiPenStyle.Solid:
                    this.btSolid.IsChecked = true;
                    return;

                default:
                    return;
            }
		}
	}
}
