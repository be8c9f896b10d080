/*
 * Adds a Tools submenu to the report designer's context menu, with items that copy and paste
 * conditions between selected components and that open or save templates. CreateMenuItem stores
 * the designer in the Designer property, and the click handlers later read it, so the menu must be
 * built before any item is clicked. Copy serializes clones of the selected components' conditions
 * into clipboard text through a conditions sheet. Paste reads that text back through the same
 * sheet type and replaces each selected component's conditions. The template items hand the
 * designer to StiActions.Templates.
 */
#region Using directives

using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Design.ContextTools
{
    public class StiToolsCTService : StiCTService
    {
        public override StiPageType PageType => StiPageType.Report;

        public override string GroupCategory => "Layout";

        public override int Position => 33;

        #region Conditions

        private void CopyConditions_Click(object sender, EventArgs e)
        {
            try
            {
                var conditions = new StiConditionsCollection();
                var comps = Designer.Report.GetCurrentPage().GetSelectedComponents().ToList();
                // Components with null or empty Conditions are skipped, and the rest are
                // concatenated in selection order, so two components with two conditions each give
                // four entries.
                var comConditions = comps
                    .Where(c => c.Conditions != null && c.Conditions.Count > 0)
                    .SelectMany(c => c.Conditions.Cast<StiBaseCondition>().ToList()).ToList();
                // Clones are added to the sheet rather than the components' own condition
                // instances.
                comConditions.ForEach(c => conditions.Add(c.Clone() as StiBaseCondition));
                var sheet = new StiConditionsSheet(conditions);
                var xml = sheet.SaveToString();
                StiClipboard.Set(xml);
            }
            catch (Exception ex)
            {
                // If the failure comes before StiClipboard.Set, the clipboard is left as it was.
                StiExceptionProvider.Show(ex);
            }
        }

        private void PasteConditions_Click(object sender, EventArgs e)
        {
            try
            {
                // The undo snapshot is taken before any component changes, so the whole paste can
                // be undone; it is saved even when parsing then fails.
                Designer.UndoRedoSave(Loc.GetMain("Conditions"));

                var xml = StiClipboard.Get();

                var sheet = new StiConditionsSheet(new StiConditionsCollection());
                sheet.LoadFromString(xml);
                var conditions = sheet.Conditions.Cast<StiBaseCondition>().ToArray();

                var comps = Designer.Report.GetCurrentPage().GetSelectedComponents().ToList();
                foreach (var comp in comps)
                {
                    // Conditions are replaced, not merged. A non-text component keeps only entries
                    // whose exact type is StiCondition or StiMultiCondition, so a sheet holding
                    // one StiCondition and one other condition gives it just the StiCondition.
                    // Each component gets its own clones.
                    comp.Conditions.Clear();
                    comp.Conditions.AddRange(conditions
                        .Where(c => comp is StiText || c.GetType() == typeof(StiCondition) || c.GetType() == typeof(StiMultiCondition))
                        .Select(c => c.Clone() as StiBaseCondition)
                        .ToArray());
                }
                Designer.Refresh();
            }
            catch
            {
                // Any exception, including clipboard text that is not a conditions sheet, ends in
                // this generic message; components already processed keep their new conditions.
                StiMessageBox.Show(Designer.FindForm(),
                    string.Format(Loc.Get("Notices","IsNotCorrect"), Loc.GetMain("Conditions")), Loc.GetMain("Conditions"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Template

        private void SaveTemplate_Click(object sender, EventArgs e)
        {
            StiActions.Templates.InvokeSave(Designer);
        }

        private void OpenTemplate_Click(object sender, EventArgs e)
        {
            StiActions.Templates.InvokeOpen(Designer);
        }

        #endregion

        public override Type GetInterfaceType()
        {
            // Returning null means this service exposes no interface type.
            return null;
        }

        public static StiToolsCTService GetService()
        {
            // Matches the exact type, so a subclass instance is not found; returns null when
            // nothing matches.
            return StiDesignerOptions.ContextMenu
                .FirstOrDefault(c => c.GetType() == typeof(StiToolsCTService)) as StiToolsCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            // Outside the developer designer, Designer is never assigned. On web it is assigned,
            // but no items are added.
            if (!StiOptions.Designer.IsDeveloperDesigner)
                return;

            Designer = designer;

            if (StiOptions.Configuration.IsWeb) return;

            var menuItemTools = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuTools")
            };
            designer.cmDesigner.SubItems.Add(menuItemTools);
            CreateConditionsItem(menuItemTools);
            CreateTemplateItems(menuItemTools);
        }

        private void CreateConditionsItem(StiButtonItemX menuItemTools)
        {
            var labelItem = new StiLabelItemX
            {
                Text = Loc.GetMain("Conditions")
            };
            menuItemTools.SubItems.Add(labelItem);

            // Enabled is fixed from the selection count at the moment the menu is built and is not
            // updated later.
            var menuItemConditionsCopy = new StiButtonItemX
            {
                Text = Loc.Get("MainMenu", "menuEditCopy"),
                Image = StiReportDesignImages.Editor.ClipboardCopy(),
                Enabled = Designer.SelectedComponentsOnPage.Count > 0,
            };
            menuItemConditionsCopy.Click += CopyConditions_Click;
            menuItemTools.SubItems.Add(menuItemConditionsCopy);

            var menuItemConditionsPaste = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuEditPaste"),
                Image = StiReportDesignImages.Editor.ClipboardPaste(),
                Enabled = Designer.SelectedComponentsOnPage.Count > 0,
            };
            menuItemConditionsPaste.Click += PasteConditions_Click;
            menuItemTools.SubItems.Add(menuItemConditionsPaste);
        }

        private void CreateTemplateItems(StiButtonItemX menuItemTools)
        {
            var labelItemTemplate = new StiLabelItemX
            {
                Text = StiLocalization.Get("Wizards", "groupTemplates")
            };
            menuItemTools.SubItems.Add(labelItemTemplate);

            // Open has no Enabled condition, so unlike Save As it works with nothing selected.
            var menuItemLoadTemplate = new StiButtonItemX
            {
                Text = StiLocalization.Get("Buttons", "Open") + "...",
                Image = StiReportDesignImages.Actions.OpenFile()
            };
            menuItemLoadTemplate.Click += OpenTemplate_Click;
            menuItemTools.SubItems.Add(menuItemLoadTemplate);

            var menuItemSaveTemplate = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuFileSaveAs"),
                Image = StiReportDesignImages.Actions.SaveFile(),
                Enabled = Designer.SelectedComponentsOnPage.Count > 0,
            };
            menuItemSaveTemplate.Click += SaveTemplate_Click;
            menuItemTools.SubItems.Add(menuItemSaveTemplate);
        }
    }
}
