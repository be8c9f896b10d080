using System;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        /// <summary>
        /// The templates of the context menu's tools (written from its calls): the selected components of the current
        /// page are saved as a page file (the format of the page's save and open), and a page file opened as a template
        /// puts its components on the current page, selected, with names not yet taken in the report.
        /// </summary>
        public sealed class Templates
        {
            public static void InvokeSave(StiDesignerControl designer)
            {
                try
                {
                    var page = designer.Report?.GetCurrentPage();
                    if (page == null || page.GetSelectedComponents().Count == 0) return;

                    using (var dialog = new SaveFileDialog())
                    {
                        dialog.Filter = StiSLService.GetPageFilters(StiSLActions.Save);
                        dialog.RestoreDirectory = true;
                        dialog.Title = StiLocalization.Get("MainMenu", "menuFileSaveAs");
                        dialog.DefaultExt = "pg";

                        if (dialog.ShowDialog(designer.FindForm()) != DialogResult.OK || string.IsNullOrEmpty(dialog.FileName))
                            return;

                        // The copies stand on a page of no report, so they keep their names.
                        var template = new StiPage { ReportUnit = page.Unit, Width = page.Width, Height = page.Height };
                        StiGroup.GetGroupFromPage(page).InsertIntoPage(template);
                        template.ResetSelection();

                        template.Save(StiSLService.GetPageSLServices(StiSLActions.Save)[dialog.FilterIndex - 1], dialog.FileName);
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeOpen(StiDesignerControl designer)
            {
                try
                {
                    var page = designer.Report?.GetCurrentPage();
                    if (page == null) return;

                    using (var dialog = new OpenFileDialog())
                    {
                        dialog.Filter = StiSLService.GetPageFilters(StiSLActions.Open);
                        dialog.Title = StiLocalization.Get("Wizards", "groupTemplates");
                        dialog.RestoreDirectory = true;

                        if (dialog.ShowDialog(designer.FindForm()) != DialogResult.OK || string.IsNullOrEmpty(dialog.FileName))
                            return;

                        designer.UndoRedoSave(StiLocalization.Get("Wizards", "groupTemplates"));

                        // The template is read as a page of the report (so its components know the report), then its
                        // components go over to the current page in the report's unit.
                        var template = new StiPage { Report = designer.Report };
                        designer.Report.Pages.Add(template);
                        try
                        {
                            template.Load(StiSLService.GetPageSLServices(StiSLActions.Open)[dialog.FilterIndex - 1], dialog.FileName);
                            if (template.ReportUnit != null)
                                template.Convert(template.ReportUnit, designer.Report.Unit);
                        }
                        finally
                        {
                            designer.Report.Pages.Remove(template);
                        }

                        template.SelectAll();
                        StiGroup.GetGroupFromPage(template).InsertIntoPage(page);

                        designer.Report.IsModified = true;
                        designer.AddSelectedToPropertyGrid();
                        designer.InvokeComponentsChanged();
                        designer.Refresh();
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
        }
    }
}
