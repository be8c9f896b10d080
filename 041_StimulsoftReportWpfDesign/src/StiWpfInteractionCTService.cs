/*
 * Adds an Interaction entry for any non-empty selection and applies one interaction setup to
 * several components at once. The click handler takes the first selected component and, when it is
 * a band or a cross header, narrows the selection to components of that same kind. It then edits
 * the first component's interaction in a modal window and, on confirmation, copies the result to
 * the rest of the selection. Any exception is shown through StiExceptionProvider.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.WpfDesign.Editors.Interaction;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfInteractionCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Blank;

        public override string GroupCategory => "Tools";

        public override int Position => 101;
        #endregion

        #region Methods
        private void MenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                designer.UndoRedoSave(Loc.Get("PropertyMain", "Interaction"), true);

                // The selection is read again at click time; the component field set in
                // CreateMenuItem is not used here. Example: selecting Band1, Text1 and Band2 with
                // Band1 first leaves Band1 and Band2, so only Band2 receives the copy.
                var selected = designer.GetSelected().ToList();
                var comp = selected.FirstOrDefault();

                if (comp is StiBand)
                    selected = selected.Where(c => c is StiBand).ToList();

                if (comp is StiCrossHeader)
                    selected = selected.Where(c => c is StiCrossHeader).ToList();

                var form = new StiCloudInteractionEditorWindow(designer, comp.Interaction);
                form.Owner = StiWindowHelper.FindWindow(designer);

                if (form.ShowDialog() == true)
                {
                    // Serialized once from the edited component and loaded into each of the other
                    // selected components. The bookmark, tooltip, tag and hyperlink values are
                    // then assigned directly, so they equal the first component's values.
                    var jObject = comp.Interaction.SaveToJsonObject(StiJsonSaveMode.Report);

                    selected.Where(c => c != comp)
                        .ToList()
                        .ForEach(c =>
                        {
                            c.Interaction.LoadFromJsonObject(jObject);
                            c.Interaction.Bookmark.Value = comp.Interaction.Bookmark.Value;
                            c.Interaction.ToolTip.Value = comp.Interaction.ToolTip.Value;
                            c.Interaction.Tag.Value = comp.Interaction.Tag.Value;
                            c.Interaction.Hyperlink.Value = comp.Interaction.Hyperlink.Value;
                        });
                }
            }
            catch (System.Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        public override System.Type GetInterfaceType()
        {
            return null;
        }
        #endregion

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            component = designer.GetSelected().ToList().FirstOrDefault();

            if (component != null)
            {
                var miInteraction = new StiMenuItem()
                {
                    Header = Loc.Get("PropertyMain", "Interaction"),
                    Icon = StiDesignerWpfImages.Actions.Interaction().ToImage()
                };
                miInteraction.Click += MenuItem_Click;

                return miInteraction;
            }

            return null;
        }
    }
}
