/*
 * Shows a horizontal row of seven 22×22 checked buttons, one for each StiPenStyle, that work as a
 * single-choice group. The constructor builds the buttons and gives them all one click handler. It
 * then checks the button that matches defaultValue. A click on an unchecked button clears every
 * button and raises ChangePenStyle with that button's style, then checks the clicked button again.
 * Owners learn of a choice only through this event; the control keeps no separate field for the
 * current style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using ObtaFen.Images;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed class PropertyGridV2StyleControl : StackPanel
    {
		#region Events
		/// <summary>
		/// Signature of ChangePenStyle handlers, which receive the chosen style in
		/// StiPenStyleEventArgs.
		/// </summary>
		public delegate void StiPenStyleEventHandler(object sender, StiPenStyleEventArgs e);

		public event StiPenStyleEventHandler ChangePenStyle;

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		private void InvokeChangePenStyle(StiPenStyle style)
		{
			ChangePenStyle?.Invoke(this, new StiPenStyleEventArgs(style));
		}

		/// <summary>
		/// Carries the single style picked by a click, exposed as a read-only field.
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

        #region Controls
        private readonly PropertyGridV2CheckedButton btSolid;
        private readonly PropertyGridV2CheckedButton btDash;
        private readonly PropertyGridV2CheckedButton btDashDot;
        private readonly PropertyGridV2CheckedButton btDashDotDot;
        private readonly PropertyGridV2CheckedButton btDot;
        private readonly PropertyGridV2CheckedButton btDouble;
        private readonly PropertyGridV2CheckedButton btNone;
        #endregion

		public PropertyGridV2StyleControl(PropertyGridV2Shell shell, StiPenStyle defaultValue)
        {
            this.Orientation = Orientation.Horizontal;
            
			// The first button has no margin and each later one has a 2-unit left gap, so the row
			// is evenly spaced.
			this.btSolid = new PropertyGridV2CheckedButton()
            {
				Content = StiDesignerWpfImages.PropertyGrid.Solid().ToDesignerImage(),
                Width = 22,
                Height = 22,
            };
            
            this.btDash = new PropertyGridV2CheckedButton()
            {
				Content = StiDesignerWpfImages.PropertyGrid.Dash().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new System.Windows.Thickness(2, 0, 0, 0),
            };

            this.btDashDot = new PropertyGridV2CheckedButton()
            {
				Content = StiDesignerWpfImages.PropertyGrid.DashDot().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new System.Windows.Thickness(2, 0, 0, 0),
            };

            this.btDashDotDot = new PropertyGridV2CheckedButton()
            {
				Content = StiDesignerWpfImages.PropertyGrid.DashDotDot().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new System.Windows.Thickness(2, 0, 0, 0),
            };

            this.btDot = new PropertyGridV2CheckedButton()
            {
				Content = StiDesignerWpfImages.PropertyGrid.Dot().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new System.Windows.Thickness(2, 0, 0, 0),
            };

			this.btDouble = new PropertyGridV2CheckedButton()
            {
				Content = StiDesignerWpfImages.PropertyGrid.Double().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new System.Windows.Thickness(2, 0, 0, 0),
            };

			this.btNone = new PropertyGridV2CheckedButton()
            {
				Content = StiDesignerWpfImages.PropertyGrid.None().ToDesignerImage(),
                Width = 22,
                Height = 22,
                Margin = new System.Windows.Thickness(2, 0, 0, 0),
            };

            // Every button shares BtStylesClick, which tells them apart by comparing sender
            // references.
            this.btSolid.Click += new RoutedEventHandler(this.BtStylesClick);
            this.btDash.Click += new RoutedEventHandler(this.BtStylesClick);
            this.btDashDot.Click += new RoutedEventHandler(this.BtStylesClick);
            this.btDashDotDot.Click += new RoutedEventHandler(this.BtStylesClick);
            this.btDot.Click += new RoutedEventHandler(this.BtStylesClick);
            this.btDouble.Click += new RoutedEventHandler(this.BtStylesClick);
            this.btNone.Click += new RoutedEventHandler(this.BtStylesClick);

            // The order of additions sets the left-to-right order on screen.
            this.Children.Add(this.btSolid);
            this.Children.Add(this.btDash);
            this.Children.Add(this.btDashDot);
            this.Children.Add(this.btDashDotDot);
            this.Children.Add(this.btDot);
            this.Children.Add(this.btDouble);
            this.Children.Add(this.btNone);

            // A value outside these seven cases leaves every button unchecked until the first
            // click.
            switch (defaultValue)
            {
                case StiPenStyle.None:
                {
                    this.btNone.IsChecked = true;
                    break;
                }
                case StiPenStyle.Dash:
                {
                    this.btDash.IsChecked = true;
                    break;
                }
                case StiPenStyle.DashDot:
                {
                    this.btDashDot.IsChecked = true;
                    break;
                }
                case StiPenStyle.DashDotDot:
                {
                    this.btDashDotDot.IsChecked = true;
                    break;
                }
                case StiPenStyle.Dot:
                {
                    this.btDot.IsChecked = true;
                    break;
                }
                case StiPenStyle.Double:
                {
                    this.btDouble.IsChecked = true;
                    break;
                }
                case StiPenStyle.Solid:
                {
                    this.btSolid.IsChecked = true;
                    break;
                }
            }

        }

        private void BtStylesClick(object sender, RoutedEventArgs e)
        {
            var btn = (PropertyGridV2CheckedButton)sender;

            // If the clicked button reports unchecked after the click, it is checked again and no
            // event fires. The current style therefore cannot be cleared by clicking it twice.
            if (btn.IsChecked == false)
            {
                btn.IsChecked = true;
                return;
            }

            // Clearing all seven first means exactly one button ends up checked after the matching
            // branch below.
            this.btSolid.IsChecked = false;
            this.btDash.IsChecked = false;
            this.btDashDot.IsChecked = false;
            this.btDashDotDot.IsChecked = false;
            this.btDot.IsChecked = false;
            this.btDouble.IsChecked = false;
            this.btNone.IsChecked = false;

            // In each branch the event fires before the button is rechecked, so a handler that
            // inspects the buttons sees all seven unchecked. Only one branch can match, because
            // sender is a single button.
            if (sender == this.btSolid)
            {
                InvokeChangePenStyle(StiPenStyle.Solid);
                this.btSolid.IsChecked = true;
            }

            if (sender == this.btDash)
            {
                InvokeChangePenStyle(StiPenStyle.Dash);
                this.btDash.IsChecked = true;
            }

            if (sender == this.btDashDot)
            {
                InvokeChangePenStyle(StiPenStyle.DashDot);
                this.btDashDot.IsChecked = true;
            }

            if (sender == this.btDashDotDot)
            {
                InvokeChangePenStyle(StiPenStyle.DashDotDot);
                this.btDashDotDot.IsChecked = true;
            }

            if (sender == this.btDot)
            {
                InvokeChangePenStyle(StiPenStyle.Dot);
                this.btDot.IsChecked = true;
            }

            if (sender == this.btDouble)
            {
                InvokeChangePenStyle(StiPenStyle.Double);
                this.btDouble.IsChecked = true;
            }

            if (sender == this.btNone)
            {
                InvokeChangePenStyle(StiPenStyle.None);
                this.btNone.IsChecked = true;
            }
            
        }
    }
}
