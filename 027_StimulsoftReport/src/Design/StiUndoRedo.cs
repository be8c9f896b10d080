/*
 * Captures designer state as a compressed text snapshot and later writes it back into an existing
 * object for undo and redo. CreateURFromObject serializes a report, a page or another report
 * object, using either StiSerializing or JSON depending on StiOptions.Designer.UndoRedoMode. The
 * constructor stores that text as gzip-packed UTF-8 bytes. CreateObjectFromUR unpacks the bytes
 * and loads them into the object passed in, so the caller must supply an object of the matching
 * kind. Report resources travel beside the text as a separate list rather than inside it.
 */
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design
{
    public class StiUndoRedo
    {
        public string Key { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// -1 means the snapshot covers the whole object rather than one page of a report.
        /// </summary>
        public int PageIndex { get; set; } = -1;
        /// <summary>
        /// Gzip-packed UTF-8 text; CreateObjectFromUR reverses both steps.
        /// </summary>
        public byte[] Value { get; set; }
        /// <summary>
        /// Resources of a report snapshot, or null when the report had none or the snapshot is not
        /// of a report.
        /// </summary>
        public List<StiResource> Resources { get; set; }
        public int CurrentPage { get; set; }
        /// <summary>
        /// Set only in the JSON path for forms, screens and dashboards; every other snapshot keeps
        /// CodeForm.
        /// </summary>
        public Stimulsoft.Report.Components.StiPageType PageType { get; set; }

        public override string ToString()
        {
            return Name;
        }


        #region Methods.Static
        /// <summary>
        /// A page that is still attached to a report is detached for serialization and reattached
        /// at the end.
        /// </summary>
        public static StiUndoRedo CreateURFromObject(StiReport parentReport, string name, object obj, int currentPage)
        {
            List<StiResource> resources = null;
            StiReport rep = null;
            int pageIndex = -1;
            var pageType = Stimulsoft.Report.Components.StiPageType.CodeForm;

            if (obj is StiPage && ((StiPage)obj).Report != null)
            {
                rep = ((StiPage)obj).Report;
                // The page's own index in the report is recorded so that undo or redo can later pick the
                // same page out of the report.
                pageIndex = rep.Pages.IndexOf((StiPage)obj);
                ((StiPage)obj).Report = null;
            }

            var stringValue = new System.Text.StringBuilder();

            if (obj is StiReport)
            {
                //Не сохраняем ресурсы чтобы уменьшить объем информации
                var report = (StiReport)obj;
                var rs = report.Dictionary.Resources;
                // The empty collection stands in only while the report is written; the live
                // resources are put back right after.
                report.Dictionary.Resources = new StiResourcesCollection();

                if (StiUndoRedoMode.Property == StiOptions.Designer.UndoRedoMode)
                {
                    var serializing = new Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
                    using (var writer = new StringWriter(stringValue))
                    {
                        serializing.Serialize(report, writer, "StiUndoRedo", Base.Serializing.StiSerializeTypes.SerializeToAll, Base.Serializing.StiSerializeHeaders.SerializeToAll);
                        writer.Close();
                    }
                }
                else
                {
                    stringValue.Append(report.SaveToJsonInternal(Base.StiJsonSaveMode.Document));
                }

                report.Dictionary.Resources = rs;

                // An empty collection leaves Resources null, which CreateObjectFromUR treats as
                // nothing to restore.
                if (rs.Count > 0)
                    resources = rs.CloneAsList();
            }
            else
            {
                var reportObj = obj as Base.IStiJsonReportObject;

                // JSON is used only for objects implementing IStiJsonReportObject and only in Json
                // mode; anything else falls back to StiSerializing.
                if (reportObj != null && StiUndoRedoMode.Json == StiOptions.Designer.UndoRedoMode)
                {
                    // The first matching interface decides the page type.
                    if (obj is Dialogs.IStiForm)
                        pageType = Stimulsoft.Report.Components.StiPageType.DialogForm;

                    else if (obj is App.IStiScreen)
                        pageType = Stimulsoft.Report.Components.StiPageType.Screen;

                    else if (obj is Stimulsoft.Report.Dashboard.IStiDashboard)
                        pageType = Stimulsoft.Report.Components.StiPageType.Dashboard;

                    // The thread culture is switched to the one from GetEN for the write, and
                    // CreateObjectFromUR reads under the same culture. The finally block restores
                    // the culture and clears the loader helper even when saving throws.
                    var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        if (parentReport != null)
                            parentReport.JsonLoaderHelper = new StiReportJsonLoaderHelper();

                        System.Threading.Thread.CurrentThread.CurrentCulture = Base.StiCultureInfo.GetEN(false);
                        stringValue.Append(reportObj.SaveToJsonObject(Base.StiJsonSaveMode.Document).ToString());
                    }
                    finally
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                        if (parentReport != null)
                            parentReport.JsonLoaderHelper = null;
                    }
                }
                else
                {
                    var serializing = new Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
                    using (var writer = new StringWriter(stringValue))
                    {
                        serializing.Serialize(obj, writer, "StiUndoRedo", Base.Serializing.StiSerializeTypes.SerializeToAll, Base.Serializing.StiSerializeHeaders.SerializeToAll);
                        writer.Close();
                    }
                }
            }

            //Восстанавливаем ссылку на отчет
            if (rep != null)
            {
                ((StiPage)obj).Report = rep;
            }

            // Key is not set here; StiUndoRedoService.Save assigns one.
            return new StiUndoRedo(name, stringValue.ToString(), currentPage, resources) { PageIndex = pageIndex, PageType = pageType };
        }

        /// <summary>
        /// Loads the snapshot into obj in place and returns that same instance.
        /// </summary>
        public static object CreateObjectFromUR(StiReport parentReport, StiUndoRedo ur, object obj)
        {
            string stringValue = System.Text.Encoding.UTF8.GetString(Base.StiGZipHelper.Unpack(ur.Value));

            var report = obj as StiReport;
            if (report != null)
            {
                // The mode is read again here, so it must match the mode used when the snapshot
                // was made, or the text goes to the wrong reader.
                if (StiUndoRedoMode.Property == StiOptions.Designer.UndoRedoMode)
                {
                    using (var reader = new StringReader(stringValue))
                    {
                        var serializing = new Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
                        serializing.Deserialize(obj, reader, "StiUndoRedo");
                        reader.Close();
                        report = obj as StiReport;
                    }
                }
                else
                {
                    report.LoadFromJsonInternal(stringValue);
                }

                // After a reload, each real page gets the report's unit again.
                foreach (Report.Components.StiPage page in report.Pages)
                {
                    if (page.IsPage)
                        page.ReportUnit = report.Unit;
                }

                // Resources are replaced as a whole only when the snapshot carried some.
                if (ur.Resources != null)
                {
                    report.Dictionary.Resources.Clear();
                    foreach (var resource in ur.Resources)
                        report.Dictionary.Resources.Add(resource);
                }
            }
            else
            {
                var designerObj = obj as Base.IStiJsonReportObject;
                if (designerObj != null && StiUndoRedoMode.Json == StiOptions.Designer.UndoRedoMode)
                {
                    // Same culture and loader-helper handling as on save, restored even when
                    // parsing fails.
                    var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        if (parentReport != null)
                            parentReport.JsonLoaderHelper = new StiReportJsonLoaderHelper();

                        System.Threading.Thread.CurrentThread.CurrentCulture = Base.StiCultureInfo.GetEN(false);
                        var json = Newtonsoft.Json.Linq.JObject.Parse(stringValue);
                        designerObj.LoadFromJsonObject(json);
                    }
                    finally
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                        if (parentReport != null)
                            parentReport.JsonLoaderHelper = null;
                    }
                }
                else
                {
                    using (var reader = new StringReader(stringValue))
                    {
                        var serializing = new Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
                        serializing.Deserialize(obj, reader, "StiUndoRedo");
                        reader.Close();
                    }
                }
            }

            return obj;
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The text is packed here; Key and PageIndex are set by callers afterwards.
        /// </summary>
        public StiUndoRedo(string name, string value, int currentPage, List<StiResource> resources = null)
        {
            this.Name = name;
            this.CurrentPage = currentPage;
            this.Resources = resources;
            this.Value = Base.StiGZipHelper.Pack(System.Text.Encoding.UTF8.GetBytes(value));
        }

        #endregion        
    }
}
