/*
 * Adds an Interaction entry to the designer's context menu and applies the interaction editor's
 * result to the compatible selected components. CreateMenuItem stores the designer in the
 * inherited field that MenuItem_Click later reads, so it must run before any click. The click
 * saves an undo point and opens the editor on the first selected component. If the editor is
 * accepted, the click then copies that component's interaction settings onto the rest of the
 * selection.
 */
using System;
using System.Linq;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors.Interaction;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudInteractionCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Page;
        
        public override StiCTServiceID GroupCategory => StiCTServiceID.Tools;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;
            // Only the first selected component is checked. When nothing is selected, null is
            // returned and no menu entry appears.
            var comp = designer.GetSelected().ToList().FirstOrDefault();
            if (comp != null)
            {
                var menu = new StiMenuItem
                {
                    Header = Loc.Get("PropertyMain", "Interaction"),
                    Icon = StiDesignerWpfImages.Actions.Interaction().ToDesignerImage()
                };
                menu.Click += MenuItem_Click;
                return menu;
            }
            return null;
    }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The undo point is recorded before the dialog opens, so the edits made below can
                // be undone as one step. It is saved whether or not the dialog is later accepted.
                designer.UndoRedoSave(Loc.Get("PropertyMain", "Interaction"), true);

                var components = designer.GetSelected().ToList();
                var comp = components.FirstOrDefault();
                // Narrows the targets to the first component's kind. For a selection of band A,
                // text T and band B, the first is a band, so only A and B receive the settings and
                // T is left unchanged.
                if (comp is StiBand)
                    components = components.Where(c => c is StiBand).ToList();
                
                if (comp is StiCrossHeader)
                    components = components.Where(c => c is StiCrossHeader).ToList();

                var form = new StiInteractionEditorWindow(designer, comp, StiInteractionEditorWindow.StartTab.PageBookmark)
                {
                    Owner = StiWindowHelper.FindWindow(designer.Parameters.GetRootWindow())
                };

                form.ShowDialog();
                if (form.DialogResultValue)
                {
                    // The first component's interaction is serialized once and loaded into each
                    // other target. Its Bookmark, ToolTip, Tag and Hyperlink values are then
                    // copied over directly as well.
                    var jObject = comp.Interaction.SaveToJsonObject(StiJsonSaveMode.Report);
                    components.Where(c => c != comp).ToList().ForEach(c =>
                    {
                        c.Interaction.LoadFromJsonObject(jObject);
                        c.Interaction.Bookmark.Value = comp.Interaction.Bookmark.Value;
                        c.Interaction.ToolTip.Value = comp.Interaction.ToolTip.Value;
                        c.Interaction.Tag.Value = comp.Interaction.Tag.Value;
                        c.Interaction.Hyperlink.Value = comp.Interaction.Hyperlink.Value;
                    });
                }
            }
            catch (Exception e2)
            {
                // Any exception raised here, including one from the editor window, is shown to the
                // user instead of leaving the click handler.
                StiExceptionProvider.Show(e2);
            }
        }
        #endregion
    }
}
