/*
 * Adds an Interaction entry to the context menu that edits the interaction settings of the whole
 * selection through one dialog. The dialog edits only the first selected component. After OK, that
 * component's settings are serialized to JSON and loaded into every other selected component. Its
 * bookmark, tool tip, tag and hyperlink values are then copied across as well.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Interaction;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.Design.ContextTools
{
    public class StiInteractionCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Viewer;

        public override string GroupCategory => "Tools";

        public override int Position => 101;
        #endregion

        #region Methods.Events
        private void Interaction_Click(object sender, EventArgs e)
        {
            try
            {
                var designer = this.Designer;
                // The undo point is taken before the dialog opens, so it is recorded even when the
                // user cancels.
                designer.UndoRedoSave(Loc.Get("PropertyMain", "Interaction"), true);

                var comps = designer.GetSelected().ToList();
                var comp = comps.FirstOrDefault();
                // If the first item is a band, only the other bands receive the copied settings,
                // and cross headers are narrowed the same way; any other first item leaves the
                // list unfiltered.
                if (comp is StiBand)
                    comps = comps.Where(c => c is StiBand).ToList();
                if (comp is StiCrossHeader)
                    comps = comps.Where(c => c is StiCrossHeader).ToList();

                // The using block disposes the form once ShowDialog returns.
                using (var form = new StiInteractionEditorForm(comp, StiInteractionEditorForm.StartTab.PageBookmark))
                {
                    // The form is made an owned form of the report's designer only when the
                    // component belongs to a report that has one.
                    if (comp.Report != null && comp.Report.Designer != null)
                        comp.Report.Designer.AddOwnedForm(form);

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // This snapshot is taken once and replayed into each of the other
                        // components.
                        var ji = comp.Interaction.SaveToJsonObject(StiJsonSaveMode.Report);

                        // The edited component is skipped so it is not reloaded from its own
                        // snapshot.
                        comps.Where(c => c != comp).ToList().ForEach(c =>
                        {
                            c.Interaction.LoadFromJsonObject(ji);
                            c.Interaction.Bookmark.Value = comp.Interaction.Bookmark.Value;
                            c.Interaction.ToolTip.Value = comp.Interaction.ToolTip.Value;
                            c.Interaction.Tag.Value = comp.Interaction.Tag.Value;
                            c.Interaction.Hyperlink.Value = comp.Interaction.Hyperlink.Value;
                        });

                        designer.Builder.Redraw();
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiInteractionCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiInteractionCTService)) as StiInteractionCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;
            // The as cast yields null when nothing is selected or when the first selected object
            // is not a StiComponent.
            this.Component = designer.GetSelected().ToList().FirstOrDefault() as StiComponent;
            if (this.Designer == null)
                return;

            var itemInteraction = new StiButtonItemX
            {
                Text = Loc.Get("PropertyMain", "Interaction"),
                Image = StiReportDesignImages.Actions.Interaction(StiImageSize.Small, true)
            };
            itemInteraction.Click += Interaction_Click;
            designer.cmDesigner.SubItems.Add(itemInteraction);
        }
        #endregion
    }
}
