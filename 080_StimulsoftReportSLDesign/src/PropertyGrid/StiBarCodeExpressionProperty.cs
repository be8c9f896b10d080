/*
 * Edits a string expression property on one or more selected report objects from a property grid
 * row. The constructor builds a read-only text box and a button, filling the box from the current
 * value. The button opens a text editor window, and its Closed handler copies accepted text into
 * the box. SetNewValue then writes that text into every selected object through reflection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using System.Reflection;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBarCodeExpressionProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Holds the shown text; as it is read-only, new text arrives only from the editor window.
        /// </summary>
        private PropertyGridTextBox textBox; 
        #endregion

        #region Methods.Event
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Show does not wait for the user, so the result is read in the Closed handler instead
            // of here.
            StiSLTextEditorWindow window = new StiSLTextEditorWindow(this.propertyGrid.DesignerControl.Report, this.propertyGrid.DesignerControl, this.textBox.Text, StiCodeEditorMode.EditorText);
            window.Closed += new EventHandler(this.textEditorWindow_Closed);
            window.Show();
        }
        private void textEditorWindow_Closed(object sender, EventArgs e)
        {
            StiSLTextEditorWindow window = (StiSLTextEditorWindow)sender;
            // Only an accepted dialog changes the text and the objects; focus returns to the
            // designer either way.
            if (window.DialogResult)
            {
                this.textBox.Text = window.TextValue;
                this.SetNewValue(null);
            }

            this.DesignerResetFocus();
        }
        
        #endregion

        #region Methods
        /// <summary>
        /// The argument is not used; the text comes from the text box. Each object's expression is
        /// fetched, its Value set, then assigned back so the property setter runs.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            #region Variant 1
            int index = -1;
            while (++index < this.objs.Length)
            {
                Type type = this.objs[index].GetType();
                PropertyInfo info = type.GetProperty(this.propertyName);
                StiExpression exp = (StiExpression)info.GetValue(this.objs[index], null);
                exp.Value = this.textBox.Text;
                info.SetValue(this.objs[index], exp, null);
            }
            #endregion
        }

        private string CheckValue()
        {
            // With two or more objects selected the box starts empty rather than showing one
            // object's value.
            if (this.objs.Length > 1)
                return string.Empty;

            Type type = this.objs[0].GetType();
            PropertyInfo info = type.GetProperty(this.propertyName);
            StiExpression exp = (StiExpression)info.GetValue(this.objs[0], null);
            return exp.Value;
        }

        private void CreateEditor(Grid rootGrid)
        {
            this.textBox = new PropertyGridTextBox();
            this.textBox.Margin = new Thickness(3, 0, 2, 0);
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.IsReadOnly = true;
            this.textBox.Text = this.CheckValue();

            PropertyGridButton btn = new PropertyGridButton();
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += new RoutedEventHandler(this.btn_Click);

            rootGrid.Children.Add(this.textBox);
            rootGrid.Children.Add(btn);
        } 

        private void Initialize()
        {
            Grid rootGrid = base.CreateGrid(22);
            this.CreateEditor(rootGrid);
        }
        #endregion

        public StiBarCodeExpressionProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Code", false, true, false)
        {
            // Runs once, so the box reflects the objects' value at creation time.
            this.Initialize();
        }
    }
}
