/*
 * Edits a string-array property, such as a list of assembly references, through a modal text
 * editor. The first selected object's array is shown as one entry per line. When the editor is
 * confirmed, the text is split back into lines and the result is assigned to every selected object
 * before the report is refreshed. Cancelling leaves the objects unchanged.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiReferencedAssembliesEditorPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiReferencedAssembliesEditorPropertyControl : UserControl
    {
        StiPropertyState propertyState;
        StiPropertyDetails property;
        Object[] objs;

        private void ApplyNewValue(string[] newValue)
        {
            foreach (var obj in objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(this.propertyState, false);
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            // Only the first selected object supplies the text that is edited; a missing or empty
            // array gives an empty editor.
            var value = objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0]) as string[];
            string strValue = string.Empty;
            if (value != null && value.Length > 0)
            {
                strValue = string.Join(Environment.NewLine, value);
            }

            StiModalDialogLauncher.RunTextEditorWindow(
                this.propertyState.Shell.designerControl,
                this.propertyState.Shell.DesignerControl.Report,
                strValue,
                StiCodeEditorMode.EditorText,
                null,
                Editor_Closed,
                null,
                Visibility.Collapsed);
        }

        private void Editor_Closed(object sender, EventArgs e)
        {
            var editor = (StiTextEditorWindow)sender;

            // Changes are applied only when the editor was confirmed.
            if (editor.ResDialogResult)
            {
                // Clearing all the text stores null rather than an empty array.
                if (string.IsNullOrEmpty(editor.TextValue))
                {
                    ApplyNewValue(null);
                }
                else
                {
                    // Blank lines are dropped. For example, "A.dll", an empty line and "B.dll"
                    // produce the two entries A.dll and B.dll.
                    ApplyNewValue(editor.TextValue.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
                }
            }
        }

        public StiReferencedAssembliesEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, Object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.textBox.Text = $"({StiLocalization.Get("PropertyMain", "ReferencedAssemblies")})";

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
