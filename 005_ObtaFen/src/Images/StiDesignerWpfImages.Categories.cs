using Stimulsoft.Base;

namespace ObtaFen.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region Methods
        /// <summary>A new WPF image element that shows the icon at its size.</summary>
        public static System.Windows.Controls.Image ToDesignerImage(this StiScaleImage scaleImage)
        {
            return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(scaleImage);
        }

        /// <summary>The icon as a bitmap of its size.</summary>
        public static System.Windows.Media.Imaging.BitmapImage ToDesignerBitmapImage(this StiScaleImage scaleImage)
        {
            return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToBitmapImage(scaleImage);
        }

        /// <summary>Shows the icon in the image element (forceUpdate makes its WPF picture again).</summary>
        public static void InitImage(this System.Windows.Controls.Image image, StiScaleImage scaleImage, bool forceUpdate = false)
        {
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(scaleImage, image, StiScaleImageMode.Normal, forceUpdate);
        }
        #endregion

        public static partial class Actions
        {
            public static StiScaleImage About(StiImageSize size = StiImageSize.Small) => GetImage("Actions.About", 16, size);

            public static StiScaleImage AddResult(StiImageSize size = StiImageSize.Small) => GetImage("Actions.AddResult", 16, size);

            public static StiScaleImage Attachment(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Attachment", 16, size);

            public static StiScaleImage BigCloud(StiImageSize size = StiImageSize.Small) => GetImage("Actions.BigCloud", 16, size);

            public static StiScaleImage BigOpen(StiImageSize size = StiImageSize.Small) => GetImage("Actions.BigOpen", 16, size);

            public static StiScaleImage BigOpen1(StiImageSize size = StiImageSize.Small) => GetImage("Actions.BigOpen1", 16, size);

            public static StiScaleImage Blockly(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Blockly", 16, size);

            public static StiScaleImage Build(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Build", 16, size);

            public static StiScaleImage CancelSearch(StiImageSize size = StiImageSize.Small) => GetImage("Actions.CancelSearch", 16, size);

            public static StiScaleImage ChangeTable(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ChangeTable", 16, size);

            public static StiScaleImage CheckForIssues(StiImageSize size = StiImageSize.Small) => GetImage("Actions.CheckForIssues", 16, size);

            public static StiScaleImage CollapseAll(StiImageSize size = StiImageSize.Small) => GetImage("Actions.CollapseAll", 16, size);

            public static StiScaleImage Conditions(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Conditions", 16, size);

            public static StiScaleImage Copy(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Copy", 16, size);

            public static StiScaleImage CopyStyle(StiImageSize size = StiImageSize.Small) => GetImage("Actions.CopyStyle", 16, size);

            public static StiScaleImage Cut(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Cut", 16, size);

            public static StiScaleImage Delete(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Delete", 16, size);

            public static StiScaleImage DeleteColumn(StiImageSize size = StiImageSize.Small) => GetImage("Actions.DeleteColumn", 16, size);

            public static StiScaleImage DeleteRow(StiImageSize size = StiImageSize.Small) => GetImage("Actions.DeleteRow", 16, size);

            public static StiScaleImage Design(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Design", 16, size);

            public static StiScaleImage Dictionary(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Dictionary", 16, size);

            public static StiScaleImage Duplicate(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Duplicate", 16, size);

            public static StiScaleImage Edit(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Edit", 16, size);

            public static StiScaleImage EditData(StiImageSize size = StiImageSize.Small) => GetImage("Actions.EditData", 16, size);

            public static StiScaleImage EditSmall(StiImageSize size = StiImageSize.Small) => GetImage("Actions.EditSmall", 16, size);

            public static StiScaleImage EditTable(StiImageSize size = StiImageSize.Small) => GetImage("Actions.EditTable", 16, size);

            public static StiScaleImage EmbedAllData(StiImageSize size = StiImageSize.Small) => GetImage("Actions.EmbedAllData", 16, size);

            public static StiScaleImage Encrypt(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Encrypt", 16, size);

            public static StiScaleImage Events(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Events", 16, size);

            public static StiScaleImage ExpandAll(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ExpandAll", 16, size);

            public static StiScaleImage ExportXml(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ExportXml", 16, size);

            public static StiScaleImage Filter(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Filter", 16, size);

            public static StiScaleImage FolderOpened(StiImageSize size = StiImageSize.Small) => GetImage("Actions.FolderOpened", 16, size);

            public static StiScaleImage FolderWhite(StiImageSize size = StiImageSize.Small) => GetImage("Actions.FolderWhite", 16, size);

            public static StiScaleImage FunctionNew(StiImageSize size = StiImageSize.Small) => GetImage("Actions.FunctionNew", 16, size);

            public static StiScaleImage GetCulture(StiImageSize size = StiImageSize.Small) => GetImage("Actions.GetCulture", 16, size);

            public static StiScaleImage GetItem(StiImageSize size = StiImageSize.Small) => GetImage("Actions.GetItem", 16, size);

            public static StiScaleImage GetStyle(StiImageSize size = StiImageSize.Small) => GetImage("Actions.GetStyle", 16, size);

            public static StiScaleImage HomeWhite(StiImageSize size = StiImageSize.Small) => GetImage("Actions.HomeWhite", 16, size);

            public static StiScaleImage HorizontalPlacement(StiImageSize size = StiImageSize.Small) => GetImage("Actions.HorizontalPlacement", 16, size);

            public static StiScaleImage ImportFiles(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ImportFiles", 16, size);

            public static StiScaleImage ImportXml(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ImportXml", 16, size);

            public static StiScaleImage InsertColumnToLeft(StiImageSize size = StiImageSize.Small) => GetImage("Actions.InsertColumnToLeft", 16, size);

            public static StiScaleImage InsertColumnToRight(StiImageSize size = StiImageSize.Small) => GetImage("Actions.InsertColumnToRight", 16, size);

            public static StiScaleImage InsertRowAbove(StiImageSize size = StiImageSize.Small) => GetImage("Actions.InsertRowAbove", 16, size);

            public static StiScaleImage InsertRowBelow(StiImageSize size = StiImageSize.Small) => GetImage("Actions.InsertRowBelow", 16, size);

            public static StiScaleImage Interaction(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Interaction", 16, size);

            public static StiScaleImage JoinCells(StiImageSize size = StiImageSize.Small) => GetImage("Actions.JoinCells", 16, size);

            public static StiScaleImage MakeRelationActive(StiImageSize size = StiImageSize.Small) => GetImage("Actions.MakeRelationActive", 16, size);

            public static StiScaleImage MergeDictionary(StiImageSize size = StiImageSize.Small) => GetImage("Actions.MergeDictionary", 16, size);

            public static StiScaleImage MergeXml(StiImageSize size = StiImageSize.Small) => GetImage("Actions.MergeXml", 16, size);

            public static StiScaleImage MoveDown(StiImageSize size = StiImageSize.Small) => GetImage("Actions.MoveDown", 16, size);

            public static StiScaleImage MoveLeft(StiImageSize size = StiImageSize.Small) => GetImage("Actions.MoveLeft", 16, size);

            public static StiScaleImage MoveRight(StiImageSize size = StiImageSize.Small) => GetImage("Actions.MoveRight", 16, size);

            public static StiScaleImage MoveUp(StiImageSize size = StiImageSize.Small) => GetImage("Actions.MoveUp", 16, size);

            public static StiScaleImage NewBusinessObject(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewBusinessObject", 16, size);

            public static StiScaleImage NewCalcColumn(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewCalcColumn", 16, size);

            public static StiScaleImage NewCalculatedColumn(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewCalculatedColumn", 16, size);

            public static StiScaleImage NewCategory(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewCategory", 16, size);

            public static StiScaleImage NewColorScaleCondition(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewColorScaleCondition", 16, size);

            public static StiScaleImage NewDataBarCondition(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewDataBarCondition", 16, size);

            public static StiScaleImage NewDataColumn(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewDataColumn", 16, size);

            public static StiScaleImage NewDataParameter(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewDataParameter", 16, size);

            public static StiScaleImage NewDataRelation(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewDataRelation", 16, size);

            public static StiScaleImage NewDataSource(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewDataSource", 16, size);

            public static StiScaleImage NewExpression(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewExpression", 16, size);

            public static StiScaleImage NewFile(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewFile", 16, size);

            public static StiScaleImage NewHighlightCondition(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewHighlightCondition", 16, size);

            public static StiScaleImage NewIconSetCondition(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewIconSetCondition", 16, size);

            public static StiScaleImage NewPage(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewPage", 16, size);

            public static StiScaleImage NewQuery(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewQuery", 16, size);

            public static StiScaleImage NewRelation(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewRelation", 16, size);

            public static StiScaleImage NewResource(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewResource", 16, size);

            public static StiScaleImage NewStyle(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewStyle", 16, size);

            public static StiScaleImage NewStyleCollection(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewStyleCollection", 16, size);

            public static StiScaleImage NewVariable(StiImageSize size = StiImageSize.Small) => GetImage("Actions.NewVariable", 16, size);

            public static StiScaleImage Open(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Open", 16, size);

            public static StiScaleImage PageNew(StiImageSize size = StiImageSize.Small) => GetImage("Actions.PageNew", 16, size);

            public static StiScaleImage Paste(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Paste", 16, size);

            public static StiScaleImage Properties(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Properties", 16, size);

            public static StiScaleImage ProtectReport(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ProtectReport", 16, size);

            public static StiScaleImage RecentFiles(StiImageSize size = StiImageSize.Small) => GetImage("Actions.RecentFiles", 16, size);

            public static StiScaleImage Remove(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Remove", 16, size);

            public static StiScaleImage Rename(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Rename", 16, size);

            public static StiScaleImage RenderingMessage(StiImageSize size = StiImageSize.Small) => GetImage("Actions.RenderingMessage", 16, size);

            public static StiScaleImage ReportOptions(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ReportOptions", 16, size);

            public static StiScaleImage ReportTree(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ReportTree", 16, size);

            public static StiScaleImage ReportWhite(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ReportWhite", 16, size);

            public static StiScaleImage RetrieveColumnsDown(StiImageSize size = StiImageSize.Small) => GetImage("Actions.RetrieveColumnsDown", 16, size);

            public static StiScaleImage RetrieveColumnsPlus(StiImageSize size = StiImageSize.Small) => GetImage("Actions.RetrieveColumnsPlus", 16, size);

            public static StiScaleImage RunQuery(StiImageSize size = StiImageSize.Small) => GetImage("Actions.RunQuery", 16, size);

            public static StiScaleImage RunQueryBuilder(StiImageSize size = StiImageSize.Small) => GetImage("Actions.RunQueryBuilder", 16, size);

            public static StiScaleImage RunStyleDesigner(StiImageSize size = StiImageSize.Small) => GetImage("Actions.RunStyleDesigner", 16, size);

            public static StiScaleImage SQL(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SQL", 16, size);

            public static StiScaleImage Save(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Save", 16, size);

            public static StiScaleImage SaveFile(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SaveFile", 16, size);

            public static StiScaleImage SelectColumn(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SelectColumn", 16, size);

            public static StiScaleImage SelectPermissions(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SelectPermissions", 16, size);

            public static StiScaleImage SelectRow(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SelectRow", 16, size);

            public static StiScaleImage SetCulture(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SetCulture", 16, size);

            public static StiScaleImage Settings(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Settings", 16, size);

            public static StiScaleImage SetupPage(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SetupPage", 16, size);

            public static StiScaleImage SortAZ(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SortAZ", 16, size);

            public static StiScaleImage SortZA(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SortZA", 16, size);

            public static StiScaleImage SwapCells(StiImageSize size = StiImageSize.Small) => GetImage("Actions.SwapCells", 16, size);

            public static StiScaleImage Synchronize(StiImageSize size = StiImageSize.Small) => GetImage("Actions.Synchronize", 16, size);

            public static StiScaleImage TextFormat(StiImageSize size = StiImageSize.Small) => GetImage("Actions.TextFormat", 16, size);

            public static StiScaleImage VerticalPlacement(StiImageSize size = StiImageSize.Small) => GetImage("Actions.VerticalPlacement", 16, size);

            public static StiScaleImage View(StiImageSize size = StiImageSize.Small) => GetImage("Actions.View", 16, size);

            public static StiScaleImage ViewData(StiImageSize size = StiImageSize.Small) => GetImage("Actions.ViewData", 16, size);
        }

        public static partial class Animation
        {
            public static StiScaleImage GreenLeftArrow(StiImageSize size = StiImageSize.Small) => GetImage("Animation.GreenLeftArrow", 16, size);

            public static StiScaleImage GreenRightArrow(StiImageSize size = StiImageSize.Small) => GetImage("Animation.GreenRightArrow", 16, size);

            public static StiScaleImage MoveLeft(StiImageSize size = StiImageSize.Small) => GetImage("Animation.MoveLeft", 16, size);

            public static StiScaleImage MoveRight(StiImageSize size = StiImageSize.Small) => GetImage("Animation.MoveRight", 16, size);

            public static StiScaleImage RedCross(StiImageSize size = StiImageSize.Small) => GetImage("Animation.RedCross", 16, size);
        }

        public static partial class BorderStyle
        {
            public static StiScaleImage Dash(StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle.Dash", 16, size);

            public static StiScaleImage DashDot(StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle.DashDot", 16, size);

            public static StiScaleImage DashDotDot(StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle.DashDotDot", 16, size);

            public static StiScaleImage Dot(StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle.Dot", 16, size);

            public static StiScaleImage Double(StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle.Double", 16, size);

            public static StiScaleImage None(StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle.None", 16, size);

            public static StiScaleImage Solid(StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle.Solid", 16, size);

            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("BorderStyle." + name, 16, size);
        }

        public static partial class ChartActions
        {
            public static StiScaleImage Add(StiImageSize size = StiImageSize.Small) => GetImage("ChartActions.Add", 16, size);

            public static StiScaleImage Remove(StiImageSize size = StiImageSize.Small) => GetImage("ChartActions.Remove", 16, size);

            public static StiScaleImage SeriesNew(StiImageSize size = StiImageSize.Small) => GetImage("ChartActions.SeriesNew", 16, size);
        }

        public static partial class ChartWizard
        {
            public static StiScaleImage ChartCommon(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.ChartCommon", 32, size);

            public static StiScaleImage ChartConstantLines(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.ChartConstantLines", 32, size);

            public static StiScaleImage ChartLegend(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.ChartLegend", 32, size);

            public static StiScaleImage ChartStrips(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.ChartStrips", 32, size);

            public static StiScaleImage ChartTable(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.ChartTable", 32, size);

            public static StiScaleImage ChartTitle(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.ChartTitle", 32, size);

            public static StiScaleImage GridLinesHorizontal(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.GridLinesHorizontal", 32, size);

            public static StiScaleImage GridLinesHorizontalRight(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.GridLinesHorizontalRight", 32, size);

            public static StiScaleImage GridLinesVertical(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.GridLinesVertical", 32, size);

            public static StiScaleImage InterlacingHorizontal(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.InterlacingHorizontal", 32, size);

            public static StiScaleImage InterlacingVertical(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.InterlacingVertical", 32, size);

            public static StiScaleImage RadarGridLinesHorizontal(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.RadarGridLinesHorizontal", 32, size);

            public static StiScaleImage RadarGridLinesVertical(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.RadarGridLinesVertical", 32, size);

            public static StiScaleImage RadarXAxis(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.RadarXAxis", 32, size);

            public static StiScaleImage RadarYAxis(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.RadarYAxis", 32, size);

            public static StiScaleImage XAxis(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.XAxis", 32, size);

            public static StiScaleImage XTopAxis(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.XTopAxis", 32, size);

            public static StiScaleImage YAxis(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.YAxis", 32, size);

            public static StiScaleImage YRightAxis(StiImageSize size = StiImageSize.Small) => GetImage("ChartWizard.YRightAxis", 32, size);
        }

        public static partial class Checker
        {
            public static StiScaleImage Check(StiImageSize size = StiImageSize.Small) => GetImage("Checker.Check", 16, size);
        }

        public static partial class Conditions
        {
            public static StiScaleImage AddCondition(StiImageSize size = StiImageSize.Small) => GetImage("Conditions.AddCondition", 16, size);

            public static StiScaleImage SmallColorScale(StiImageSize size = StiImageSize.Small) => GetImage("Conditions.SmallColorScale", 16, size);

            public static StiScaleImage SmallDataBar(StiImageSize size = StiImageSize.Small) => GetImage("Conditions.SmallDataBar", 16, size);

            public static StiScaleImage SmallHighlight(StiImageSize size = StiImageSize.Small) => GetImage("Conditions.SmallHighlight", 16, size);

            public static StiScaleImage SmallIconSet(StiImageSize size = StiImageSize.Small) => GetImage("Conditions.SmallIconSet", 16, size);
        }

        public static partial class CrossTab
        {
            public static StiScaleImage ColumnGroups(StiImageSize size = StiImageSize.Small) => GetImage("CrossTab.ColumnGroups", 16, size);

            public static StiScaleImage HorizontalDirection(StiImageSize size = StiImageSize.Small) => GetImage("CrossTab.HorizontalDirection", 16, size);

            public static StiScaleImage Rotate(StiImageSize size = StiImageSize.Small) => GetImage("CrossTab.Rotate", 16, size);

            public static StiScaleImage RowGroups(StiImageSize size = StiImageSize.Small) => GetImage("CrossTab.RowGroups", 16, size);

            public static StiScaleImage Summary(StiImageSize size = StiImageSize.Small) => GetImage("CrossTab.Summary", 16, size);

            public static StiScaleImage VerticalDirection(StiImageSize size = StiImageSize.Small) => GetImage("CrossTab.VerticalDirection", 16, size);
        }

        public static partial class Dictionary16
        {
            public static StiScaleImage BusinessObject(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.BusinessObject", 16, size);

            public static StiScaleImage CalcColumn(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumn", 16, size);

            public static StiScaleImage CalcColumnBinary(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnBinary", 16, size);

            public static StiScaleImage CalcColumnBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnBool", 16, size);

            public static StiScaleImage CalcColumnChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnChar", 16, size);

            public static StiScaleImage CalcColumnDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnDateTime", 16, size);

            public static StiScaleImage CalcColumnDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnDecimal", 16, size);

            public static StiScaleImage CalcColumnFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnFloat", 16, size);

            public static StiScaleImage CalcColumnImage(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnImage", 16, size);

            public static StiScaleImage CalcColumnInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnInt", 16, size);

            public static StiScaleImage CalcColumnString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CalcColumnString", 16, size);

            public static StiScaleImage Class(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Class", 16, size);

            public static StiScaleImage Close(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Close", 16, size);

            public static StiScaleImage CloudDataSource(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.CloudDataSource", 16, size);

            public static StiScaleImage ColumnsOrder(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.ColumnsOrder", 16, size);

            public static StiScaleImage Connection(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Connection", 16, size);

            public static StiScaleImage ConnectionFail(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.ConnectionFail", 16, size);

            public static StiScaleImage DataColumn(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumn", 16, size);

            public static StiScaleImage DataColumnBinary(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnBinary", 16, size);

            public static StiScaleImage DataColumnBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnBool", 16, size);

            public static StiScaleImage DataColumnChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnChar", 16, size);

            public static StiScaleImage DataColumnDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnDateTime", 16, size);

            public static StiScaleImage DataColumnDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnDecimal", 16, size);

            public static StiScaleImage DataColumnFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnFloat", 16, size);

            public static StiScaleImage DataColumnImage(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnImage", 16, size);

            public static StiScaleImage DataColumnInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnInt", 16, size);

            public static StiScaleImage DataColumnString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataColumnString", 16, size);

            public static StiScaleImage DataSource(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataSource", 16, size);

            public static StiScaleImage DataSources(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataSources", 16, size);

            public static StiScaleImage DataStore(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataStore", 16, size);

            public static StiScaleImage DataStoreCloud(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataStoreCloud", 16, size);

            public static StiScaleImage DataTables(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.DataTables", 16, size);

            public static StiScaleImage Expression(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Expression", 16, size);

            public static StiScaleImage Folder(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Folder", 16, size);

            public static StiScaleImage Function(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Function", 16, size);

            public static StiScaleImage HtmlTag(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.HtmlTag", 16, size);

            public static StiScaleImage ItemsFromColumn(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.ItemsFromColumn", 16, size);

            public static StiScaleImage LabelType(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LabelType", 16, size);

            public static StiScaleImage LockedCalcColumnBinary(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnBinary", 16, size);

            public static StiScaleImage LockedCalcColumnBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnBool", 16, size);

            public static StiScaleImage LockedCalcColumnChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnChar", 16, size);

            public static StiScaleImage LockedCalcColumnDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnDateTime", 16, size);

            public static StiScaleImage LockedCalcColumnDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnDecimal", 16, size);

            public static StiScaleImage LockedCalcColumnFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnFloat", 16, size);

            public static StiScaleImage LockedCalcColumnImage(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnImage", 16, size);

            public static StiScaleImage LockedCalcColumnInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnInt", 16, size);

            public static StiScaleImage LockedCalcColumnString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedCalcColumnString", 16, size);

            public static StiScaleImage LockedConnection(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedConnection", 16, size);

            public static StiScaleImage LockedDataColumnBinary(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnBinary", 16, size);

            public static StiScaleImage LockedDataColumnBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnBool", 16, size);

            public static StiScaleImage LockedDataColumnChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnChar", 16, size);

            public static StiScaleImage LockedDataColumnDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnDateTime", 16, size);

            public static StiScaleImage LockedDataColumnDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnDecimal", 16, size);

            public static StiScaleImage LockedDataColumnFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnFloat", 16, size);

            public static StiScaleImage LockedDataColumnImage(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnImage", 16, size);

            public static StiScaleImage LockedDataColumnInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnInt", 16, size);

            public static StiScaleImage LockedDataColumnString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataColumnString", 16, size);

            public static StiScaleImage LockedDataSource(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedDataSource", 16, size);

            public static StiScaleImage LockedFolder(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedFolder", 16, size);

            public static StiScaleImage LockedParameter(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedParameter", 16, size);

            public static StiScaleImage LockedRelation(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedRelation", 16, size);

            public static StiScaleImage LockedVariableBinary(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableBinary", 16, size);

            public static StiScaleImage LockedVariableBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableBool", 16, size);

            public static StiScaleImage LockedVariableChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableChar", 16, size);

            public static StiScaleImage LockedVariableDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableDateTime", 16, size);

            public static StiScaleImage LockedVariableDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableDecimal", 16, size);

            public static StiScaleImage LockedVariableFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableFloat", 16, size);

            public static StiScaleImage LockedVariableImage(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableImage", 16, size);

            public static StiScaleImage LockedVariableInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableInt", 16, size);

            public static StiScaleImage LockedVariableListBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableListBool", 16, size);

            public static StiScaleImage LockedVariableListChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableListChar", 16, size);

            public static StiScaleImage LockedVariableListDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableListDateTime", 16, size);

            public static StiScaleImage LockedVariableListDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableListDecimal", 16, size);

            public static StiScaleImage LockedVariableListFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableListFloat", 16, size);

            public static StiScaleImage LockedVariableListInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableListInt", 16, size);

            public static StiScaleImage LockedVariableListString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableListString", 16, size);

            public static StiScaleImage LockedVariableRangeChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableRangeChar", 16, size);

            public static StiScaleImage LockedVariableRangeDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableRangeDateTime", 16, size);

            public static StiScaleImage LockedVariableRangeDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableRangeDecimal", 16, size);

            public static StiScaleImage LockedVariableRangeFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableRangeFloat", 16, size);

            public static StiScaleImage LockedVariableRangeInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableRangeInt", 16, size);

            public static StiScaleImage LockedVariableRangeString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableRangeString", 16, size);

            public static StiScaleImage LockedVariableString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.LockedVariableString", 16, size);

            public static StiScaleImage Namespace(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Namespace", 16, size);

            public static StiScaleImage None(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.None", 16, size);

            public static StiScaleImage Parameter(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Parameter", 16, size);

            public static StiScaleImage Parameters(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Parameters", 16, size);

            public static StiScaleImage Queries(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Queries", 16, size);

            public static StiScaleImage Relation(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Relation", 16, size);

            public static StiScaleImage RelationActive(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.RelationActive", 16, size);

            public static StiScaleImage RelationCloud(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.RelationCloud", 16, size);

            public static StiScaleImage Resource(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Resource", 16, size);

            public static StiScaleImage Resources(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Resources", 16, size);

            public static StiScaleImage StoredProcedures(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.StoredProcedures", 16, size);

            public static StiScaleImage UndefinedConnection(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.UndefinedConnection", 16, size);

            public static StiScaleImage UndefinedDataSource(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.UndefinedDataSource", 16, size);

            public static StiScaleImage Variable(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Variable", 16, size);

            public static StiScaleImage VariableBinary(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableBinary", 16, size);

            public static StiScaleImage VariableBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableBool", 16, size);

            public static StiScaleImage VariableChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableChar", 16, size);

            public static StiScaleImage VariableDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableDateTime", 16, size);

            public static StiScaleImage VariableDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableDecimal", 16, size);

            public static StiScaleImage VariableFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableFloat", 16, size);

            public static StiScaleImage VariableImage(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableImage", 16, size);

            public static StiScaleImage VariableInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableInt", 16, size);

            public static StiScaleImage VariableListBool(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableListBool", 16, size);

            public static StiScaleImage VariableListChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableListChar", 16, size);

            public static StiScaleImage VariableListDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableListDateTime", 16, size);

            public static StiScaleImage VariableListDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableListDecimal", 16, size);

            public static StiScaleImage VariableListFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableListFloat", 16, size);

            public static StiScaleImage VariableListInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableListInt", 16, size);

            public static StiScaleImage VariableListString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableListString", 16, size);

            public static StiScaleImage VariableRangeChar(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableRangeChar", 16, size);

            public static StiScaleImage VariableRangeDateTime(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableRangeDateTime", 16, size);

            public static StiScaleImage VariableRangeDecimal(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableRangeDecimal", 16, size);

            public static StiScaleImage VariableRangeFloat(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableRangeFloat", 16, size);

            public static StiScaleImage VariableRangeInt(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableRangeInt", 16, size);

            public static StiScaleImage VariableRangeString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableRangeString", 16, size);

            public static StiScaleImage VariableString(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.VariableString", 16, size);

            public static StiScaleImage Views(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary16.Views", 16, size);
        }

        public static partial class Dictionary32
        {
            public static StiScaleImage StiDataTableAdapterService(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary32.StiDataTableAdapterService", 32, size);

            public static StiScaleImage StiSqlDatabase(StiImageSize size = StiImageSize.Small) => GetImage("Dictionary32.StiSqlDatabase", 32, size);

            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Dictionary32." + name, 32, size);
        }

        public static partial class Editor
        {
            public static StiScaleImage AlignBottom(StiImageSize size = StiImageSize.Small) => GetImage("Editor.AlignBottom", 16, size);

            public static StiScaleImage AlignCenter(StiImageSize size = StiImageSize.Small) => GetImage("Editor.AlignCenter", 16, size);

            public static StiScaleImage AlignJustify(StiImageSize size = StiImageSize.Small) => GetImage("Editor.AlignJustify", 16, size);

            public static StiScaleImage AlignLeft(StiImageSize size = StiImageSize.Small) => GetImage("Editor.AlignLeft", 16, size);

            public static StiScaleImage AlignMiddle(StiImageSize size = StiImageSize.Small) => GetImage("Editor.AlignMiddle", 16, size);

            public static StiScaleImage AlignRight(StiImageSize size = StiImageSize.Small) => GetImage("Editor.AlignRight", 16, size);

            public static StiScaleImage AlignTop(StiImageSize size = StiImageSize.Small) => GetImage("Editor.AlignTop", 16, size);

            public static StiScaleImage BorderAll(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BorderAll", 16, size);

            public static StiScaleImage BorderBottom(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BorderBottom", 16, size);

            public static StiScaleImage BorderLeft(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BorderLeft", 16, size);

            public static StiScaleImage BorderNone(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BorderNone", 16, size);

            public static StiScaleImage BorderRight(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BorderRight", 16, size);

            public static StiScaleImage BorderShadow(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BorderShadow", 16, size);

            public static StiScaleImage BorderTop(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BorderTop", 16, size);

            public static StiScaleImage Brush(StiImageSize size = StiImageSize.Small) => GetImage("Editor.Brush", 16, size);

            public static StiScaleImage BrushFont(StiImageSize size = StiImageSize.Small) => GetImage("Editor.BrushFont", 16, size);

            public static StiScaleImage Bullets(StiImageSize size = StiImageSize.Small) => GetImage("Editor.Bullets", 16, size);

            public static StiScaleImage ClearContent(StiImageSize size = StiImageSize.Small) => GetImage("Editor.ClearContent", 16, size);

            public static StiScaleImage DockStyleBottom(StiImageSize size = StiImageSize.Small) => GetImage("Editor.DockStyleBottom", 16, size);

            public static StiScaleImage DockStyleFill(StiImageSize size = StiImageSize.Small) => GetImage("Editor.DockStyleFill", 16, size);

            public static StiScaleImage DockStyleLeft(StiImageSize size = StiImageSize.Small) => GetImage("Editor.DockStyleLeft", 16, size);

            public static StiScaleImage DockStyleNone(StiImageSize size = StiImageSize.Small) => GetImage("Editor.DockStyleNone", 16, size);

            public static StiScaleImage DockStyleRight(StiImageSize size = StiImageSize.Small) => GetImage("Editor.DockStyleRight", 16, size);

            public static StiScaleImage DockStyleTop(StiImageSize size = StiImageSize.Small) => GetImage("Editor.DockStyleTop", 16, size);

            public static StiScaleImage Fill(StiImageSize size = StiImageSize.Small) => GetImage("Editor.Fill", 16, size);

            public static StiScaleImage FontColor(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontColor", 16, size);

            public static StiScaleImage FontSizeDecrease(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontSizeDecrease", 16, size);

            public static StiScaleImage FontSizeIncrease(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontSizeIncrease", 16, size);

            public static StiScaleImage FontStyleBold(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontStyleBold", 16, size);

            public static StiScaleImage FontStyleItalic(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontStyleItalic", 16, size);

            public static StiScaleImage FontStyleUnderline(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontStyleUnderline", 16, size);

            public static StiScaleImage FontSubscript(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontSubscript", 16, size);

            public static StiScaleImage FontSuperscript(StiImageSize size = StiImageSize.Small) => GetImage("Editor.FontSuperscript", 16, size);

            public static StiScaleImage LineSpacing(StiImageSize size = StiImageSize.Small) => GetImage("Editor.LineSpacing", 16, size);

            public static StiScaleImage PageMarginsNarrow(StiImageSize size = StiImageSize.Small) => GetImage("Editor.PageMarginsNarrow", 16, size);

            public static StiScaleImage PageMarginsNormal(StiImageSize size = StiImageSize.Small) => GetImage("Editor.PageMarginsNormal", 16, size);

            public static StiScaleImage PageMarginsWide(StiImageSize size = StiImageSize.Small) => GetImage("Editor.PageMarginsWide", 16, size);

            public static StiScaleImage Redo(StiImageSize size = StiImageSize.Small) => GetImage("Editor.Redo", 16, size);

            public static StiScaleImage RotateText(StiImageSize size = StiImageSize.Small) => GetImage("Editor.RotateText", 16, size);

            public static StiScaleImage SelectAll(StiImageSize size = StiImageSize.Small) => GetImage("Editor.SelectAll", 16, size);

            public static StiScaleImage ShowGrid(StiImageSize size = StiImageSize.Small) => GetImage("Editor.ShowGrid", 16, size);

            public static StiScaleImage ShowHeaders(StiImageSize size = StiImageSize.Small) => GetImage("Editor.ShowHeaders", 16, size);

            public static StiScaleImage ShowOrder(StiImageSize size = StiImageSize.Small) => GetImage("Editor.ShowOrder", 16, size);

            public static StiScaleImage ShowQuickInfo(StiImageSize size = StiImageSize.Small) => GetImage("Editor.ShowQuickInfo", 16, size);

            public static StiScaleImage ShowRulers(StiImageSize size = StiImageSize.Small) => GetImage("Editor.ShowRulers", 16, size);

            public static StiScaleImage SwitchAlignToGrid(StiImageSize size = StiImageSize.Small) => GetImage("Editor.SwitchAlignToGrid", 16, size);

            public static StiScaleImage SwitchGridModeToDots(StiImageSize size = StiImageSize.Small) => GetImage("Editor.SwitchGridModeToDots", 16, size);

            public static StiScaleImage SwitchGridModeToLines(StiImageSize size = StiImageSize.Small) => GetImage("Editor.SwitchGridModeToLines", 16, size);

            public static StiScaleImage Undo(StiImageSize size = StiImageSize.Small) => GetImage("Editor.Undo", 16, size);
        }

        public static partial class Files
        {
            public static StiScaleImage DashboardCloudFile(StiImageSize size = StiImageSize.Small) => GetImage("Files.DashboardCloudFile", 16, size);

            public static StiScaleImage DashboardFile(StiImageSize size = StiImageSize.Small) => GetImage("Files.DashboardFile", 16, size);

            public static StiScaleImage Forms(StiImageSize size = StiImageSize.Small) => GetImage("Files.Forms", 16, size);

            public static StiScaleImage ReportCloudFile(StiImageSize size = StiImageSize.Small) => GetImage("Files.ReportCloudFile", 16, size);

            public static StiScaleImage ReportFile(StiImageSize size = StiImageSize.Small) => GetImage("Files.ReportFile", 16, size);
        }

        public static partial class Formats
        {
            public static StiScaleImage Boolean(StiImageSize size = StiImageSize.Small) => GetImage("Formats.Boolean", 16, size);

            public static StiScaleImage Currency(StiImageSize size = StiImageSize.Small) => GetImage("Formats.Currency", 16, size);

            public static StiScaleImage Date(StiImageSize size = StiImageSize.Small) => GetImage("Formats.Date", 16, size);

            public static StiScaleImage DateAndTime(StiImageSize size = StiImageSize.Small) => GetImage("Formats.DateAndTime", 16, size);

            public static StiScaleImage General(StiImageSize size = StiImageSize.Small) => GetImage("Formats.General", 16, size);

            public static StiScaleImage Number(StiImageSize size = StiImageSize.Small) => GetImage("Formats.Number", 16, size);

            public static StiScaleImage Percentage(StiImageSize size = StiImageSize.Small) => GetImage("Formats.Percentage", 16, size);

            public static StiScaleImage Time(StiImageSize size = StiImageSize.Small) => GetImage("Formats.Time", 16, size);
        }

        public static partial class Gauge
        {
            public static StiScaleImage BarRangeList(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.BarRangeList", 32, size);

            public static StiScaleImage Bullet(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.Bullet", 32, size);

            public static StiScaleImage GaugeComponent(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.GaugeComponent", 32, size);

            public static StiScaleImage HalfDonuts(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.HalfDonuts", 32, size);

            public static StiScaleImage HorizontalLinear(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.HorizontalLinear", 32, size);

            public static StiScaleImage LinearBar(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearBar", 32, size);

            public static StiScaleImage LinearMaker(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearMaker", 32, size);

            public static StiScaleImage LinearRange(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearRange", 32, size);

            public static StiScaleImage LinearRangeList(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearRangeList", 32, size);

            public static StiScaleImage LinearScale(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearScale", 32, size);

            public static StiScaleImage LinearStateIndicator(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearStateIndicator", 32, size);

            public static StiScaleImage LinearTickLabelCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearTickLabelCustom", 32, size);

            public static StiScaleImage LinearTickLabelMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearTickLabelMajor", 32, size);

            public static StiScaleImage LinearTickLabelMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearTickLabelMinor", 32, size);

            public static StiScaleImage LinearTickMarkCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearTickMarkCustom", 32, size);

            public static StiScaleImage LinearTickMarkMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearTickMarkMajor", 32, size);

            public static StiScaleImage LinearTickMarkMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.LinearTickMarkMinor", 32, size);

            public static StiScaleImage Needle(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.Needle", 32, size);

            public static StiScaleImage RadialBar(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialBar", 32, size);

            public static StiScaleImage RadialMarker(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialMarker", 32, size);

            public static StiScaleImage RadialRange(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialRange", 32, size);

            public static StiScaleImage RadialRangeList(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialRangeList", 32, size);

            public static StiScaleImage RadialScale(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialScale", 32, size);

            public static StiScaleImage RadialStateIndicator(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialStateIndicator", 32, size);

            public static StiScaleImage RadialTickLabelCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialTickLabelCustom", 32, size);

            public static StiScaleImage RadialTickLabelMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialTickLabelMajor", 32, size);

            public static StiScaleImage RadialTickLabelMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialTickLabelMinor", 32, size);

            public static StiScaleImage RadialTickMarkCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialTickMarkCustom", 32, size);

            public static StiScaleImage RadialTickMarkMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialTickMarkMajor", 32, size);

            public static StiScaleImage RadialTickMarkMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.RadialTickMarkMinor", 32, size);

            public static StiScaleImage StateIndicatorFilter(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.StateIndicatorFilter", 32, size);

            public static StiScaleImage TickCustomValue(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.TickCustomValue", 32, size);

            public static StiScaleImage VerticalLinear(StiImageSize size = StiImageSize.Small) => GetImage("Gauge.VerticalLinear", 32, size);
        }

        public static partial class Gauge16
        {
            public static StiScaleImage BarRangeList(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.BarRangeList", 16, size);

            public static StiScaleImage Bullet(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.Bullet", 16, size);

            public static StiScaleImage FullCircular(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.FullCircular", 16, size);

            public static StiScaleImage HalfCircular(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.HalfCircular", 16, size);

            public static StiScaleImage HorLinear(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.HorLinear", 16, size);

            public static StiScaleImage Linear(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.Linear", 16, size);

            public static StiScaleImage LinearBar(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearBar", 16, size);

            public static StiScaleImage LinearMaker(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearMaker", 16, size);

            public static StiScaleImage LinearRange(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearRange", 16, size);

            public static StiScaleImage LinearRangeList(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearRangeList", 16, size);

            public static StiScaleImage LinearScale(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearScale", 16, size);

            public static StiScaleImage LinearStateIndicator(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearStateIndicator", 16, size);

            public static StiScaleImage LinearTickLabelCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearTickLabelCustom", 16, size);

            public static StiScaleImage LinearTickLabelMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearTickLabelMajor", 16, size);

            public static StiScaleImage LinearTickLabelMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearTickLabelMinor", 16, size);

            public static StiScaleImage LinearTickMarkCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearTickMarkCustom", 16, size);

            public static StiScaleImage LinearTickMarkMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearTickMarkMajor", 16, size);

            public static StiScaleImage LinearTickMarkMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.LinearTickMarkMinor", 16, size);

            public static StiScaleImage Needle(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.Needle", 16, size);

            public static StiScaleImage RadialBar(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialBar", 16, size);

            public static StiScaleImage RadialMarker(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialMarker", 16, size);

            public static StiScaleImage RadialRange(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialRange", 16, size);

            public static StiScaleImage RadialRangeList(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialRangeList", 16, size);

            public static StiScaleImage RadialScale(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialScale", 16, size);

            public static StiScaleImage RadialStateIndicator(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialStateIndicator", 16, size);

            public static StiScaleImage RadialTickLabelCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialTickLabelCustom", 16, size);

            public static StiScaleImage RadialTickLabelMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialTickLabelMajor", 16, size);

            public static StiScaleImage RadialTickLabelMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialTickLabelMinor", 16, size);

            public static StiScaleImage RadialTickMarkCustom(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialTickMarkCustom", 16, size);

            public static StiScaleImage RadialTickMarkMajor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialTickMarkMajor", 16, size);

            public static StiScaleImage RadialTickMarkMinor(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.RadialTickMarkMinor", 16, size);

            public static StiScaleImage StateIndicator(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.StateIndicator", 16, size);

            public static StiScaleImage StateIndicatorFilter(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.StateIndicatorFilter", 16, size);

            public static StiScaleImage StateIndicatorLinear(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.StateIndicatorLinear", 16, size);

            public static StiScaleImage TickCustomValue(StiImageSize size = StiImageSize.Small) => GetImage("Gauge16.TickCustomValue", 16, size);

            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Gauge16." + name, 16, size);
        }

        public static partial class GaugeSamples
        {
            public static StiScaleImage BulletGraphs_Blue(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.BulletGraphs_Blue", 32, size);

            public static StiScaleImage BulletGraphs_Gray(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.BulletGraphs_Gray", 32, size);

            public static StiScaleImage BulletGraphs_Green(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.BulletGraphs_Green", 32, size);

            public static StiScaleImage BulletGraphs_Red(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.BulletGraphs_Red", 32, size);

            public static StiScaleImage DefaulLinearGauge(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.DefaulLinearGauge", 32, size);

            public static StiScaleImage DefaultRadialGauge(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.DefaultRadialGauge", 32, size);

            public static StiScaleImage HalfDounut1(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.HalfDounut1", 32, size);

            public static StiScaleImage HalfDounut2(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.HalfDounut2", 32, size);

            public static StiScaleImage HorizontalThermometer(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.HorizontalThermometer", 32, size);

            public static StiScaleImage LinearGaugeRangeList(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.LinearGaugeRangeList", 32, size);

            public static StiScaleImage RadialGaugeHalfCircleN(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.RadialGaugeHalfCircleN", 32, size);

            public static StiScaleImage RadialGaugeHalfCircleS(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.RadialGaugeHalfCircleS", 32, size);

            public static StiScaleImage RadialGaugeQuarterCircleNE(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.RadialGaugeQuarterCircleNE", 32, size);

            public static StiScaleImage RadialGaugeQuarterCircleNW(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.RadialGaugeQuarterCircleNW", 32, size);

            public static StiScaleImage RadialGaugeQuarterCircleSE(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.RadialGaugeQuarterCircleSE", 32, size);

            public static StiScaleImage RadialGaugeQuarterCircleSW(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.RadialGaugeQuarterCircleSW", 32, size);

            public static StiScaleImage RadialGaugeRangeList(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.RadialGaugeRangeList", 32, size);

            public static StiScaleImage Spedometer1(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.Spedometer1", 32, size);

            public static StiScaleImage Spedometer2(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.Spedometer2", 32, size);

            public static StiScaleImage VerticalThermometer(StiImageSize size = StiImageSize.Small) => GetImage("GaugeSamples.VerticalThermometer", 32, size);
        }

        public static partial class Guid
        {
            public static StiScaleImage NewCulture(StiImageSize size = StiImageSize.Small) => GetImage("Guid.NewCulture", 16, size);
        }

        public static partial class Layout
        {
            public static StiScaleImage AlignToGrid(StiImageSize size = StiImageSize.Small) => GetImage("Layout.AlignToGrid", 16, size);

            public static StiScaleImage BringToFront(StiImageSize size = StiImageSize.Small) => GetImage("Layout.BringToFront", 16, size);

            public static StiScaleImage CenterHorizontally(StiImageSize size = StiImageSize.Small) => GetImage("Layout.CenterHorizontally", 16, size);

            public static StiScaleImage CenterVertically(StiImageSize size = StiImageSize.Small) => GetImage("Layout.CenterVertically", 16, size);

            public static StiScaleImage Columns(StiImageSize size = StiImageSize.Small) => GetImage("Layout.Columns", 16, size);

            public static StiScaleImage ColumnsOne(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ColumnsOne", 16, size);

            public static StiScaleImage ColumnsThree(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ColumnsThree", 16, size);

            public static StiScaleImage ColumnsTwo(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ColumnsTwo", 16, size);

            public static StiScaleImage ContentAlignBottom(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ContentAlignBottom", 16, size);

            public static StiScaleImage ContentAlignCenter(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ContentAlignCenter", 16, size);

            public static StiScaleImage ContentAlignLeft(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ContentAlignLeft", 16, size);

            public static StiScaleImage ContentAlignMiddle(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ContentAlignMiddle", 16, size);

            public static StiScaleImage ContentAlignRight(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ContentAlignRight", 16, size);

            public static StiScaleImage ContentAlignTop(StiImageSize size = StiImageSize.Small) => GetImage("Layout.ContentAlignTop", 16, size);

            public static StiScaleImage Link(StiImageSize size = StiImageSize.Small) => GetImage("Layout.Link", 16, size);

            public static StiScaleImage Lock(StiImageSize size = StiImageSize.Small) => GetImage("Layout.Lock", 16, size);

            public static StiScaleImage MakeHorizontalSpacingEqual(StiImageSize size = StiImageSize.Small) => GetImage("Layout.MakeHorizontalSpacingEqual", 16, size);

            public static StiScaleImage MakeSameHeightAs(StiImageSize size = StiImageSize.Small) => GetImage("Layout.MakeSameHeightAs", 16, size);

            public static StiScaleImage MakeSameSizeAs(StiImageSize size = StiImageSize.Small) => GetImage("Layout.MakeSameSizeAs", 16, size);

            public static StiScaleImage MakeSameWidthAs(StiImageSize size = StiImageSize.Small) => GetImage("Layout.MakeSameWidthAs", 16, size);

            public static StiScaleImage MakeVerticalSpacingEqual(StiImageSize size = StiImageSize.Small) => GetImage("Layout.MakeVerticalSpacingEqual", 16, size);

            public static StiScaleImage Margins(StiImageSize size = StiImageSize.Small) => GetImage("Layout.Margins", 16, size);

            public static StiScaleImage MoveBackward(StiImageSize size = StiImageSize.Small) => GetImage("Layout.MoveBackward", 16, size);

            public static StiScaleImage MoveForward(StiImageSize size = StiImageSize.Small) => GetImage("Layout.MoveForward", 16, size);

            public static StiScaleImage Orientation(StiImageSize size = StiImageSize.Small) => GetImage("Layout.Orientation", 16, size);

            public static StiScaleImage OrientationLandscape(StiImageSize size = StiImageSize.Small) => GetImage("Layout.OrientationLandscape", 16, size);

            public static StiScaleImage OrientationPortrait(StiImageSize size = StiImageSize.Small) => GetImage("Layout.OrientationPortrait", 16, size);

            public static StiScaleImage SendToBack(StiImageSize size = StiImageSize.Small) => GetImage("Layout.SendToBack", 16, size);

            public static StiScaleImage Size(StiImageSize size = StiImageSize.Small) => GetImage("Layout.Size", 16, size);

            public static StiScaleImage Watermark(StiImageSize size = StiImageSize.Small) => GetImage("Layout.Watermark", 16, size);
        }

        public static partial class Panels
        {
            public static StiScaleImage Dictionary(StiImageSize size = StiImageSize.Small) => GetImage("Panels.Dictionary", 16, size);

            public static StiScaleImage Properties(StiImageSize size = StiImageSize.Small) => GetImage("Panels.Properties", 16, size);

            public static StiScaleImage ReportTree(StiImageSize size = StiImageSize.Small) => GetImage("Panels.ReportTree", 16, size);
        }

        public static partial class PropertyGrid
        {
            public static StiScaleImage CapStyleArrow(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.CapStyleArrow", 16, size);

            public static StiScaleImage CapStyleDiamond(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.CapStyleDiamond", 16, size);

            public static StiScaleImage CapStyleNone(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.CapStyleNone", 16, size);

            public static StiScaleImage CapStyleOpen(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.CapStyleOpen", 16, size);

            public static StiScaleImage CapStyleOval(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.CapStyleOval", 16, size);

            public static StiScaleImage CapStyleSquare(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.CapStyleSquare", 16, size);

            public static StiScaleImage CapStyleStealth(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.CapStyleStealth", 16, size);

            public static StiScaleImage Dash(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.Dash", 16, size);

            public static StiScaleImage DashDot(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.DashDot", 16, size);

            public static StiScaleImage DashDotDot(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.DashDotDot", 16, size);

            public static StiScaleImage Dot(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.Dot", 16, size);

            public static StiScaleImage Double(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.Double", 16, size);

            public static StiScaleImage Events(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.Events", 16, size);

            public static StiScaleImage ExpressionTab(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.ExpressionTab", 16, size);

            public static StiScaleImage MarginsBottom(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.MarginsBottom", 16, size);

            public static StiScaleImage MarginsLeft(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.MarginsLeft", 16, size);

            public static StiScaleImage MarginsRight(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.MarginsRight", 16, size);

            public static StiScaleImage MarginsTop(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.MarginsTop", 16, size);

            public static StiScaleImage None(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.None", 16, size);

            public static StiScaleImage Properties(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.Properties", 16, size);

            public static StiScaleImage Solid(StiImageSize size = StiImageSize.Small) => GetImage("PropertyGrid.Solid", 16, size);
        }

        public static partial class QuickButtons
        {
            public static StiScaleImage Band(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.Band", 16, size);

            public static StiScaleImage BandPressed(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.BandPressed", 16, size);

            public static StiScaleImage DataSource(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.DataSource", 16, size);

            public static StiScaleImage DataSourcePressed(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.DataSourcePressed", 16, size);

            public static StiScaleImage Image(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.Image", 16, size);

            public static StiScaleImage ImagePressed(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.ImagePressed", 16, size);

            public static StiScaleImage MasterComponent(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.MasterComponent", 16, size);

            public static StiScaleImage MasterComponentPressed(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.MasterComponentPressed", 16, size);

            public static StiScaleImage Relation(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.Relation", 16, size);

            public static StiScaleImage RelationPressed(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.RelationPressed", 16, size);

            public static StiScaleImage SelectAll(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.SelectAll", 16, size);

            public static StiScaleImage SelectAllPressed(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.SelectAllPressed", 16, size);

            public static StiScaleImage Text(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.Text", 16, size);

            public static StiScaleImage TextPressed(StiImageSize size = StiImageSize.Small) => GetImage("QuickButtons.TextPressed", 16, size);
        }

        public static partial class Resource16
        {
            public static StiScaleImage ResourceCsv(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceCsv", 16, size);

            public static StiScaleImage ResourceDbf(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceDbf", 16, size);

            public static StiScaleImage ResourceExcel(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceExcel", 16, size);

            public static StiScaleImage ResourceFontEot(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceFontEot", 16, size);

            public static StiScaleImage ResourceFontOtf(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceFontOtf", 16, size);

            public static StiScaleImage ResourceFontTtc(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceFontTtc", 16, size);

            public static StiScaleImage ResourceFontTtf(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceFontTtf", 16, size);

            public static StiScaleImage ResourceFontWoff(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceFontWoff", 16, size);

            public static StiScaleImage ResourceGis(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceGis", 16, size);

            public static StiScaleImage ResourceImage(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceImage", 16, size);

            public static StiScaleImage ResourceJson(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceJson", 16, size);

            public static StiScaleImage ResourceMap(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceMap", 16, size);

            public static StiScaleImage ResourcePdf(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourcePdf", 16, size);

            public static StiScaleImage ResourceReport(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceReport", 16, size);

            public static StiScaleImage ResourceReportSnapshot(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceReportSnapshot", 16, size);

            public static StiScaleImage ResourceRtf(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceRtf", 16, size);

            public static StiScaleImage ResourceTxt(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceTxt", 16, size);

            public static StiScaleImage ResourceWord(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceWord", 16, size);

            public static StiScaleImage ResourceXml(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceXml", 16, size);

            public static StiScaleImage ResourceXsd(StiImageSize size = StiImageSize.Small) => GetImage("Resource16.ResourceXsd", 16, size);

            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Resource16." + name, 16, size);
        }

        public static partial class Resource32
        {
            public static StiScaleImage ResourceCsv(StiImageSize size = StiImageSize.Small) => GetImage("Resource32.ResourceCsv", 32, size);

            public static StiScaleImage ResourceDbf(StiImageSize size = StiImageSize.Small) => GetImage("Resource32.ResourceDbf", 32, size);

            public static StiScaleImage ResourceExcel(StiImageSize size = StiImageSize.Small) => GetImage("Resource32.ResourceExcel", 32, size);

            public static StiScaleImage ResourceGis(StiImageSize size = StiImageSize.Small) => GetImage("Resource32.ResourceGis", 32, size);

            public static StiScaleImage ResourceJson(StiImageSize size = StiImageSize.Small) => GetImage("Resource32.ResourceJson", 32, size);

            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Resource32." + name, 32, size);
        }

        public static partial class Ribbon22
        {
            public static StiScaleImage AddAPlace(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.AddAPlace", 22, size);

            public static StiScaleImage Browse(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Browse", 22, size);

            public static StiScaleImage BrowseSmall(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.BrowseSmall", 22, size);

            public static StiScaleImage File(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.File", 22, size);

            public static StiScaleImage Folder(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Folder", 22, size);

            public static StiScaleImage FolderSmall(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.FolderSmall", 22, size);

            public static StiScaleImage Import(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Import", 22, size);

            public static StiScaleImage LevelUp(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.LevelUp", 22, size);

            public static StiScaleImage Pinned(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Pinned", 22, size);

            public static StiScaleImage Recent(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Recent", 22, size);

            public static StiScaleImage Search(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Search", 22, size);

            public static StiScaleImage Sort(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Sort", 22, size);

            public static StiScaleImage ThisPC(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.ThisPC", 22, size);

            public static StiScaleImage Unpinned(StiImageSize size = StiImageSize.Small) => GetImage("Ribbon22.Unpinned", 22, size);
        }

        public static partial class Styles
        {
            public static StiScaleImage Bottom(StiImageSize size = StiImageSize.Small) => GetImage("Styles.Bottom", 32, size);

            public static StiScaleImage BottomCenter(StiImageSize size = StiImageSize.Small) => GetImage("Styles.BottomCenter", 32, size);

            public static StiScaleImage BottomLeft(StiImageSize size = StiImageSize.Small) => GetImage("Styles.BottomLeft", 32, size);

            public static StiScaleImage BottomRight(StiImageSize size = StiImageSize.Small) => GetImage("Styles.BottomRight", 32, size);

            public static StiScaleImage CenterHorizontal(StiImageSize size = StiImageSize.Small) => GetImage("Styles.CenterHorizontal", 32, size);

            public static StiScaleImage CenterVertical(StiImageSize size = StiImageSize.Small) => GetImage("Styles.CenterVertical", 32, size);

            public static StiScaleImage Left(StiImageSize size = StiImageSize.Small) => GetImage("Styles.Left", 32, size);

            public static StiScaleImage MiddleCenter(StiImageSize size = StiImageSize.Small) => GetImage("Styles.MiddleCenter", 32, size);

            public static StiScaleImage MiddleLeft(StiImageSize size = StiImageSize.Small) => GetImage("Styles.MiddleLeft", 32, size);

            public static StiScaleImage MiddleRight(StiImageSize size = StiImageSize.Small) => GetImage("Styles.MiddleRight", 32, size);

            public static StiScaleImage Right(StiImageSize size = StiImageSize.Small) => GetImage("Styles.Right", 32, size);

            public static StiScaleImage Style(StiImageSize size = StiImageSize.Small) => GetImage("Styles.Style", 32, size);

            public static StiScaleImage StyleAdd(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleAdd", 32, size);

            public static StiScaleImage StyleChart(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleChart", 32, size);

            public static StiScaleImage StyleCrossTab(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleCrossTab", 32, size);

            public static StiScaleImage StyleDialog(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleDialog", 32, size);

            public static StiScaleImage StyleDuplicate(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleDuplicate", 32, size);

            public static StiScaleImage StyleGauge(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleGauge", 32, size);

            public static StiScaleImage StyleGet(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleGet", 32, size);

            public static StiScaleImage StyleIndicator(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleIndicator", 32, size);

            public static StiScaleImage StyleMap(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleMap", 32, size);

            public static StiScaleImage StyleProgress(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleProgress", 32, size);

            public static StiScaleImage StyleTable(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StyleTable", 32, size);

            public static StiScaleImage StylesCreate(StiImageSize size = StiImageSize.Small) => GetImage("Styles.StylesCreate", 32, size);

            public static StiScaleImage Top(StiImageSize size = StiImageSize.Small) => GetImage("Styles.Top", 32, size);

            public static StiScaleImage TopCenter(StiImageSize size = StiImageSize.Small) => GetImage("Styles.TopCenter", 32, size);

            public static StiScaleImage TopLeft(StiImageSize size = StiImageSize.Small) => GetImage("Styles.TopLeft", 32, size);

            public static StiScaleImage TopRight(StiImageSize size = StiImageSize.Small) => GetImage("Styles.TopRight", 32, size);
        }

        public static partial class SystemVariables16
        {
            public static StiScaleImage SystemVariable(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariable", 16, size);

            public static StiScaleImage SystemVariableColumn(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableColumn", 16, size);

            public static StiScaleImage SystemVariableGroupLine(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableGroupLine", 16, size);

            public static StiScaleImage SystemVariableIsFirstPage(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableIsFirstPage", 16, size);

            public static StiScaleImage SystemVariableIsFirstPageThrough(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableIsFirstPageThrough", 16, size);

            public static StiScaleImage SystemVariableIsLastPage(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableIsLastPage", 16, size);

            public static StiScaleImage SystemVariableIsLastPageThrough(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableIsLastPageThrough", 16, size);

            public static StiScaleImage SystemVariableLine(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableLine", 16, size);

            public static StiScaleImage SystemVariableLineABC(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableLineABC", 16, size);

            public static StiScaleImage SystemVariableLineRoman(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableLineRoman", 16, size);

            public static StiScaleImage SystemVariableLineThrough(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableLineThrough", 16, size);

            public static StiScaleImage SystemVariablePageNofM(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariablePageNofM", 16, size);

            public static StiScaleImage SystemVariablePageNofMThrough(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariablePageNofMThrough", 16, size);

            public static StiScaleImage SystemVariablePageNumber(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariablePageNumber", 16, size);

            public static StiScaleImage SystemVariablePageNumberThrough(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariablePageNumberThrough", 16, size);

            public static StiScaleImage SystemVariableReportAlias(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableReportAlias", 16, size);

            public static StiScaleImage SystemVariableReportAuthor(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableReportAuthor", 16, size);

            public static StiScaleImage SystemVariableReportChanged(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableReportChanged", 16, size);

            public static StiScaleImage SystemVariableReportCreated(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableReportCreated", 16, size);

            public static StiScaleImage SystemVariableReportDescription(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableReportDescription", 16, size);

            public static StiScaleImage SystemVariableReportName(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableReportName", 16, size);

            public static StiScaleImage SystemVariableTime(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableTime", 16, size);

            public static StiScaleImage SystemVariableToday(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableToday", 16, size);

            public static StiScaleImage SystemVariableTotalPageCount(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableTotalPageCount", 16, size);

            public static StiScaleImage SystemVariableTotalPageCountThrough(StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16.SystemVariableTotalPageCountThrough", 16, size);

            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("SystemVariables16." + name, 16, size);
        }

        public static partial class Tasks
        {
            public static StiScaleImage ChartCommon(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartCommon", 16, size);

            public static StiScaleImage ChartConditions(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartConditions", 16, size);

            public static StiScaleImage ChartConstantLines(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartConstantLines", 16, size);

            public static StiScaleImage ChartGridLinesHorizontal(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartGridLinesHorizontal", 16, size);

            public static StiScaleImage ChartGridLinesHorizontalRight(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartGridLinesHorizontalRight", 16, size);

            public static StiScaleImage ChartGridLinesVertical(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartGridLinesVertical", 16, size);

            public static StiScaleImage ChartInterlacingHorizontal(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartInterlacingHorizontal", 16, size);

            public static StiScaleImage ChartInterlacingVertical(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartInterlacingVertical", 16, size);

            public static StiScaleImage ChartLegend(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartLegend", 16, size);

            public static StiScaleImage ChartRadarGridLinesHorizontal(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartRadarGridLinesHorizontal", 16, size);

            public static StiScaleImage ChartRadarGridLinesVertical(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartRadarGridLinesVertical", 16, size);

            public static StiScaleImage ChartRadarXAxis(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartRadarXAxis", 16, size);

            public static StiScaleImage ChartRadarYAxis(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartRadarYAxis", 16, size);

            public static StiScaleImage ChartSeriesLabelsCommon(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartSeriesLabelsCommon", 16, size);

            public static StiScaleImage ChartStrips(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartStrips", 16, size);

            public static StiScaleImage ChartTable(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartTable", 16, size);

            public static StiScaleImage ChartTitle(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartTitle", 16, size);

            public static StiScaleImage ChartXAxis(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartXAxis", 16, size);

            public static StiScaleImage ChartXTopAxis(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartXTopAxis", 16, size);

            public static StiScaleImage ChartYAxis(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartYAxis", 16, size);

            public static StiScaleImage ChartYRightAxis(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ChartYRightAxis", 16, size);

            public static StiScaleImage CrossTabDataRelation(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.CrossTabDataRelation", 16, size);

            public static StiScaleImage CrossTabDataSource(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.CrossTabDataSource", 16, size);

            public static StiScaleImage CrossTabFilters(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.CrossTabFilters", 16, size);

            public static StiScaleImage CrossTabSort(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.CrossTabSort", 16, size);

            public static StiScaleImage Dashboard(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.Dashboard", 16, size);

            public static StiScaleImage DataDataSource(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.DataDataSource", 16, size);

            public static StiScaleImage DataFilters(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.DataFilters", 16, size);

            public static StiScaleImage DataGroups(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.DataGroups", 16, size);

            public static StiScaleImage DataMasterComponent(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.DataMasterComponent", 16, size);

            public static StiScaleImage DataRelation(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.DataRelation", 16, size);

            public static StiScaleImage DataSort(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.DataSort", 16, size);

            public static StiScaleImage DataSummary(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.DataSummary", 16, size);

            public static StiScaleImage GroupDataColumn(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.GroupDataColumn", 16, size);

            public static StiScaleImage GroupExpression(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.GroupExpression", 16, size);

            public static StiScaleImage GroupSummary(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.GroupSummary", 16, size);

            public static StiScaleImage ImageDataColumn(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ImageDataColumn", 16, size);

            public static StiScaleImage ImageExpression(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ImageExpression", 16, size);

            public static StiScaleImage ImageFile(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ImageFile", 16, size);

            public static StiScaleImage ImageHyperlink(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ImageHyperlink", 16, size);

            public static StiScaleImage ImageIcon(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ImageIcon", 16, size);

            public static StiScaleImage ImageImage(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ImageImage", 16, size);

            public static StiScaleImage InteractionCommon(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.InteractionCommon", 16, size);

            public static StiScaleImage InteractionDrillDown(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.InteractionDrillDown", 16, size);

            public static StiScaleImage InteractionDrillDownParameters(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.InteractionDrillDownParameters", 16, size);

            public static StiScaleImage InteractionSort(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.InteractionSort", 16, size);

            public static StiScaleImage MapChoropleth(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.MapChoropleth", 16, size);

            public static StiScaleImage MapOnline(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.MapOnline", 16, size);

            public static StiScaleImage PageOptionColumns(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.PageOptionColumns", 16, size);

            public static StiScaleImage PageOptionPaper(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.PageOptionPaper", 16, size);

            public static StiScaleImage PageOptionWatermark(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.PageOptionWatermark", 16, size);

            public static StiScaleImage ParametersExpression(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ParametersExpression", 16, size);

            public static StiScaleImage ParametersVariable(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.ParametersVariable", 16, size);

            public static StiScaleImage Report(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.Report", 16, size);

            public static StiScaleImage VirtualSource(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.VirtualSource", 16, size);

            public static StiScaleImage VirtualSourceFilter(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.VirtualSourceFilter", 16, size);

            public static StiScaleImage VirtualSourceGroup(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.VirtualSourceGroup", 16, size);

            public static StiScaleImage VirtualSourceSort(StiImageSize size = StiImageSize.Small) => GetImage("Tasks.VirtualSourceSort", 16, size);
        }

        public static partial class TextFormat16
        {
            public static StiScaleImage Format(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.Format", 16, size);

            public static StiScaleImage FormatBoolean(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.FormatBoolean", 16, size);

            public static StiScaleImage FormatCurrency(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.FormatCurrency", 16, size);

            public static StiScaleImage FormatDate(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.FormatDate", 16, size);

            public static StiScaleImage FormatGeneral(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.FormatGeneral", 16, size);

            public static StiScaleImage FormatNumber(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.FormatNumber", 16, size);

            public static StiScaleImage FormatPercentage(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.FormatPercentage", 16, size);

            public static StiScaleImage FormatTime(StiImageSize size = StiImageSize.Small) => GetImage("TextFormat16.FormatTime", 16, size);
        }

        public static partial class Toolbox16
        {
            public static StiScaleImage ToolBox(StiImageSize size = StiImageSize.Small) => GetImage("Toolbox16.ToolBox", 16, size);

            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Toolbox16." + name, 16, size);
        }

        public static partial class Wizards
        {
            public static StiScaleImage BlankDashboard(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.BlankDashboard", 32, size);

            public static StiScaleImage BlankReport(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.BlankReport", 32, size);

            public static StiScaleImage HighlightComponentAddContentLeft(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.HighlightComponentAddContentLeft", 32, size);

            public static StiScaleImage HighlightComponentAddContentNewLine(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.HighlightComponentAddContentNewLine", 32, size);

            public static StiScaleImage HighlightComponentAddContentRight(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.HighlightComponentAddContentRight", 32, size);

            public static StiScaleImage HighlightComponentReplaceContent(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.HighlightComponentReplaceContent", 32, size);

            public static StiScaleImage LabelReport(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.LabelReport", 32, size);

            public static StiScaleImage MasterDetailReport(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.MasterDetailReport", 32, size);

            public static StiScaleImage StandardReport(StiImageSize size = StiImageSize.Small) => GetImage("Wizards.StandardReport", 32, size);
        }

        public static partial class BarCode
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("BarCode." + name, 16, size);
        }

        public static partial class Chart16
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Chart16." + name, 16, size);
        }

        public static partial class IconSets
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("IconSets." + name, 16, size);
        }

        public static partial class Map
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Map." + name, 16, size);
        }

        public static partial class MathAlphabets
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("MathAlphabets." + name, 16, size);
        }

        public static partial class MathArrows
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("MathArrows." + name, 16, size);
        }

        public static partial class MathBasic
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("MathBasic." + name, 16, size);
        }

        public static partial class MathFormula
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("MathFormula." + name, 16, size);
        }

        public static partial class MathFunctions
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("MathFunctions." + name, 16, size);
        }

        public static partial class MathMaths
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("MathMaths." + name, 16, size);
        }

        public static partial class MathOperators
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("MathOperators." + name, 16, size);
        }

        public static partial class Toolbox32
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Small) => GetImage("Toolbox32." + name, 32, size);
        }
    }
}
