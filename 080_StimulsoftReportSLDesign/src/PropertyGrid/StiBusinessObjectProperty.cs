/*
 * Shows a component's business-object reference in the property grid as read-only bracketed text,
 * and opens a selection window to change it. Initialize asks the base class for a 22-high grid,
 * and CreateEditor fills it with the text box, a reference image and an editor button. Both the
 * initial fill and the window's Closed handler get the text from CheckValue. The window is given
 * the first selected object. When it closes with a positive result, the text is recomputed and the
 * report is updated, and designer focus is reset in either case.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBusinessObjectProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Kept as a field so the Closed handler can rewrite the text after the window has changed
        /// the value.
        /// </summary>
        private PropertyGridTextBox textBox;
        #endregion

        #region Handlers

        private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
        {
            // Only the first selected object is passed, and the as-cast hands the window null when
            // that object is not a StiComponent.
            StiBusinessObjectWindow window = new StiBusinessObjectWindow(objs[0] as StiComponent);
            window.Closed += businessObjectWindow_Closed;
            window.Show();
        }

        private void businessObjectWindow_Closed(object sender, EventArgs e)
        {
            // A window closed without a positive result leaves the text and the report untouched,
            // but focus is still reset below.
            if (((StiWindow)sender).DialogResult)
            {
                string title = string.Empty;
                if (!CheckValue(ref title))
                {
                    title = StiLocalization.Get("Report", "NotAssigned");
                }
                this.textBox.Text = "[" + title + "]";

                UpdateReport(false, true, false, false);
            }
            DesignerResetFocus();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when exactly one object is selected and its property holds a
        /// StiBusinessObject. With several objects selected, or a null or non-business-object
        /// value, it returns false and leaves title unchanged, and callers then show the localized
        /// not-assigned text.
        /// </summary>
        private bool CheckValue(ref string title)
        {
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                var businessObject = pi.GetValue(objs[0], null) as StiBusinessObject;
                if (businessObject == null)
                {
                    return false;
                }

                StringBuilder sb = new StringBuilder();
                sb.Append(businessObject.Name);

                // Walks up the parent chain and prepends each name, so an object named Orders
                // whose parent is Customers yields "Customers.Orders".
                while (businessObject.ParentBusinessObject != null)
                {
                    businessObject = businessObject.ParentBusinessObject;
                    sb.Insert(0, businessObject.Name + ".");
                }

                title = sb.ToString();
                return true;
            }
            return false;
        }

        private void CreateEditor(Grid rootGrid)
        {
            this.textBox = new PropertyGridTextBox
            {
                Padding = new System.Windows.Thickness(21, 0, 0, 0),
                IsReadOnly = true
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);

            Image additionalImageRef = StiPropertyGridHelper.GetAdditionalImage(this.propertyGrid, StiPropertyGridImage.Reference);

            string title = string.Empty;
            if (!CheckValue(ref title))
            {
                title = StiLocalization.Get("Report", "NotAssigned");
            }
            this.textBox.Text = "[" + title + "]";

            PropertyGridButton rbOpenEditor = new PropertyGridButton();
            rbOpenEditor.Click += rbOpenEditor_Click;
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            // The button is placed in column 1, the same column as the text box.
            rbOpenEditor.SetValue(Grid.ColumnProperty, 1);

            rootGrid.Children.Add(this.textBox);
            rootGrid.Children.Add(additionalImageRef);
            rootGrid.Children.Add(rbOpenEditor);
        }

        private void Initialize()
        {
            Grid rootGrid = CreateGrid(22);

            CreateEditor(rootGrid);
        }

        #endregion

        /// <summary>
        /// Creates a new object of the StiBusinessObjectProperty type.
        /// </summary>
        /// <param name="propertyGrid">IStiPropertyGrid container.</param>
        /// <param name="objs">Objects array.</param>
        public StiBusinessObjectProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "BusinessObject")
        {
            this.Initialize();
        }
    }
}
