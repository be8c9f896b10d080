/*
 * Shows a read-only placeholder, "(GlobalizationStrings)", with a button that opens the
 * globalization editor window for the designer's report. This class reads and writes no value on
 * the selected objects. Closing the window only returns focus to the designer.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiGlobalizationStringsProperty
    /// <summary>
    /// Represents a property of element with the StiGlobalizationStrings type.
    /// </summary>
    public class StiGlobalizationStringsProperty : StiProperty
    {
        #region Handlers
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // The window works on the designer's report, not on objs.
            var window = new StiGlobalizationEditorWindow(propertyGrid.DesignerControl.Report);
            window.Closed += new EventHandler(window_Closed);
            window.Show();
        }

        void window_Closed(object sender, EventArgs e)
        {
            DesignerResetFocus();
        }
        #endregion

        #region Methods
        private void CreateEditor(Grid rootGrid)
        {
            // The box shows the property name in parentheses, not a value.
            PropertyGridTextBox textBox = new PropertyGridTextBox()
            {
                Margin = new Thickness(3, 0, 2, 0),
                IsReadOnly = true,
                Text = "(" + propertyName + ")"
            };

            PropertyGridButton btn = new PropertyGridButton();
            btn.Click += new RoutedEventHandler(btn_Click);

            textBox.SetValue(Grid.ColumnProperty, 1);
            // The box and the button share column 1, and the button, added later, is drawn over
            // the box.
            btn.SetValue(Grid.ColumnProperty, 1);

            rootGrid.Children.Add(textBox);           
            rootGrid.Children.Add(btn);
        }

        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);
            CreateEditor(grdRoot);
        }
        #endregion

        #region Constructors
        public StiGlobalizationStringsProperty(SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "GlobalizationStrings")
        {
            Initialize();
        }
        #endregion
    }
    #endregion
}
