/*
 * Horizontal row of seven toggle buttons for choosing a StiCapStyle, working like a radio group.
 * The constructor gives each button an image from the supplied StiPropertyGrid, checks the one
 * that matches the initial value, wires every Click to one shared handler and adds the buttons in
 * a fixed order. On a click the handler clears all seven buttons, raises ChangeCapStyle with the
 * style for the clicked button, and then re-checks only that button, so exactly one stays checked.
 * Owners learn of a choice only through ChangeCapStyle, because no property exposes the current
 * style.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    internal sealed class PropertyGridCapStyleControl : StackPanel
    {
        #region Events
        /// <summary>
        /// Signature for ChangeCapStyle subscribers; the arguments carry the style that was picked.
        /// </summary>
        public delegate void StiCapStyleEventHandler(object sender, StiCapStyleEventArgs e);

        /// <summary>
        /// Immutable payload: Style is readonly and is set once, in the constructor.
        /// </summary>
        public sealed class StiCapStyleEventArgs : EventArgs
        {
            public readonly StiCapStyle Style;

            public StiCapStyleEventArgs(StiCapStyle style)
            {
                this.Style = style;
            }
        }

        /// <summary>
        /// Raised on every button click, including a click on the button that is already selected,
        /// with the style that button maps to.
        /// </summary>
        public event StiCapStyleEventHandler ChangeCapStyle;

        /// <summary>
        /// The null check skips the call when nobody is subscribed, so the argument object is
        /// allocated only when there is a listener.
        /// </summary>
        private void InvokeChangeStyle(StiCapStyle style)
        {
            if (ChangeCapStyle != null)
                ChangeCapStyle(this, new StiCapStyleEventArgs(style));
        }
        #endregion

        #region Variables.Controls
        /// <summary>
        /// One toggle per style, stored so the click handler can tell the buttons apart by
        /// reference.
        /// </summary>
        private PropertyGridCheckedButton buttonArrow;
        private PropertyGridCheckedButton buttonDiamond;
        private PropertyGridCheckedButton buttonOpen;
        private PropertyGridCheckedButton buttonOval;
        private PropertyGridCheckedButton buttonSquare;
        private PropertyGridCheckedButton buttonStealth;
        /// <summary>
        /// Shows the EmptyArrowStyle image and maps to StiCapStyle.None.
        /// </summary>
        private PropertyGridCheckedButton buttonNone;
        #endregion

        #region Methods
        /// <summary>
        /// A ToggleButton flips its own IsChecked before Click fires, so a click on the checked
        /// button would uncheck it. Clearing all seven and then setting the sender back to true
        /// keeps exactly one checked. Listeners run before that re-check, so during ChangeCapStyle
        /// every button reads as unchecked.
        /// </summary>
        private void buttonsStyleClick(object sender, RoutedEventArgs e)
        {
            buttonArrow.IsChecked = false;
            buttonDiamond.IsChecked = false;
            buttonOpen.IsChecked = false;
            buttonOval.IsChecked = false;
            buttonSquare.IsChecked = false;
            buttonStealth.IsChecked = false;
            buttonNone.IsChecked = false;

            // The sender is matched by reference. Any sender that is not one of the first six
            // buttons, buttonNone included, falls to the final branch and yields None.
            if (sender == buttonArrow)
            {
                InvokeChangeStyle(StiCapStyle.Arrow);
                buttonArrow.IsChecked = true;
            }
            else if (sender == buttonDiamond)
            {
                InvokeChangeStyle(StiCapStyle.Diamond);
                buttonDiamond.IsChecked = true;
            }
            else if (sender == buttonOpen)
            {
                InvokeChangeStyle(StiCapStyle.Open);
                buttonOpen.IsChecked = true;
            }
            else if (sender == buttonOval)
            {
                InvokeChangeStyle(StiCapStyle.Oval);
                buttonOval.IsChecked = true;
            }
            else if (sender == buttonSquare)
            {
                InvokeChangeStyle(StiCapStyle.Square);
                buttonSquare.IsChecked = true;
            }
            else if (sender == buttonStealth)
            {
                InvokeChangeStyle(StiCapStyle.Stealth);
                buttonStealth.IsChecked = true;
            }
            else
            {
                InvokeChangeStyle(StiCapStyle.None);
                buttonNone.IsChecked = true;
            }
        }
        #endregion

        public PropertyGridCapStyleControl(StiPropertyGrid propertyGrid, StiCapStyle defaultValue)
        {
            // Horizontal stacking puts the buttons in one row. Seven 20-pixel buttons plus margins
            // (3+1 on the first, 1+1 on each of the other six) take 140 + 4 + 12 = 156 pixels of
            // width.
            this.Orientation = System.Windows.Controls.Orientation.Horizontal;

            // Only the first button has a 3-pixel left margin, which sets the row off from the
            // left edge.
            buttonArrow = new PropertyGridCheckedButton
                          {
                              Content = propertyGrid.GetImageControl(StiPropertyGridImage.ArrowStyle),
                              Width = 20,
                              Height = 16,
                              Margin = new Thickness(3, 0, 1, 0)
                          };

            buttonDiamond = new PropertyGridCheckedButton
                            {
                                Content = propertyGrid.GetImageControl(StiPropertyGridImage.DiamondStyle),
                                Width = 20,
                                Height = 16,
                                Margin = new Thickness(1, 0, 1, 0)
                            };

            buttonOpen = new PropertyGridCheckedButton
                         {
                             Content = propertyGrid.GetImageControl(StiPropertyGridImage.OpenStyle),
                             Width = 20,
                             Height = 16,
                             Margin = new Thickness(1, 0, 1, 0)
                         };

            buttonOval = new PropertyGridCheckedButton
                         {
                             Content = propertyGrid.GetImageControl(StiPropertyGridImage.OvalStyle),
                             Width = 20,
                             Height = 16,
                             Margin = new Thickness(1, 0, 1, 0)
                         };

            buttonSquare = new PropertyGridCheckedButton
                           {
                               Content = propertyGrid.GetImageControl(StiPropertyGridImage.SquareStyle),
                               Width = 20,
                               Height = 16,
                               Margin = new Thickness(1, 0, 1, 0)
                           };

            buttonStealth = new PropertyGridCheckedButton
                            {
                                Content = propertyGrid.GetImageControl(StiPropertyGridImage.StealthStyle),
                                Width = 20,
                                Height = 16,
                                Margin = new Thickness(1, 0, 1, 0)
                            };

            buttonNone = new PropertyGridCheckedButton
                         {
                             Content = propertyGrid.GetImageControl(StiPropertyGridImage.EmptyArrowStyle),
                             Width = 20,
                             Height = 16,
                             Margin = new Thickness(1, 0, 1, 0)
                         };


            // Sets the initial selection. Stealth has no case of its own: it and any value not
            // listed fall to default, so an unlisted style shows with Stealth checked.
            switch (defaultValue)
            {
                case StiCapStyle.Arrow:
                    buttonArrow.IsChecked = true;
                    break;

                case StiCapStyle.Diamond:
                    buttonDiamond.IsChecked = true;
                    break;
               
                case StiCapStyle.None:
                    buttonNone.IsChecked = true;
                    break;
                
                case StiCapStyle.Open:
                    buttonOpen.IsChecked = true;
                    break;
                
                case StiCapStyle.Oval:
                    buttonOval.IsChecked = true;
                    break;

                case StiCapStyle.Square:
                    buttonSquare.IsChecked = true;
                    break;

                default:
                    buttonStealth.IsChecked = true;
                    break;
            }

            // All seven buttons share one handler, which tells them apart by sender.
            buttonArrow.Click += new RoutedEventHandler(buttonsStyleClick);
            buttonDiamond.Click += new RoutedEventHandler(buttonsStyleClick);
            buttonOpen.Click += new RoutedEventHandler(buttonsStyleClick);
            buttonOval.Click += new RoutedEventHandler(buttonsStyleClick);
            buttonSquare.Click += new RoutedEventHandler(buttonsStyleClick);
            buttonStealth.Click += new RoutedEventHandler(buttonsStyleClick);
            buttonNone.Click += new RoutedEventHandler(buttonsStyleClick);

            // The order of Add calls fixes the left-to-right order on screen: Arrow, Diamond,
            // Open, Oval, Square, Stealth, None.
            this.Children.Add(buttonArrow);
            this.Children.Add(buttonDiamond);
            this.Children.Add(buttonOpen);
            this.Children.Add(buttonOval);
            this.Children.Add(buttonSquare);
            this.Children.Add(buttonStealth);
            this.Children.Add(buttonNone);
        }
    }
}
