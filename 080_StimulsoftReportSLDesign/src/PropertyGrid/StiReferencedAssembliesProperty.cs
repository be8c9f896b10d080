/*
 * Edits the ReferencedAssemblies string array as multi-line text. The row shows a fixed read-only
 * label and a button that opens a text editor window. That window receives the array from
 * GetValue, joined with one entry per line. When the window closes with a positive result,
 * SetNewValue splits the text back into lines, drops empty ones and assigns the resulting array to
 * every selected object by reflection. Designer focus is reset whether or not the edit was
 * accepted.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiReferencedAssembliesProperty : StiProperty
    {
        #region Events
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            var textEditor = new StiSLTextEditorWindow(this.propertyGrid.DesignerControl.Report, this.propertyGrid.DesignerControl, this.GetValue(), StiCodeEditorMode.EditorText);
            textEditor.Closed += new EventHandler(textEditorWindow_Closed);
            textEditor.Show();
        }
        #endregion

        #region Methods
        private void textEditorWindow_Closed(object sender, EventArgs e)
        {
            var textEditorWindow = (StiSLTextEditorWindow)sender;
            if (textEditorWindow.DialogResult)
            {
                this.SetNewValue(textEditorWindow.TextValue);
            }
            this.DesignerResetFocus();
        }

        protected override void SetNewValue(object value)
        {
            // For example, "A.dll\r\n\r\nB.dll" becomes ["A.dll", "B.dll"]. Lines separated only
            // by "\n" stay in one entry, and the same array instance is given to every object.
            string[] strs = ((string)value).Split(new string[]{"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
            int index = -1;
            while (++index < this.objs.Length)
            {
                Type type = this.objs[index].GetType();
                PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                propertyInfo.SetValue(this.objs[index], strs, null);
            }
        }

        private string GetValue()
        {
            // The property is looked up on StiReport, so the first selected object has to be a
            // report for GetValue to succeed.
            var t = typeof(StiReport);
            var propertyInfo = t.GetProperty(this.propertyName);
            string[] strs = (string[])propertyInfo.GetValue(this.objs[0], null);
            var sb = new StringBuilder();
            // A null or empty array gives an empty string.
            if (strs != null && strs.Length > 0)
            {
                int index = -1;
                while (++index < strs.Length)
                {
                    sb.AppendLine(strs[index]);
                }
                // Removes the two characters added by the final AppendLine, so ["A", "B"] becomes
                // "A\r\nB" with no trailing break.
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }
        
        private void Initialize()
        {
            var grid = this.CreateGrid(22);

            var txt = new PropertyGridTextBox();
            txt.Margin = new Thickness(3, 0, 2, 0);
            txt.IsReadOnly = true;
            // The label is fixed text and does not change with the number of assemblies.
            txt.Text = "(" + StiLocalization.Get("PropertyMain", "ReferencedAssemblies") + ")";

            var btn = new PropertyGridButton();
            btn.Click += new RoutedEventHandler(this.btn_Click);

            txt.SetValue(Grid.ColumnProperty, 1);
            btn.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(txt);
            grid.Children.Add(btn);
        }
        #endregion

        #region Constructors
        public StiReferencedAssembliesProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "ReferencedAssemblies")
        {
            this.Initialize();
        }
        #endregion
    }
}
