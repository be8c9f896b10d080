/*
 * Edits the report's ReferencedAssemblies string array as multi-line text, one assembly per line.
 * GetValue joins the array read from the first object into one string. The editor button passes
 * that string to a text editor window launched through StiModalDialogLauncher. When the dialog is
 * confirmed, OnEditorClosed hands the edited text to SetNewValue. SetNewValue splits the text back
 * on CR LF and writes the array to every selected object that has the property.
 */
#region Using directives

using System;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

#endregion

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiReferencedAssembliesProperty : StiProperty
    {
        #region Methods
        protected override void SetNewValue(object value)
        {
            // Blank lines are dropped: lines A, an empty line and B yield two entries, A and B,
            // and an empty string yields an empty array.
            var arrays = ((string)value).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var obj in Objs)
            {
                var prop = obj.GetType().GetProperty(PropertyName);
                if (prop != null)
                    prop.SetValue(obj, arrays, null);
            }
        }

        private string GetValue()
        {
            // Read through StiReport's property info, so Objs[0] must be a StiReport.
            var info = typeof(StiReport).GetProperty(PropertyName);
            var arrays = (string[])info.GetValue(Objs[0], null);

            var sb = new StringBuilder();
            // A null or empty array gives an empty string.
            if ((arrays != null) && (arrays.Length > 0))
            {
                foreach (string str in arrays)
                    sb.AppendLine(str);

                // AppendLine ends every entry with a newline, two characters on Windows; removing
                // the last two drops the trailing break, so entries A and B give A, CR LF, B.
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }

        private void Initialize()
        {
            var btn = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            btn.Click += new RoutedEventHandler(OnEditorClick);

            var textBox = new StiTextBox
            {
                AdditionalData = btn,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = "(" + StiLocalization.Get("PropertyMain", "ReferencedAssemblies") + ")",
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            var grid = CreateGrid(null, 32);
            grid.Children.Add(textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            StiModalDialogLauncher.RunTextEditorWindow(
                Shell.designerControl,
                Shell.DesignerControl.Report, 
                GetValue(),
                StiCodeEditorMode.EditorText,
                null, 
                new EventHandler(this.OnEditorClosed), 
                null, 
                Visibility.Collapsed);
        }

        private void OnEditorClosed(object sender, EventArgs e)
        {
            var form = (Editors.StiTextEditorWindow)sender;
            // A cancelled edit leaves the property untouched.
            if (form.ResDialogResult)
                this.SetNewValue(form.TextValue);

            DesignerResetFocus();
        }
        #endregion

        public StiReferencedAssembliesProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "ReferencedAssemblies")
        {
            Initialize();
        }
    }
}
