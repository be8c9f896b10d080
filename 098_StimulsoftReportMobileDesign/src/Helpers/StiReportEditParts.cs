using System.Collections;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The members of the report editing that its other files call and no file holds: the start and end points of the
    /// cross-line primitives (vertical lines and rectangles), the page of a new sub-report, the copies of the report kept
    /// as undo steps, and the pictures that the client paints for images and watermarks.
    /// </summary>
    internal partial class StiReportEdit
    {
        #region Primitives
        /// <summary>
        /// Whether the component stands on the grid of its page (its rectangle does not change when aligned to it).
        /// </summary>
        public static bool IsAlignedByGrid(StiComponent component)
        {
            var page = component.Page;
            if (page == null) return false;

            var rect = component.ClientRectangle;
            var aligned = rect.AlignToGrid(page.GridSize, true);
            return aligned.Equals(rect);
        }

        /// <summary>
        /// Adds to the page the start and end point primitives of the cross-line primitive: the start at its top left
        /// corner, the end at its bottom right (a rectangle) or bottom left (a vertical line) corner.
        /// </summary>
        public static void AddPrimitivePoints(StiComponent component, StiPage page)
        {
            var primitive = component as StiCrossLinePrimitive;
            if (primitive == null || page == null) return;

            if (string.IsNullOrEmpty(primitive.Guid)) primitive.NewGuid();

            var startPoint = new StiStartPointPrimitive { ReferenceToGuid = primitive.Guid };
            var endPoint = new StiEndPointPrimitive { ReferenceToGuid = primitive.Guid };
            page.Components.Add(startPoint);
            page.Components.Add(endPoint);

            ChangeRectPrimitivePoints(primitive, primitive.GetPaintRectangle(false, false));
        }

        /// <summary>
        /// Moves the start and end points of the cross-line primitive to the corners of the rectangle (relative to the
        /// page, in the report unit).
        /// </summary>
        public static void ChangeRectPrimitivePoints(StiComponent component, RectangleD rect)
        {
            var primitive = component as StiCrossLinePrimitive;
            if (primitive == null) return;

            var startPoint = primitive.GetStartPoint();
            if (startPoint != null) startPoint.SetPaintRectangle(new RectangleD(rect.Left, rect.Top, 0, 0));

            var endPoint = primitive.GetEndPoint();
            if (endPoint != null) endPoint.SetPaintRectangle(new RectangleD(primitive is StiRectanglePrimitive ? rect.Right : rect.Left, rect.Bottom, 0, 0));
        }

        /// <summary>
        /// Removes the start and end points of the cross-line primitive.
        /// </summary>
        public static void RemovePrimitivePoints(StiComponent component)
        {
            var primitive = component as StiCrossLinePrimitive;
            if (primitive == null) return;

            var startPoint = primitive.GetStartPoint();
            var endPoint = primitive.GetEndPoint();
            if (startPoint != null) startPoint.Parent.Components.Remove(startPoint);
            if (endPoint != null) endPoint.Parent.Components.Remove(endPoint);
        }

        /// <summary>
        /// Removes from the page the cross-line primitives that lost a point and the points whose primitive is gone.
        /// </summary>
        public static void CheckAllPrimitivePoints(StiPage page)
        {
            if (page != null) StiCrossLinePrimitiveHelper.RemoveIncorrectLinesFromContainer(page.Components);
        }
        #endregion

        #region SubReport
        /// <summary>
        /// Adds a page to the report for the new sub-report and points the sub-report at it; the answer names the page
        /// ("newSubReportPage": its name, index and properties) and the pages' indexes.
        /// </summary>
        public static void AddSubReportPage(StiSubReport subReport, Hashtable callbackResult)
        {
            var report = subReport.Report;
            var page = new StiPage(report);
            report.Pages.Add(page);
            page.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(page));
            if (string.IsNullOrEmpty(page.Guid)) page.NewGuid();
            subReport.SubReportPage = page;

            callbackResult["newSubReportPage"] = new Hashtable
            {
                ["name"] = page.Name,
                ["pageIndex"] = report.Pages.IndexOf(page).ToString(),
                ["properties"] = GetAllProperties(page)
            };
            callbackResult["pageIndexes"] = GetPageIndexes(report);
        }
        #endregion

        #region Report
        /// <summary>
        /// Returns a copy of the report (saved and loaded again) in the designer's mode, with the resources of its
        /// dictionary or without them.
        /// </summary>
        public static StiReport CloneReport(StiReport report, bool withResources)
        {
            var clone = new StiReport();
            clone.LoadFromString(report.SaveToString());
            if (!withResources) clone.Dictionary.Resources.Clear();

            clone.Info.ForceDesigningMode = true;
            clone.Info.Zoom = report.Info.Zoom;
            clone.ReportFile = report.ReportFile;
            return clone;
        }

        /// <summary>
        /// Puts into the report's dictionary the resources that it has not (by name).
        /// </summary>
        public static void LoadResourcesToReport(StiReport report, StiResourcesCollection resources)
        {
            if (resources == null) return;

            foreach (StiResource resource in resources)
            {
                if (report.Dictionary.Resources[resource.Name] == null)
                    report.Dictionary.Resources.Add(resource);
            }
        }
        #endregion

        #region Images
        /// <summary>
        /// Returns the picture that the client paints for the image component: its image as a data URL, empty where
        /// it holds none.
        /// </summary>
        public static string GetImageContentForPaint(StiImage image)
        {
            return image.ExistImage() ? ImageToBase64(image.TakeImage()) : string.Empty;
        }

        /// <summary>
        /// Returns the picture that the client paints for the page's watermark: the watermark image already read into
        /// the page's properties ("watermarkImageSrc").
        /// </summary>
        public static string GetWatermarkImageContentForPaint(StiPage page, Hashtable properties)
        {
            return properties["watermarkImageSrc"] as string ?? string.Empty;
        }
        #endregion
    }
}
