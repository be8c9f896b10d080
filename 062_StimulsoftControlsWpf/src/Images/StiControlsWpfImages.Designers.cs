using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.Images
{
    /// <summary>
    /// The icons that the WPF designers' panels, trees, tool bars and windows ask for (dictionary, actions,
    /// toolbox, layout, editor, animation, meters, schedules); none ships, each is a blank placeholder of its size.
    /// </summary>
    public static partial class StiControlsWpfImages
    {
        public static partial class Actions
        {
            public static StiScaleImage Build(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Build", 16, size);
            public static StiScaleImage Check(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Check", 16, size);
            public static StiScaleImage Folder(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Folder", 16, size);
            public static StiScaleImage MoveDown(StiImageSize size = StiImageSize.Default) => GetImage("Actions.MoveDown", 16, size);
            public static StiScaleImage MoveUp(StiImageSize size = StiImageSize.Default) => GetImage("Actions.MoveUp", 16, size);
            public static StiScaleImage Multicolor(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Multicolor", 16, size);
            public static StiScaleImage OpenFile(StiImageSize size = StiImageSize.Default) => GetImage("Actions.OpenFile", 16, size);
            public static StiScaleImage Remove(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Remove", 16, size);
            public static StiScaleImage SaveFile(StiImageSize size = StiImageSize.Default) => GetImage("Actions.SaveFile", 16, size);
            public static StiScaleImage SelectedMulticolor(StiImageSize size = StiImageSize.Default) => GetImage("Actions.SelectedMulticolor", 16, size);
            public static StiScaleImage View(StiImageSize size = StiImageSize.Default) => GetImage("Actions.View", 16, size);
        }

        public static partial class Animation
        {
            public static StiScaleImage GreenLeftArrow(StiImageSize size = StiImageSize.Default) => GetImage("Animation.GreenLeftArrow", 16, size);
            public static StiScaleImage GreenRightArrow(StiImageSize size = StiImageSize.Default) => GetImage("Animation.GreenRightArrow", 16, size);
            public static StiScaleImage MoveLeft(StiImageSize size = StiImageSize.Default) => GetImage("Animation.MoveLeft", 16, size);
            public static StiScaleImage MoveRight(StiImageSize size = StiImageSize.Default) => GetImage("Animation.MoveRight", 16, size);
            public static StiScaleImage RedCross(StiImageSize size = StiImageSize.Default) => GetImage("Animation.RedCross", 16, size);
        }

        public static partial class Dictionary
        {
            public static StiScaleImage BusinessObject(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.BusinessObject", 16, size);
            public static StiScaleImage CalcColumn(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumn", 16, size);
            public static StiScaleImage CalcColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnBinary", 16, size);
            public static StiScaleImage CalcColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnBool", 16, size);
            public static StiScaleImage CalcColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnChar", 16, size);
            public static StiScaleImage CalcColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnDateTime", 16, size);
            public static StiScaleImage CalcColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnDecimal", 16, size);
            public static StiScaleImage CalcColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnFloat", 16, size);
            public static StiScaleImage CalcColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnImage", 16, size);
            public static StiScaleImage CalcColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnInt", 16, size);
            public static StiScaleImage CalcColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnString", 16, size);
            public static StiScaleImage Category(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Category", 16, size);
            public static StiScaleImage Class(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Class", 16, size);
            public static StiScaleImage Close(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Close", 16, size);
            public static StiScaleImage ColumnsOrder(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ColumnsOrder", 16, size);
            public static StiScaleImage DataColumn(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumn", 16, size);
            public static StiScaleImage DataColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnBinary", 16, size);
            public static StiScaleImage DataColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnBool", 16, size);
            public static StiScaleImage DataColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnChar", 16, size);
            public static StiScaleImage DataColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnDateTime", 16, size);
            public static StiScaleImage DataColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnDecimal", 16, size);
            public static StiScaleImage DataColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnFloat", 16, size);
            public static StiScaleImage DataColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnImage", 16, size);
            public static StiScaleImage DataColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnInt", 16, size);
            public static StiScaleImage DataColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnString", 16, size);
            public static StiScaleImage DataParameter(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataParameter", 16, size);
            public static StiScaleImage DataRelation(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataRelation", 16, size);
            public static StiScaleImage DataRelationActive(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataRelationActive", 16, size);
            public static StiScaleImage DataSource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataSource", 16, size);
            public static StiScaleImage DataSources(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataSources", 16, size);
            public static StiScaleImage DataStore(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataStore", 16, size);
            public static StiScaleImage DataTable(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataTable", 16, size);
            public static StiScaleImage DataTables(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataTables", 16, size);
            public static StiScaleImage DataView(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataView", 16, size);
            public static StiScaleImage DataViews(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataViews", 16, size);
            public static StiScaleImage Database(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Database", 16, size);
            public static StiScaleImage DatabaseFail(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DatabaseFail", 16, size);
            public static StiScaleImage Function(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Function", 16, size);
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default) => GetImage("Dictionary." + name, 16, size);
            public static StiScaleImage GetDatabaseByName(string name, StiImageSize size = StiImageSize.Default) => GetImage("Dictionary." + name, 16, size);
            public static StiScaleImage GetSystemVariableByName(string name, StiImageSize size = StiImageSize.Default) => GetImage("Dictionary." + name, 16, size);
            public static StiScaleImage HtmlTag(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.HtmlTag", 16, size);
            public static StiScaleImage LockedCalcColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnBinary", 16, size);
            public static StiScaleImage LockedCalcColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnBool", 16, size);
            public static StiScaleImage LockedCalcColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnChar", 16, size);
            public static StiScaleImage LockedCalcColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnDateTime", 16, size);
            public static StiScaleImage LockedCalcColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnDecimal", 16, size);
            public static StiScaleImage LockedCalcColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnFloat", 16, size);
            public static StiScaleImage LockedCalcColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnImage", 16, size);
            public static StiScaleImage LockedCalcColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnInt", 16, size);
            public static StiScaleImage LockedCalcColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnString", 16, size);
            public static StiScaleImage LockedCategory(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCategory", 16, size);
            public static StiScaleImage LockedDataColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnBinary", 16, size);
            public static StiScaleImage LockedDataColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnBool", 16, size);
            public static StiScaleImage LockedDataColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnChar", 16, size);
            public static StiScaleImage LockedDataColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnDateTime", 16, size);
            public static StiScaleImage LockedDataColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnDecimal", 16, size);
            public static StiScaleImage LockedDataColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnFloat", 16, size);
            public static StiScaleImage LockedDataColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnImage", 16, size);
            public static StiScaleImage LockedDataColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnInt", 16, size);
            public static StiScaleImage LockedDataColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnString", 16, size);
            public static StiScaleImage LockedDataRelation(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataRelation", 16, size);
            public static StiScaleImage LockedDataSource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataSource", 16, size);
            public static StiScaleImage LockedDatabase(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDatabase", 16, size);
            public static StiScaleImage LockedParameter(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedParameter", 16, size);
            public static StiScaleImage LockedVariableBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableBinary", 16, size);
            public static StiScaleImage LockedVariableBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableBool", 16, size);
            public static StiScaleImage LockedVariableChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableChar", 16, size);
            public static StiScaleImage LockedVariableDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableDateTime", 16, size);
            public static StiScaleImage LockedVariableDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableDecimal", 16, size);
            public static StiScaleImage LockedVariableFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableFloat", 16, size);
            public static StiScaleImage LockedVariableImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableImage", 16, size);
            public static StiScaleImage LockedVariableInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableInt", 16, size);
            public static StiScaleImage LockedVariableListBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableListBool", 16, size);
            public static StiScaleImage LockedVariableListChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableListChar", 16, size);
            public static StiScaleImage LockedVariableListDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableListDateTime", 16, size);
            public static StiScaleImage LockedVariableListDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableListDecimal", 16, size);
            public static StiScaleImage LockedVariableListFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableListFloat", 16, size);
            public static StiScaleImage LockedVariableListInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableListInt", 16, size);
            public static StiScaleImage LockedVariableListString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableListString", 16, size);
            public static StiScaleImage LockedVariableRangeChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableRangeChar", 16, size);
            public static StiScaleImage LockedVariableRangeDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableRangeDateTime", 16, size);
            public static StiScaleImage LockedVariableRangeDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableRangeDecimal", 16, size);
            public static StiScaleImage LockedVariableRangeFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableRangeFloat", 16, size);
            public static StiScaleImage LockedVariableRangeInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableRangeInt", 16, size);
            public static StiScaleImage LockedVariableRangeString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableRangeString", 16, size);
            public static StiScaleImage LockedVariableString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedVariableString", 16, size);
            public static StiScaleImage Namespace(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Namespace", 16, size);
            public static StiScaleImage Primary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Primary", 16, size);
            public static StiScaleImage Queries(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Queries", 16, size);
            public static StiScaleImage Query(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Query", 16, size);
            public static StiScaleImage Resource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Resource", 16, size);
            public static StiScaleImage ResourceCsv(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceCsv", 16, size);
            public static StiScaleImage ResourceDbf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceDbf", 16, size);
            public static StiScaleImage ResourceFontEot(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontEot", 16, size);
            public static StiScaleImage ResourceFontOtf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontOtf", 16, size);
            public static StiScaleImage ResourceFontTtc(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontTtc", 16, size);
            public static StiScaleImage ResourceFontTtf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontTtf", 16, size);
            public static StiScaleImage ResourceFontWoff(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontWoff", 16, size);
            public static StiScaleImage ResourceGis(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceGis", 16, size);
            public static StiScaleImage ResourceJson(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceJson", 16, size);
            public static StiScaleImage ResourceMap(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceMap", 16, size);
            public static StiScaleImage ResourceReport(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceReport", 16, size);
            public static StiScaleImage ResourceReportSnapshot(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceReportSnapshot", 16, size);
            public static StiScaleImage ResourceXml(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceXml", 16, size);
            public static StiScaleImage ResourceXsd(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceXsd", 16, size);
            public static StiScaleImage Resources(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Resources", 16, size);
            public static StiScaleImage StiDataTableAdapterService(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StiDataTableAdapterService", 16, size);
            public static StiScaleImage StiSqlDatabase(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StiSqlDatabase", 16, size);
            public static StiScaleImage StoredProcedure(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StoredProcedure", 16, size);
            public static StiScaleImage StoredProcedures(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StoredProcedures", 16, size);
            public static StiScaleImage SystemVariable(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariable", 16, size);
            public static StiScaleImage SystemVariableColumn(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableColumn", 16, size);
            public static StiScaleImage SystemVariableGroupLine(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableGroupLine", 16, size);
            public static StiScaleImage SystemVariableIsFirstPage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsFirstPage", 16, size);
            public static StiScaleImage SystemVariableIsFirstPageThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsFirstPageThrough", 16, size);
            public static StiScaleImage SystemVariableIsLastPage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsLastPage", 16, size);
            public static StiScaleImage SystemVariableIsLastPageThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsLastPageThrough", 16, size);
            public static StiScaleImage SystemVariableLine(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLine", 16, size);
            public static StiScaleImage SystemVariableLineABC(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLineABC", 16, size);
            public static StiScaleImage SystemVariableLineRoman(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLineRoman", 16, size);
            public static StiScaleImage SystemVariableLineThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLineThrough", 16, size);
            public static StiScaleImage SystemVariablePageCopyNumber(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageCopyNumber", 16, size);
            public static StiScaleImage SystemVariablePageLine(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageLine", 16, size);
            public static StiScaleImage SystemVariablePageNofM(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNofM", 16, size);
            public static StiScaleImage SystemVariablePageNofMThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNofMThrough", 16, size);
            public static StiScaleImage SystemVariablePageNumber(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNumber", 16, size);
            public static StiScaleImage SystemVariablePageNumberThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNumberThrough", 16, size);
            public static StiScaleImage SystemVariableReportAlias(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportAlias", 16, size);
            public static StiScaleImage SystemVariableReportAuthor(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportAuthor", 16, size);
            public static StiScaleImage SystemVariableReportChanged(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportChanged", 16, size);
            public static StiScaleImage SystemVariableReportCreated(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportCreated", 16, size);
            public static StiScaleImage SystemVariableReportDescription(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportDescription", 16, size);
            public static StiScaleImage SystemVariableReportName(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportName", 16, size);
            public static StiScaleImage SystemVariableTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableTime", 16, size);
            public static StiScaleImage SystemVariableToday(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableToday", 16, size);
            public static StiScaleImage SystemVariableTotalPageCount(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableTotalPageCount", 16, size);
            public static StiScaleImage SystemVariableTotalPageCountThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableTotalPageCountThrough", 16, size);
            public static StiScaleImage UndefinedDataSource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.UndefinedDataSource", 16, size);
            public static StiScaleImage UndefinedDatabase(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.UndefinedDatabase", 16, size);
            public static StiScaleImage UserFunction(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.UserFunction", 16, size);
            public static StiScaleImage Variable(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Variable", 16, size);
            public static StiScaleImage VariableBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableBinary", 16, size);
            public static StiScaleImage VariableBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableBool", 16, size);
            public static StiScaleImage VariableChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableChar", 16, size);
            public static StiScaleImage VariableDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableDateTime", 16, size);
            public static StiScaleImage VariableDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableDecimal", 16, size);
            public static StiScaleImage VariableFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableFloat", 16, size);
            public static StiScaleImage VariableImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableImage", 16, size);
            public static StiScaleImage VariableInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableInt", 16, size);
            public static StiScaleImage VariableListBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableListBool", 16, size);
            public static StiScaleImage VariableListChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableListChar", 16, size);
            public static StiScaleImage VariableListDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableListDateTime", 16, size);
            public static StiScaleImage VariableListDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableListDecimal", 16, size);
            public static StiScaleImage VariableListFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableListFloat", 16, size);
            public static StiScaleImage VariableListInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableListInt", 16, size);
            public static StiScaleImage VariableListString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableListString", 16, size);
            public static StiScaleImage VariableRangeChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableRangeChar", 16, size);
            public static StiScaleImage VariableRangeDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableRangeDateTime", 16, size);
            public static StiScaleImage VariableRangeDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableRangeDecimal", 16, size);
            public static StiScaleImage VariableRangeFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableRangeFloat", 16, size);
            public static StiScaleImage VariableRangeInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableRangeInt", 16, size);
            public static StiScaleImage VariableRangeString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableRangeString", 16, size);
            public static StiScaleImage VariableString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableString", 16, size);
            public static StiScaleImage Variables(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Variables", 16, size);
        }

        public static partial class Editor
        {
            public static StiScaleImage ClipboardCopy(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClipboardCopy", 16, size);
            public static StiScaleImage ClipboardCut(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClipboardCut", 16, size);
            public static StiScaleImage ClipboardPaste(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClipboardPaste", 16, size);
            public static StiScaleImage Font(StiImageSize size = StiImageSize.Default) => GetImage("Editor.Font", 16, size);
            public static StiScaleImage FontStyleBold(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleBold", 16, size);
            public static StiScaleImage FontStyleItalic(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleItalic", 16, size);
            public static StiScaleImage FontStyleStrikethrough(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleStrikethrough", 16, size);
            public static StiScaleImage FontStyleUnderline(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleUnderline", 16, size);
            public static StiScaleImage WrapText(StiImageSize size = StiImageSize.Default) => GetImage("Editor.WrapText", 16, size);
        }

        public static partial class Guid
        {
            public static StiScaleImage NewData(StiImageSize size = StiImageSize.Default) => GetImage("Guid.NewData", 16, size);
        }

        public static partial class Layout
        {
            public static StiScaleImage ContentAlignBottom(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignBottom", 16, size);
            public static StiScaleImage ContentAlignCenter(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignCenter", 16, size);
            public static StiScaleImage ContentAlignLeft(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignLeft", 16, size);
            public static StiScaleImage ContentAlignMiddle(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignMiddle", 16, size);
            public static StiScaleImage ContentAlignRight(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignRight", 16, size);
            public static StiScaleImage ContentAlignTop(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignTop", 16, size);
        }

        public static partial class Meters
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default) => GetImage("Meters." + name, 16, size);
            public static StiScaleImage SparklinesArea(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesArea", 16, size);
            public static StiScaleImage SparklinesColumn(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesColumn", 16, size);
            public static StiScaleImage SparklinesLine(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesLine", 16, size);
            public static StiScaleImage SparklinesWinLoss(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesWinLoss", 16, size);
        }

        public static partial class MetersCharts
        {
            public static StiScaleImage GetByEnum(StiImageSize size = StiImageSize.Default) => GetImage("MetersCharts.GetByEnum", 16, size);
        }

        public static partial class Ribbon
        {
            public static StiScaleImage Demos(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon.Demos", 16, size);
            public static StiScaleImage Documentation(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon.Documentation", 16, size);
            public static StiScaleImage Forum(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon.Forum", 16, size);
            public static StiScaleImage Samples(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon.Samples", 16, size);
            public static StiScaleImage Support(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon.Support", 16, size);
            public static StiScaleImage TrainingCourses(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon.TrainingCourses", 16, size);
            public static StiScaleImage Videos(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon.Videos", 16, size);
        }

        public static partial class Ribbon22
        {
            public static StiScaleImage File(StiImageSize size = StiImageSize.Default) => GetImage("Ribbon22.File", 16, size);
        }

        public static partial class Schedule
        {
            public static StiScaleImage Monthly(StiImageSize size = StiImageSize.Default) => GetImage("Schedule.Monthly", 16, size);
        }

        public static partial class SystemParts
        {
            public static StiScaleImage Information(StiImageSize size = StiImageSize.Default) => GetImage("SystemParts.Information", 16, size);
        }

        public static partial class Toolbox
        {
            public static StiScaleImage BarCode(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.BarCode", 16, size);
            public static StiScaleImage ButtonElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ButtonElement", 16, size);
            public static StiScaleImage Chart(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Chart", 16, size);
            public static StiScaleImage ChartElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ChartElement", 16, size);
            public static StiScaleImage CheckBox(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.CheckBox", 16, size);
            public static StiScaleImage ChildBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ChildBand", 16, size);
            public static StiScaleImage Clone(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Clone", 16, size);
            public static StiScaleImage ColumnFooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ColumnFooterBand", 16, size);
            public static StiScaleImage ColumnHeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ColumnHeaderBand", 16, size);
            public static StiScaleImage Component(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Component", 16, size);
            public static StiScaleImage CrossDataBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.CrossDataBand", 16, size);
            public static StiScaleImage CrossTab(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.CrossTab", 16, size);
            public static StiScaleImage DataBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.DataBand", 16, size);
            public static StiScaleImage ElectronicSignature(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ElectronicSignature", 16, size);
            public static StiScaleImage EmptyBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.EmptyBand", 16, size);
            public static StiScaleImage FooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.FooterBand", 16, size);
            public static StiScaleImage Form(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Form", 16, size);
            public static StiScaleImage Gauge(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Gauge", 16, size);
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default) => GetImage("Toolbox." + name, 16, size);
            public static StiScaleImage GroupFooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.GroupFooterBand", 16, size);
            public static StiScaleImage GroupHeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.GroupHeaderBand", 16, size);
            public static StiScaleImage HeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.HeaderBand", 16, size);
            public static StiScaleImage HierarchicalBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.HierarchicalBand", 16, size);
            public static StiScaleImage IndicatorElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.IndicatorElement", 16, size);
            public static StiScaleImage Map(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Map", 16, size);
            public static StiScaleImage OverlayBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.OverlayBand", 16, size);
            public static StiScaleImage Page(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Page", 16, size);
            public static StiScaleImage PageFooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.PageFooterBand", 16, size);
            public static StiScaleImage PageHeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.PageHeaderBand", 16, size);
            public static StiScaleImage Panel(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Panel", 16, size);
            public static StiScaleImage PivotTableElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.PivotTableElement", 16, size);
            public static StiScaleImage ProgressElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ProgressElement", 16, size);
            public static StiScaleImage Report(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Report", 16, size);
            public static StiScaleImage ReportSummaryBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ReportSummaryBand", 16, size);
            public static StiScaleImage ReportTitleBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ReportTitleBand", 16, size);
            public static StiScaleImage RichText(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.RichText", 16, size);
            public static StiScaleImage Shape(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Shape", 16, size);
            public static StiScaleImage SubReport(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.SubReport", 16, size);
            public static StiScaleImage Table(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Table", 16, size);
            public static StiScaleImage Text(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Text", 16, size);
            public static StiScaleImage ToolBox(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ToolBox", 16, size);
            public static StiScaleImage VerticalLinePrimitive(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.VerticalLinePrimitive", 16, size);
            public static StiScaleImage catBands(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catBands", 16, size);
            public static StiScaleImage catComponents(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catComponents", 16, size);
            public static StiScaleImage catCrossBands(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catCrossBands", 16, size);
            public static StiScaleImage catSignatures(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catSignatures", 16, size);
        }
    }
}
