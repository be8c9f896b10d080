/*
 * Shows a horizontal row of seven toggle buttons, one per StiCapStyle value, and reports the
 * user's pick through the ChangeCapStyle event. The constructor builds each icon button, checks
 * the one that matches the starting value, wires every Click to one shared handler and adds the
 * buttons to the panel in display order. On each click the handler clears all seven checks, raises
 * the event with the style tied to the clicked button, then checks that button again. Once a click
 * is handled, exactly one button is checked.
 */
namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    internal sealed class CapStyleControl : System.Windows.Controls.StackPanel
    {
        /// <summary>
        /// Carries the chosen cap style to ChangeCapStyle subscribers. The field is readonly, so
        /// the value is fixed when the arguments are built.
        /// </summary>
        public sealed class StiCapStyleEventArgs : System.EventArgs
        {
            public readonly Stimulsoft.Base.Drawing.StiCapStyle Style;

            public StiCapStyleEventArgs(Stimulsoft.Base.Drawing.StiCapStyle style)
            {
                this.Style = style;
            }
        }

        public delegate void StiCapStyleEventHandler(object sender, CapStyleControl.StiCapStyleEventArgs e);

        /// <summary>
        /// Raised once for every handled click, including a click on the button that was already
        /// checked, so subscribers can receive the same style twice in a row.
        /// </summary>
        public event StiCapStyleEventHandler ChangeCapStyle;

        /// <summary>
        /// One toggle button per cap style. ButtonsStyle_Click tells them apart by comparing
        /// references against these fields, so the fields must keep pointing at the instances added
        /// as children.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonArrow;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonDiamond;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonOpen;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonOval;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonSquare;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonStealth;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonNone;

        #region Methods
        /// <summary>
        /// Raises ChangeCapStyle only when at least one handler is attached. With no handlers, a
        /// click still updates the check marks but reports nothing.
        /// </summary>
        private void InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle style)
        {
            // Reading the event into a local first means the null test and the call use the same
            // delegate, even if handlers are removed in between.
            var change = this.ChangeCapStyle;
            if (change != null)
                change(this, new StiCapStyleEventArgs(style));
        }

        /// <summary>
        /// Shared Click handler for all seven buttons. Which style is reported depends only on
        /// which button is the sender.
        /// </summary>
        private void ButtonsStyle_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Every button is cleared first, dropping the previous choice whatever it was, before
            // one button is checked again below.
            this.buttonArrow.IsChecked = false;
            this.buttonDiamond.IsChecked = false;
            this.buttonOpen.IsChecked = false;
            this.buttonOval.IsChecked = false;
            this.buttonSquare.IsChecked = false;
            this.buttonStealth.IsChecked = false;
            this.buttonNone.IsChecked = false;

            if (sender == this.buttonArrow)
            {
                // The event fires before the button is rechecked, in this and every other branch.
                // A subscriber that reads IsChecked during the call therefore finds every button
                // unchecked.
                this.InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle.Arrow);
                this.buttonArrow.IsChecked = true;
            }
            else if (sender == this.buttonDiamond)
            {
                this.InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle.Diamond);
                this.buttonDiamond.IsChecked = true;
            }
            else if (sender == this.buttonOpen)
            {
                this.InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle.Open);
                this.buttonOpen.IsChecked = true;
            }
            else if (sender == this.buttonOval)
            {
                this.InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle.Oval);
                this.buttonOval.IsChecked = true;
            }
            else if (sender == this.buttonSquare)
            {
                this.InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle.Square);
                this.buttonSquare.IsChecked = true;
            }
            else if (sender == this.buttonStealth)
            {
                this.InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle.Stealth);
                this.buttonStealth.IsChecked = true;
            }
            else
            {
                // Any sender that is not one of the first six buttons lands here and reports None;
                // among the wired buttons that can only be buttonNone.
                this.InvokeChangeStyle(Stimulsoft.Base.Drawing.StiCapStyle.None);
                this.buttonNone.IsChecked = true;
            }
        }
        #endregion

        /// <summary>
        /// defaultValue only chooses the initially checked button. No ChangeCapStyle event is
        /// raised for it.
        /// </summary>
        public CapStyleControl(PropertyGridV2Shell shell, Stimulsoft.Base.Drawing.StiCapStyle defaultValue)
        {
            this.Orientation = System.Windows.Controls.Orientation.Horizontal;

            // Each button shows a fixed icon from the designer image set and is 26 wide, so the
            // seven buttons make a row of 182 before any margins.
            this.buttonArrow = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.CapStyleArrow()),
                Width = 26
            };
            this.buttonDiamond = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.CapStyleDiamond()),
                Width = 26
            };
            this.buttonOpen = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.CapStyleOpen()),
                Width = 26
            };
            this.buttonOval = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.CapStyleOval()),
                Width = 26
            };
            this.buttonSquare = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.CapStyleSquare()),
                Width = 26
            };
            this.buttonStealth = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.CapStyleStealth()),
                Width = 26
            };
            this.buttonNone = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.CapStyleNone()),
                Width = 26
            };


            // Stealth has no case of its own. It and any value not listed here fall to the default
            // branch, so an unexpected cap style is shown as Stealth.
            switch (defaultValue)
            {
                case Stimulsoft.Base.Drawing.StiCapStyle.Arrow:
                    this.buttonArrow.IsChecked = true;
                    break;

                case Stimulsoft.Base.Drawing.StiCapStyle.Diamond:
                    this.buttonDiamond.IsChecked = true;
                    break;

                case Stimulsoft.Base.Drawing.StiCapStyle.None:
                    this.buttonNone.IsChecked = true;
                    break;

                case Stimulsoft.Base.Drawing.StiCapStyle.Open:
                    this.buttonOpen.IsChecked = true;
                    break;

                case Stimulsoft.Base.Drawing.StiCapStyle.Oval:
                    this.buttonOval.IsChecked = true;
                    break;

                case Stimulsoft.Base.Drawing.StiCapStyle.Square:
                    this.buttonSquare.IsChecked = true;
                    break;

                default:
                    this.buttonStealth.IsChecked = true;
                    break;
            }

            // All seven buttons share one handler, which relies on the sender's identity rather
            // than on separate methods.
            this.buttonArrow.Click += ButtonsStyle_Click;
            this.buttonDiamond.Click += ButtonsStyle_Click;
            this.buttonOpen.Click += ButtonsStyle_Click;
            this.buttonOval.Click += ButtonsStyle_Click;
            this.buttonSquare.Click += ButtonsStyle_Click;
            this.buttonStealth.Click += ButtonsStyle_Click;
            this.buttonNone.Click += ButtonsStyle_Click;

            // The order of these calls fixes the left-to-right order of the buttons in the
            // horizontal panel.
            this.Children.Add(this.buttonArrow);
            this.Children.Add(this.buttonDiamond);
            this.Children.Add(this.buttonOpen);
            this.Children.Add(this.buttonOval);
            this.Children.Add(this.buttonSquare);
            this.Children.Add(this.buttonStealth);
            this.Children.Add(this.buttonNone);
        }
    }
}
