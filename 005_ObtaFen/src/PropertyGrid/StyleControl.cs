/*
 * Shows a horizontal row of seven toggle buttons, one per StiPenStyle value, and reports a newly
 * picked line style through the ChangePenStyle event. The constructor creates the icon buttons,
 * wires each Click to one shared handler, adds the buttons to the panel and then checks the one
 * that matches the starting value. A click that leaves the selected button unchecked is undone:
 * the button is checked again and no event is raised. Any other click clears every check, raises
 * the event with the clicked button's style and checks that button.
 */
namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    internal sealed class StyleControl : System.Windows.Controls.StackPanel
    {
        /// <summary>
        /// Carries the selected pen style to ChangePenStyle subscribers. The field is readonly, so
        /// it cannot change after the event is raised.
        /// </summary>
        public sealed class StiPenStyleEventArgs : System.EventArgs
        {
            public readonly Stimulsoft.Base.Drawing.StiPenStyle PenStyle;

            public StiPenStyleEventArgs(Stimulsoft.Base.Drawing.StiPenStyle penStyle)
            {
                this.PenStyle = penStyle;
            }
        }

        public delegate void StiPenStyleEventHandler(object sender, StiPenStyleEventArgs e);

        /// <summary>
        /// Not raised when a click merely unchecks the current button, because BtStylesClick
        /// returns early in that case.
        /// </summary>
        public event StiPenStyleEventHandler ChangePenStyle;

        /// <summary>
        /// Assigned once in the constructor. BtStylesClick compares the sender against these
        /// references to decide which style to report.
        /// </summary>
        private readonly Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 btSolid;
        private readonly Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 btDash;
        private readonly Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 btDashDot;
        private readonly Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 btDashDotDot;
        private readonly Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 btDot;
        private readonly Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 btDouble;
        private readonly Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 btNone;

        #region Methods
        /// <summary>
        /// The local copy keeps the null check and the call on the same delegate. With no handlers
        /// attached, nothing is raised.
        /// </summary>
        private void InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle style)
        {
            var change = this.ChangePenStyle;

            if (change != null)
                change(this, new StiPenStyleEventArgs(style));
        }

        private void BtStylesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The cast assumes only toggle buttons of this type are wired to this handler; any
            // other sender type would throw InvalidCastException.
            var currentButton = (Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4)sender;
            // A false IsChecked after the click means this click unchecked the selected button.
            // Checking it again and returning keeps one style selected and raises no event. A null
            // IsChecked does not match this test and continues to the code below.
            if (currentButton.IsChecked == false)
            {
                currentButton.IsChecked = true;
                return;
            }

            // Clearing all seven first guarantees that only the clicked button is checked after
            // the chain below runs.
            this.btSolid.IsChecked = false;
            this.btDash.IsChecked = false;
            this.btDashDot.IsChecked = false;
            this.btDashDotDot.IsChecked = false;
            this.btDot.IsChecked = false;
            this.btDouble.IsChecked = false;
            this.btNone.IsChecked = false;

            // There is no catch-all branch here. A sender that matches none of the fields leaves
            // every button unchecked and raises nothing.
            if (sender == this.btSolid)
            {
                // The event fires before the button is rechecked, in every branch, so subscribers
                // see all buttons unchecked during the call.
                this.InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle.Solid);
                this.btSolid.IsChecked = true;
            }
            else if (sender == this.btDash)
            {
                this.InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle.Dash);
                this.btDash.IsChecked = true;
            }
            else if (sender == this.btDashDot)
            {
                this.InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle.DashDot);
                this.btDashDot.IsChecked = true;
            }
            else if (sender == this.btDashDotDot)
            {
                this.InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle.DashDotDot);
                this.btDashDotDot.IsChecked = true;
            }
            else if (sender == this.btDot)
            {
                this.InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle.Dot);
                this.btDot.IsChecked = true;
            }
            else if (sender == this.btDouble)
            {
                this.InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle.Double);
                this.btDouble.IsChecked = true;
            }
            else if (sender == this.btNone)
            {
                this.InvokeChangePenStyle(Stimulsoft.Base.Drawing.StiPenStyle.None);
                this.btNone.IsChecked = true;
            }
        }
        #endregion        

        /// <summary>
        /// defaultValue only sets the starting check mark. No ChangePenStyle event is raised for
        /// it.
        /// </summary>
        public StyleControl(PropertyGridV2Shell shell, Stimulsoft.Base.Drawing.StiPenStyle defaultValue)
        {
            this.Orientation = System.Windows.Controls.Orientation.Horizontal;

            // Seven buttons of width 26 make a row of 182 before any margins. Each button shows a
            // fixed icon from the designer image set.
            this.btSolid = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.Solid()),
                Width = 26
            };
            this.btDash = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.Dash()),
                Width = 26
            };
            this.btDashDot = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.DashDot()),
                Width = 26
            };
            this.btDashDotDot = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.DashDotDot()),
                Width = 26
            };
            this.btDot = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.Dot()),
                Width = 26
            };
            this.btDouble = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.Double()),
                Width = 26
            };
            this.btNone = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4
            {
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.None()),
                Width = 26
            };

            // One handler serves all seven buttons and tells them apart by sender.
            this.btSolid.Click += this.BtStylesClick;
            this.btDash.Click += this.BtStylesClick;
            this.btDashDot.Click += this.BtStylesClick;
            this.btDashDotDot.Click += this.BtStylesClick;
            this.btDot.Click += this.BtStylesClick;
            this.btDouble.Click += this.BtStylesClick;
            this.btNone.Click += this.BtStylesClick;

            // The order of these calls sets the left-to-right order of the buttons on screen.
            this.Children.Add(this.btSolid);
            this.Children.Add(this.btDash);
            this.Children.Add(this.btDashDot);
            this.Children.Add(this.btDashDotDot);
            this.Children.Add(this.btDot);
            this.Children.Add(this.btDouble);
            this.Children.Add(this.btNone);

            // There is no default branch. A pen style not listed here leaves every button
            // unchecked until the user picks one.
            switch (defaultValue)
            {
                case Stimulsoft.Base.Drawing.StiPenStyle.None:
                    this.btNone.IsChecked = true;
                    break;
                case Stimulsoft.Base.Drawing.StiPenStyle.Dash:
                    this.btDash.IsChecked = true;
                    break;
                case Stimulsoft.Base.Drawing.StiPenStyle.DashDot:
                    this.btDashDot.IsChecked = true;
                    break;
                case Stimulsoft.Base.Drawing.StiPenStyle.DashDotDot:
                    this.btDashDotDot.IsChecked = true;
                    break;
                case Stimulsoft.Base.Drawing.StiPenStyle.Dot:
                    this.btDot.IsChecked = true;
                    break;
                case Stimulsoft.Base.Drawing.StiPenStyle.Double:
                    this.btDouble.IsChecked = true;
                    break;
                case Stimulsoft.Base.Drawing.StiPenStyle.Solid:
                    this.btSolid.IsChecked = true;
                    break;
            }
        }
    }
}
