/*
 * Shows a horizontal row of seven 22-pixel toggle buttons, one per cap style, and keeps exactly
 * one of them checked, like a radio group. The constructor builds the buttons, checks the one
 * matching the starting value, routes every Click to one shared handler and adds the buttons left
 * to right. On a click the handler clears all seven buttons, raises ChangeCapStyle with the chosen
 * style and then checks the clicked button. Listeners receive only the new style, never the old
 * one.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal sealed class PropertyGridV2CapStyleControl : StackPanel
    {
        #region Delegates
        public delegate void StiCapStyleEventHandler(object sender, StiCapStyleEventArgs e);
        #endregion

        #region Events
        /// <summary>
        /// Raised only from user clicks through the shared handler, never during construction,
        /// because the starting button is checked before any Click subscription exists.
        /// </summary>
        public event StiCapStyleEventHandler ChangeCapStyle;

        /// <summary>
        /// With no subscribers the null-conditional call does nothing, so the click still updates
        /// the button states.
        /// </summary>
        private void InvokeChangeStyle(StiCapStyle style)
        {
            this.ChangeCapStyle?.Invoke(this, new StiCapStyleEventArgs(style));
        }
        #endregion

        #region Fields
        private PropertyGridV2CheckedButton buttonArrow;
        private PropertyGridV2CheckedButton buttonDiamond;
        private PropertyGridV2CheckedButton buttonOpen;
        private PropertyGridV2CheckedButton buttonOval;
        private PropertyGridV2CheckedButton buttonSquare;
        private PropertyGridV2CheckedButton buttonStealth;
        private PropertyGridV2CheckedButton buttonNone;
        #endregion

        #region Handlers
        /// <summary>
        /// Shared Click handler for all seven buttons, which tells them apart by reference
        /// comparison on sender.
        /// </summary>
        private void buttonsStyleClick(object sender, RoutedEventArgs e)
        {
            // Clearing every button first keeps only one checked, whichever branch runs below.
            buttonArrow.IsChecked = false;
            buttonDiamond.IsChecked = false;
            buttonOpen.IsChecked = false;
            buttonOval.IsChecked = false;
            buttonSquare.IsChecked = false;
            buttonStealth.IsChecked = false;
            buttonNone.IsChecked = false;

            if (sender == this.buttonArrow)
            {
                // The event fires before the clicked button is checked again, so a subscriber that
                // inspects the buttons sees all seven unchecked.
                InvokeChangeStyle(StiCapStyle.Arrow);
                buttonArrow.IsChecked = true;
                return;
            }
            if (sender == this.buttonDiamond)
            {
                InvokeChangeStyle(StiCapStyle.Diamond);
                buttonDiamond.IsChecked = true;
                return;
            }
            if (sender == this.buttonOpen)
            {
                InvokeChangeStyle(StiCapStyle.Open);
                buttonOpen.IsChecked = true;
                return;
            }
            if (sender == buttonOval)
            {
                InvokeChangeStyle(StiCapStyle.Oval);
                buttonOval.IsChecked = true;
                return;
            }
            if (sender == buttonSquare)
            {
                InvokeChangeStyle(StiCapStyle.Square);
                buttonSquare.IsChecked = true;
                return;
            }
            if (sender == buttonStealth)
            {
                InvokeChangeStyle(StiCapStyle.Stealth);
                buttonStealth.IsChecked = true;
                return;
            }
            // Fallback for any sender that matched none of the six checks above, so buttonNone and
            // any other sender both select StiCapStyle.None.
            InvokeChangeStyle(StiCapStyle.None);
            buttonNone.IsChecked = true;
        }
        #endregion

        /// <summary>
        /// Carries the selected cap style to ChangeCapStyle subscribers.
        /// </summary>
        public sealed class StiCapStyleEventArgs : EventArgs
        {
            #region Fields
            /// <summary>
            /// Readonly, so a handler cannot change the value that later handlers see.
            /// </summary>
            public readonly StiCapStyle Style;
            #endregion

            public StiCapStyleEventArgs(StiCapStyle style) : base()
            {
                this.Style = style;
            }
        }

        #region Methods
        /// <summary>
        /// The defaultValue only decides which button starts checked and does not raise
        /// ChangeCapStyle.
        /// </summary>
        public PropertyGridV2CapStyleControl(PropertyGridV2Shell shell, StiCapStyle defaultValue)
        {
            // Only the first button gets a left margin of 3 and every other side is 1, so adjacent
            // buttons sit 2 pixels apart. The row is 7 × 22 = 154 pixels of buttons plus 4 for the
            // first button's margins and 2 for each of the other six, giving 170 pixels in all.
            this.Orientation = Orientation.Horizontal;
            this.buttonArrow = new PropertyGridV2CheckedButton
            {
                Content = StiDesignerWpfImages.PropertyGrid.CapStyleArrow().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new Thickness(3, 0, 1, 0)
            };
            this.buttonDiamond = new PropertyGridV2CheckedButton
            {
                Content = StiDesignerWpfImages.PropertyGrid.CapStyleDiamond().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new Thickness(1, 0, 1, 0)
            };
            this.buttonOpen = new PropertyGridV2CheckedButton
            {
                Content = StiDesignerWpfImages.PropertyGrid.CapStyleOpen().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new Thickness(1, 0, 1, 0)
            };
            this.buttonOval = new PropertyGridV2CheckedButton
            {
                Content = StiDesignerWpfImages.PropertyGrid.CapStyleOval().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new Thickness(1, 0, 1, 0)
            };
            this.buttonSquare = new PropertyGridV2CheckedButton
            {
                Content = StiDesignerWpfImages.PropertyGrid.CapStyleSquare().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new Thickness(1, 0, 1, 0)
            };
            this.buttonStealth = new PropertyGridV2CheckedButton
            {
                Content = StiDesignerWpfImages.PropertyGrid.CapStyleStealth().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new Thickness(1, 0, 1, 0)
            };
            this.buttonNone = new PropertyGridV2CheckedButton
            {
                Content = StiDesignerWpfImages.PropertyGrid.CapStyleNone().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new Thickness(1, 0, 1, 0)
            };

            // Any value without its own case, Stealth included, falls to default and checks
            // buttonStealth, so some button is always checked at start.
            switch (defaultValue)
            {
                case StiCapStyle.Arrow: this.buttonArrow.IsChecked = true; break;
                case StiCapStyle.Diamond: this.buttonDiamond.IsChecked = true; break;
                case StiCapStyle.None: this.buttonNone.IsChecked = true; break;
                case StiCapStyle.Open: this.buttonOpen.IsChecked = true; break;
                case StiCapStyle.Oval: this.buttonOval.IsChecked = true; break;
                case StiCapStyle.Square: this.buttonSquare.IsChecked = true; break;
                default: this.buttonStealth.IsChecked = true; break;
            }

            // Subscribing after the default is set keeps the constructor from raising the event.
            // All seven buttons share one handler, so a new button needs both a subscription here
            // and a branch in buttonsStyleClick.
            this.buttonArrow.Click += this.buttonsStyleClick;
            this.buttonDiamond.Click += this.buttonsStyleClick;
            this.buttonOpen.Click += this.buttonsStyleClick;
            this.buttonOval.Click += this.buttonsStyleClick;
            this.buttonSquare.Click += this.buttonsStyleClick;
            this.buttonStealth.Click += this.buttonsStyleClick;
            this.buttonNone.Click += this.buttonsStyleClick;

            // The order of these Add calls sets the order shown on screen, from Arrow on the left
            // to None on the right. The order of the switch cases above has no effect on layout.
            this.Children.Add(this.buttonArrow);
            this.Children.Add(this.buttonDiamond);
            this.Children.Add(this.buttonOpen);
            this.Children.Add(this.buttonOval);
            this.Children.Add(this.buttonSquare);
            this.Children.Add(this.buttonStealth);
            this.Children.Add(this.buttonNone);
        }
        #endregion
    }
}
