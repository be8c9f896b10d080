using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using DialogResult = System.Windows.Forms.DialogResult;

namespace ObtaFen.Designer
{
    /// <summary>
    /// A component designer that edits its component in a tool window beside the designer instead of
    /// a modal dialog. One component is edited at a time: designing it again closes its editor,
    /// designing another closes the open editors first.
    /// </summary>
    public abstract class StiWpfInplaceDesigner : StiCloudComponentDesigner
    {
        #region Properties.Static
        public static bool IsEditorActivated { get; set; }

        public static StiComponent EditableComponent { get; set; }

        public static StiWpfInplaceEditorWindow EditorWindow { get; set; }

        public static List<StiWpfInplaceEditorWindow> AllWindows { get; set; } = new List<StiWpfInplaceEditorWindow>();
        #endregion

        #region Methods.Static
        public static void AddEditor(StiWpfInplaceEditorWindow window, StiComponent comp = null)
        {
            EditorWindow = window;
            AllWindows.Add(window);
            EditableComponent = comp;
            IsEditorActivated = true;
        }

        /// <summary>Ends the editing session; closeAllDesigners also closes every editor window.</summary>
        public static void Close(bool closeAllDesigners = true)
        {
            IsEditorActivated = false;
            EditableComponent = null;
            EditorWindow = null;

            if (!closeAllDesigners) return;

            while (AllWindows.Count > 0)
            {
                var window = AllWindows.FirstOrDefault();
                AllWindows.Remove(window);
                window?.Owner?.Activate();
                window?.DeactivateForm();
            }
        }
        #endregion

        #region Methods
        protected abstract StiWpfInplaceEditorWindow CreateEditorForm(object component);

        /// <summary>Whether the editor opens in the middle of the screen (not over its owner).</summary>
        public virtual bool IsAllowCenterWindow(object component)
        {
            return false;
        }

        public override DialogResult Design(StiComponent component)
        {
            DesignComponent(component);
            return DialogResult.OK;
        }

        public virtual void DesignComponent(object component)
        {
            if (IsEditorActivated && component == EditableComponent)
            {
                Close();
                return;
            }

            if (IsEditorActivated) Close();

            var window = CreateEditorForm(component);
            if (window == null) return;

            if (IsAllowCenterWindow(component)) window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            else if (window.Owner != null) window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            AddEditor(window, component as StiComponent);
            window.Show();
        }
        #endregion

        protected StiWpfInplaceDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
