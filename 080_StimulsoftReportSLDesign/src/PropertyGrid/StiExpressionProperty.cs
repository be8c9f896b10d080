/*
 * Shows an StiExpression property in a read-only text box and edits it through a text editor
 * window that a button opens. When the window closes with a positive result, its text is copied
 * into the box and then into each object's expression. With several objects selected, the box and
 * the editor start empty, so confirming writes the same text to all of them.
 */
using System;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiExpressionProperty
    /// <summary>
    /// Represents a property of element with the StiExpression type.
    /// </summary>
    public class StiExpressionProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox = null;
        #endregion
        
        #region Handlers
        /// <summary>
        /// Opens the editor on the current box text with Show, so it is not modal; the result is
        /// handled in the Closed handler.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiSLTextEditorWindow(propertyGrid.DesignerControl.Report, propertyGrid.DesignerControl, textBox.Text, StiCodeEditorMode.EditorText);
            window.Closed += new EventHandler(textEditorWindow_Closed);
            window.Show();
        }

        /// <summary>
        /// The box is updated before SetNewValue runs, because SetNewValue reads the box text.
        /// Focus returns to the designer whether or not the edit was accepted.
        /// </summary>
        void textEditorWindow_Closed(object sender, EventArgs e)
        {
            var window = (StiSLTextEditorWindow)sender;
            if (window.DialogResult)
            {
                textBox.Text = window.TextValue;
                SetNewValue(null);
            }
            DesignerResetFocus();
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Ignores its argument and uses the box text instead. For each object it reads the
        /// expression, changes its Value and assigns it back through the property setter.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                StiExpression expr = (StiExpression)pi.GetValue(objs[index], null);
                expr.Value = textBox.Text;
                pi.SetValue(objs[index], expr, null);
            }
            UpdateReport();
        }
        #endregion

        #region Methods
        private string CheckValue()
        {
            // Returns an empty string for a multi-selection; otherwise it returns the first
            // object's expression text.
            if (objs.Length > 1) return string.Empty;

            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(propertyName);
            StiExpression expr = (StiExpression)pi.GetValue(objs[0], null);
            return expr.Value;
        }

        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);

            this.textBox = new PropertyGridTextBox()
            {
                Margin = new Thickness(3, 0, 2, 0),
                Padding = new Thickness(21, 0, 0, 0),
                IsReadOnly = true
            };
            this.textBox.Text = CheckValue();
          
            Image image = StiPropertyGridHelper.GetAdditionalImage(this.propertyGrid, SL.PropertyGrid.StiPropertyGridImage.ExpressionsEditor);
            PropertyGridButton btn = new PropertyGridButton();
            btn.Click += new RoutedEventHandler(btn_Click);

            this.textBox.SetValue(Grid.ColumnProperty, 1);
            // The text box, image and button all share column 1. A Grid draws later children over
            // earlier ones, so the button lies on top.
            btn.SetValue(Grid.ColumnProperty, 1);

            grdRoot.Children.Add(this.textBox);           
            grdRoot.Children.Add(image);
            grdRoot.Children.Add(btn);
        }
        #endregion
       
        #region Constructors
        public StiExpressionProperty(
            SL.PropertyGrid.IStiPropertyGrid propertyGrid, 
            object[] objs,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
        }
        #endregion
    }
    #endregion
}
