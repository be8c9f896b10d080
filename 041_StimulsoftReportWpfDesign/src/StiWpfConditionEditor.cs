using System.Windows.Forms;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWpfConditionEditor

    /// <summary>
    /// Edits a group's condition in the condition editor window (owned by the designer's window); a null group is a cancel.
    /// </summary>
    public sealed class StiWpfConditionEditor
    {
        #region Methods
        public static DialogResult EditCondition(IStiGroup group)
        {
            if (group == null) return DialogResult.Cancel;

            var window = new StiWpfConditionEditorWindow(group);
            if (group.Report != null && group.Report.Designer != null)
                window.Owner = StiWindowHelper.FindWindow(group.Report.Designer.DesignerControl as StiWpfDesignerControl);

            return window.ShowDialog() == true ? DialogResult.OK : DialogResult.Cancel;
        }
        #endregion
    }

    #endregion
}
