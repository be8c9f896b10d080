using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
#if STIDRAWING
using ImageConvert = Stimulsoft.Drawing.ImageConverter;
#else
using ImageConvert = System.Drawing.ImageConverter;
#endif

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        public static partial class Actions
        {
            public static System.Drawing.Image MakeRelationActive(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MakeRelationActive", size, allowCache);
            }
            public static System.Drawing.Image MarkUsedItems(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MarkUsedItems", size, allowCache);
            }
            public static System.Drawing.Image Measure(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Measure", size, allowCache);
            }
            public static System.Drawing.Image MergeDictionary(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MergeDictionary", size, allowCache);
            }
            public static System.Drawing.Image MergeXml(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MergeXml", size, allowCache);
            }
            public static System.Drawing.Image Method(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Method", size, allowCache);
            }
            public static System.Drawing.Image MoveDown(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MoveDown", size, allowCache);
            }
            public static System.Drawing.Image MoveLeft(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MoveLeft", size, allowCache);
            }
            public static System.Drawing.Image MoveRight(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MoveRight", size, allowCache);
            }
            public static System.Drawing.Image MoveToResource(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MoveToResource", size, allowCache);
            }
            public static System.Drawing.Image MoveUp(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.MoveUp", size, allowCache);
            }
            public static System.Drawing.Image Multicolor(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Multicolor", size, allowCache);
            }
            public static System.Drawing.Image Namespace(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Namespace", size, allowCache);
            }
            public static System.Drawing.Image NewBusinessObject(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewBusinessObject", size, allowCache);
            }
            public static System.Drawing.Image NewCalculatedColumn(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewCalculatedColumn", size, allowCache);
            }
            public static System.Drawing.Image NewCategory(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewCategory", size, allowCache);
            }
            public static System.Drawing.Image NewColorScaleCondition(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewColorScaleCondition", size, allowCache);
            }
            public static System.Drawing.Image NewCondition(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewCondition", size, allowCache);
            }
            public static System.Drawing.Image NewConstantLine(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewConstantLine", size, allowCache);
            }
            public static System.Drawing.Image NewCulture(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewCulture", size, allowCache);
            }
            public static System.Drawing.Image NewDashboard(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDashboard", size, allowCache);
            }
            public static System.Drawing.Image NewDataBarCondition(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDataBarCondition", size, allowCache);
            }
            public static System.Drawing.Image NewDataColumn(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDataColumn", size, allowCache);
            }
            public static System.Drawing.Image NewDbUserSource(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDbUserSource", size, allowCache);
            }
            public static System.Drawing.Image NewDataConnection(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDataConnection", size, allowCache);
            }
            public static System.Drawing.Image NewDataParameter(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDataParameter", size, allowCache);
            }
            public static System.Drawing.Image NewDataRelation(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDataRelation", size, allowCache);
            }
            public static System.Drawing.Image NewDataSource(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDataSource", size, allowCache);
            }
            public static System.Drawing.Image NewDataTransformation(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewDataTransformation", size, allowCache);
            }
            public static System.Drawing.Image NewFile(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewFile", size, allowCache);
            }
            public static System.Drawing.Image NewFilter(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewFilter", size, allowCache);
            }
            public static System.Drawing.Image NewForm(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewForm", size, allowCache);
            }
            public static System.Drawing.Image NewGauge(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewGauge", size, allowCache);
            }
            public static System.Drawing.Image NewGroup(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewGroup", size, allowCache);
            }
            public static System.Drawing.Image NewHighlightCondition(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewHighlightCondition", size, allowCache);
            }
            public static System.Drawing.Image NewIconSetCondition(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewIconSetCondition", size, allowCache);
            }
            public static System.Drawing.Image NewItem(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewItem", size, allowCache);
            }
            public static System.Drawing.Image NewPage(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewPage", size, allowCache);
            }
            public static System.Drawing.Image NewQuery(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewQuery", size, allowCache);
            }
            public static System.Drawing.Image NewRecord(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewRecord", size, allowCache);
            }
            public static System.Drawing.Image NewResource(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewResource", size, allowCache);
            }
            public static System.Drawing.Image NewResult(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewResult", size, allowCache);
            }
            public static System.Drawing.Image NewScreen(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewScreen", size, allowCache);
            }
            public static System.Drawing.Image NewSeries(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewSeries", size, allowCache);
            }
            public static System.Drawing.Image NewSort(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewSort", size, allowCache);
            }
            public static System.Drawing.Image NewStyle(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewStyle", size, allowCache);
            }
            public static System.Drawing.Image NewStyleCollection(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewStyleCollection", size, allowCache);
            }
            public static System.Drawing.Image NewVariable(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.NewVariable", size, allowCache);
            }
            public static System.Drawing.Image OpenFile(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.OpenFile", size, allowCache);
            }
            public static System.Drawing.Image Overview(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Overview", size, allowCache);
            }
            public static System.Drawing.Image PageFirstColor(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PageFirstColor", size, allowCache);
            }
            public static System.Drawing.Image PageLastColor(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PageLastColor", size, allowCache);
            }
            public static System.Drawing.Image PageNextColor(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PageNextColor", size, allowCache);
            }
            public static System.Drawing.Image PagePreviousColor(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PagePreviousColor", size, allowCache);
            }
            public static System.Drawing.Image PageFirst(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PageFirst", size, allowCache);
            }
            public static System.Drawing.Image PageLast(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PageLast", size, allowCache);
            }
            public static System.Drawing.Image PageNext(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PageNext", size, allowCache);
            }
            public static System.Drawing.Image PagePrevious(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PagePrevious", size, allowCache);
            }
            public static System.Drawing.Image PageSetup(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PageSetup", size, allowCache);
            }
            public static System.Drawing.Image ParametersSettings(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.ParametersSettings", size, allowCache);
            }
            public static System.Drawing.Image Preview(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Preview", size, allowCache);
            }
            public static System.Drawing.Image PrinterSettings(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.PrinterSettings", size, allowCache);
            }
            public static System.Drawing.Image Properties(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Properties", size, allowCache);
            }
            public static System.Drawing.Image Property(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Property", size, allowCache);
            }
            public static System.Drawing.Image ProtectReport(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.ProtectReport", size, allowCache);
            }
            public static System.Drawing.Image Remove(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Remove", size, allowCache);
            }
            public static System.Drawing.Image RemoveAll(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.RemoveAll", size, allowCache);
            }
            public static System.Drawing.Image RemoveMobileSurface(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.RemoveMobileSurface", size, allowCache);
            }
            public static System.Drawing.Image RemoveSmall(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.RemoveSmall", size, allowCache);
            }
            public static System.Drawing.Image RemoveSmallGray(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.RemoveSmallGray", size, allowCache);
            }
            public static System.Drawing.Image RemoveUnused(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.RemoveUnused", size, allowCache);
            }
            public static System.Drawing.Image Rename(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.Rename", size, allowCache);
            }
            public static System.Drawing.Image RenderingMessage(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.RenderingMessage", size, allowCache);
            }
            public static System.Drawing.Image ReportEditing(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.ReportEditing", size, allowCache);
            }
            public static System.Drawing.Image ReportOptions(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.ReportOptions", size, allowCache);
            }
            public static System.Drawing.Image ReportSetup(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.ReportSetup", size, allowCache);
            }
            public static System.Drawing.Image ReportTree(StiImageSize size = default(StiImageSize), bool allowCache = true)
            {
                return GetImage("Actions.ReportTree", size, allowCache);
            }
        }
    }
}
