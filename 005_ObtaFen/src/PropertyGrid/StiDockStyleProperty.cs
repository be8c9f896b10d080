/*
 * Edits the "DockStyle" property of one or more objects as a row of six toggle buttons, one per
 * dock style. The constructor only subscribes to Loaded. On the first load the buttons are built,
 * the button matching the value shared by all objects is checked, and one common click handler is
 * attached. A click that checks a button unchecks the others and writes that button's Tag to every
 * object through reflection, then calls UpdateReport.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Reflection;

using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public sealed class StiDockStyleProperty : StiProperty
	{
        private StiToggleButton4 cbFill;
        private StiToggleButton4 cbNone;
        private StiToggleButton4 cbTop;
        private StiToggleButton4 cbLeft;
        private StiToggleButton4 cbBottom;
        private StiToggleButton4 cbRight;

		/// <summary>
		/// Reads the property from every object through reflection and checks the matching button
		/// only when all objects hold the same value; with mixed values no button is checked. Objs
		/// must hold at least one item, because list[0] is read unconditionally.
		/// </summary>
		private void SetDefaultValue()
        {
            List<StiDockStyle> list = new List<StiDockStyle>();

            foreach (object obj in Objs)
            {
                PropertyInfo myProp = obj.GetType().GetProperty(PropertyName);
                StiDockStyle dock = (StiDockStyle)myProp.GetValue(obj, null);
                list.Add(dock);
            }

            // Nullable so that null can mark mixed values. For example, Top, Top, Left sets val to
            // null at index 2, so nothing is checked.
            StiDockStyle? val = list[0];

            if (list.Count > 1)
            {
                for (int index = 1; index < list.Count; index++)
                {
                    StiDockStyle obj = list[index];

                    if (!val.Equals(obj))
                    {
                        val = null;
                        break;
                    }
                }
            }

            if (val != null)
            {
                // The final else covers Right and any value not tested above.
                if (val == StiDockStyle.Fill)
                    cbFill.IsChecked = true;
                else if (val == StiDockStyle.None)
                    cbNone.IsChecked = true;
                else if (val == StiDockStyle.Top)
                    cbTop.IsChecked = true;
                else if (val == StiDockStyle.Left)
                    cbLeft.IsChecked = true;
                else if (val == StiDockStyle.Bottom)
                    cbBottom.IsChecked = true;
                else
                    cbRight.IsChecked = true;
            }
        }

        private void Initialize()
		{
            var grid = this.CreateGrid(null, 32);

			var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
			// The buttons go into column 1 of the grid returned by CreateGrid.
			stackPanel.SetValue(Grid.ColumnProperty, 1);

            cbFill = new StiToggleButton4
            {
                Tag = StiDockStyle.Fill,
                Width = 26,
                Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleFill())
            };
            cbNone = new StiToggleButton4
            {
                Tag = StiDockStyle.None,
                Width = 26,
                Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleNone())
            };
            cbTop = new StiToggleButton4
            {
                Tag = StiDockStyle.Top,
                Width = 26,
                Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleTop())
            };
            cbLeft = new StiToggleButton4
            {
                Tag = StiDockStyle.Left,
                Width = 26,
                Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleLeft())
            };
            cbBottom = new StiToggleButton4
            {
                Tag = StiDockStyle.Bottom,
                Width = 26,
                Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleBottom())
            };
            cbRight = new StiToggleButton4
            {
                Tag = StiDockStyle.Right,
                Width = 26,
                Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleRight())
            };

			stackPanel.Children.Add(cbFill);  
			stackPanel.Children.Add(cbNone);  
			stackPanel.Children.Add(cbTop);
            stackPanel.Children.Add(cbLeft);  
            stackPanel.Children.Add(cbBottom);  
            stackPanel.Children.Add(cbRight);

			// Runs only after all six buttons exist, because it may set IsChecked on any of the
			// fields.
			SetDefaultValue();			

			// All six buttons share one handler, and each button's Tag carries the dock style to
			// write.
			cbFill.Click += OnFillClick;
			cbNone.Click += OnFillClick;
            cbTop.Click += OnFillClick;
            cbLeft.Click += OnFillClick;
            cbBottom.Click += OnFillClick;
            cbRight.Click += OnFillClick;
			
			grid.Children.Add(stackPanel);			
		}

		private void OnFillClick(object sender, RoutedEventArgs e)
		{
            e.Handled = true;
            var rb = (StiToggleButton4)sender;
            // A click toggles the button first. If it is now unchecked, the user clicked the
            // button that was already active, so it is re-checked and no value is written.
            if (rb.IsChecked == false) rb.IsChecked = true;
            else
            {
                cbFill.IsChecked = false;
                cbNone.IsChecked = false;
                cbTop.IsChecked = false;
                cbLeft.IsChecked = false;
                cbBottom.IsChecked = false;
                cbRight.IsChecked = false;

                rb.IsChecked = true;
                SetNewValue(rb.Tag);
            }
        }

		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			// Unsubscribing keeps a later Loaded event, such as after the control is re-added to
			// the visual tree, from building a second set of buttons.
			this.Loaded -= This_Loaded;
			this.Initialize();
		}

		/// <summary>
		/// Objects whose type has no public property with this name are skipped. The remaining
		/// objects are updated before the report refresh.
		/// </summary>
		protected override void SetNewValue(object value)
		{
			foreach (object obj in Objs)
			{
				PropertyInfo myProp = obj.GetType().GetProperty(PropertyName);
				if (myProp != null) myProp.SetValue(obj, value, null);
			}

			UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, true, false);
		}

        /// <summary>
        /// The buttons are not built here. Building them is deferred to the first Loaded event.
        /// </summary>
        public StiDockStyleProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "DockStyle", false, true, false)
		{
            this.Loaded += This_Loaded;
        }		
    }
}
