using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Images;

public static partial class StiReportDesignImages
{
	#region Tasks

	public static partial class Tasks
	{
        /// <summary>
        /// Get the image, Tasks.Dashboard.
        /// </summary>
        public static Image Dashboard(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // The key is the literal string "Tasks.Dashboard", written as the nested class name, a
            // dot and the method name. The lookup goes only by this literal, so renaming the
            // method leaves the image unchanged, and editing the string changes which image comes
            // back. Every accessor in this file follows the same pattern, and a new one must spell
            // its key exactly as the shared lookup stores it.
            return StiReportDesignImages.GetImage("Tasks.Dashboard", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DashboardImage.
        /// </summary>
        public static Image DashboardImage(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // Size and allowCache are passed on unchanged, so this accessor does no sizing or
            // caching of its own. Callers that leave size out pass StiImageSize.Auto, and GetImage
            // decides how Auto becomes an actual size.
            return StiReportDesignImages.GetImage("Tasks.DashboardImage", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DashboardText.
        /// </summary>
        public static Image DashboardText(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // When allowCache is true, the returned Image may be an instance held in the shared
            // cache and handed to other callers too. Disposing or changing it could then affect
            // every other holder of that same instance.
            return StiReportDesignImages.GetImage("Tasks.DashboardText", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DashboardWeave.
        /// </summary>
        public static Image DashboardWeave(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // Each accessor works out its key on its own, so two accessors never share a key by
            // accident. A copied accessor whose string is not updated would quietly return the
            // image of the method it was copied from.
            return StiReportDesignImages.GetImage("Tasks.DashboardWeave", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DataDataSource.
        /// </summary>
        public static Image DataDataSource(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DataDataSource", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DataFilters.
        /// </summary>
        public static Image DataFilters(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DataFilters", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DataGroups.
        /// </summary>
        public static Image DataGroups(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DataGroups", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DataMasterComponent.
        /// </summary>
        public static Image DataMasterComponent(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DataMasterComponent", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DataRelation.
        /// </summary>
        public static Image DataRelation(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DataRelation", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DataSummary.
        /// </summary>
        public static Image DataSummary(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DataSummary", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DataSort.
        /// </summary>
        public static Image DataSort(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DataSort", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DesignerOptionAutoSave.
        /// </summary>
        public static Image DesignerOptionAutoSave(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DesignerOptionAutoSave", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DesignerOptionGrid.
        /// </summary>
        public static Image DesignerOptionGrid(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DesignerOptionGrid", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DesignerOptionMain.
        /// </summary>
        public static Image DesignerOptionMain(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DesignerOptionMain", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DesignerOptionQuickInfo.
        /// </summary>
        public static Image DesignerOptionQuickInfo(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.DesignerOptionQuickInfo", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.DesignerOptionsGui.
        /// </summary>
        public static Image DesignerOptionsGui(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // This key uses "DesignerOptionsGui", with "Options", while the keys around it use
            // "DesignerOption". The string has to match the stored name character for character,
            // so it must not be brought into line with its neighbours.
            return StiReportDesignImages.GetImage("Tasks.DesignerOptionsGui", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.GroupDataColumn.
        /// </summary>
        public static Image GroupDataColumn(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.GroupDataColumn", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.GroupExpression.
        /// </summary>
        public static Image GroupExpression(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.GroupExpression", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.GroupSummary.
        /// </summary>
        public static Image GroupSummary(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.GroupSummary", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ImageDataColumn.
        /// </summary>
        public static Image ImageDataColumn(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ImageDataColumn", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ImageExpression.
        /// </summary>
        public static Image ImageExpression(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ImageExpression", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ImageFile.
        /// </summary>
        public static Image ImageFile(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ImageFile", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ImageHyperlink.
        /// </summary>
        public static Image ImageHyperlink(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ImageHyperlink", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ImageIcon.
        /// </summary>
        public static Image ImageIcon(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ImageIcon", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ImageImage.
        /// </summary>
        public static Image ImageImage(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ImageImage", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.InteractionCommon.
        /// </summary>
        public static Image InteractionCommon(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.InteractionCommon", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.InteractionDrillDown.
        /// </summary>
        public static Image InteractionDrillDown(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.InteractionDrillDown", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.InteractionDrillDownParameters.
        /// </summary>
        public static Image InteractionDrillDownParameters(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // "Tasks.InteractionDrillDownParameters" starts with the same text as
            // "Tasks.InteractionDrillDown", but it is a separate full key and returns its own
            // image.
            return StiReportDesignImages.GetImage("Tasks.InteractionDrillDownParameters", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.InteractionSort.
        /// </summary>
        public static Image InteractionSort(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.InteractionSort", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.MapChoropleth.
        /// </summary>
        public static Image MapChoropleth(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.MapChoropleth", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.MapOnline.
        /// </summary>
        public static Image MapOnline(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.MapOnline", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.PageOptionColumns.
        /// </summary>
        public static Image PageOptionColumns(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.PageOptionColumns", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.PageOptionPaper.
        /// </summary>
        public static Image PageOptionPaper(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.PageOptionPaper", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.PageOptionWatermark.
        /// </summary>
        public static Image PageOptionWatermark(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.PageOptionWatermark", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.Report.
        /// </summary>
        public static Image Report(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.Report", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ReportOptionDescription.
        /// </summary>
        public static Image ReportOptionDescription(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ReportOptionDescription", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.ReportOptionMain.
        /// </summary>
        public static Image ReportOptionMain(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.ReportOptionMain", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.RichTextDataColumn.
        /// </summary>
        public static Image RichTextDataColumn(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.RichTextDataColumn", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.RichTextFile.
        /// </summary>
        public static Image RichTextFile(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.RichTextFile", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.RichTextHyperlink.
        /// </summary>
        public static Image RichTextHyperlink(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.RichTextHyperlink", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.RichTextExpression.
        /// </summary>
        public static Image RichTextExpression(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // The order of declaration has no effect on lookup, so this accessor's place after
            // RichTextHyperlink changes nothing about the result.
            return StiReportDesignImages.GetImage("Tasks.RichTextExpression", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.SubReportFile.
        /// </summary>
        public static Image SubReportFile(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.SubReportFile", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.SubReportHyperlink.
        /// </summary>
        public static Image SubReportHyperlink(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.SubReportHyperlink", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.SubReportPage.
        /// </summary>
        public static Image SubReportPage(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.SubReportPage", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.SubReportParameters.
        /// </summary>
        public static Image SubReportParameters(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.SubReportParameters", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.TextDataColumn.
        /// </summary>
        public static Image TextDataColumn(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.TextDataColumn", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.TextExpression.
        /// </summary>
        public static Image TextExpression(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.TextExpression", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.TextSummary.
        /// </summary>
        public static Image TextSummary(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.TextSummary", size, allowCache);
        }
        /// <summary>
        /// Get the image, Tasks.TextSystemVariable.
        /// </summary>
        public static Image TextSystemVariable(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Tasks.TextSystemVariable", size, allowCache);
        }
    }
	#endregion

	#region Wizard

	/// <summary>
	/// Wizard is declared without partial, unlike Tasks and Condition. All of its members must
	/// therefore sit in this one declaration, and adding Wizard accessors from another declaration
	/// needs partial added here first.
	/// </summary>
	public static class Wizard
	{
        /// <summary>
        /// Get the image, Wizard.BlankDashboardBig.
        /// </summary>
        public static Image BlankDashboardBig(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // "Big" is part of the key, not something the size argument produces.
            // BlankDashboardBig and BlankDashboard are separate keys with separate images, and the
            // caller picks one by choosing the method.
            return StiReportDesignImages.GetImage("Wizard.BlankDashboardBig", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.BlankFormBig.
        /// </summary>
        public static Image BlankFormBig(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.BlankFormBig", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.BlankReportBig.
        /// </summary>
        public static Image BlankReportBig(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // Passing a larger StiImageSize to BlankReport does not give back
            // "Wizard.BlankReportBig". Only this accessor reaches that key.
            return StiReportDesignImages.GetImage("Wizard.BlankReportBig", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.BlankScreenBig.
        /// </summary>
        public static Image BlankScreenBig(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.BlankScreenBig", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.BlankReport.
        /// </summary>
        public static Image BlankReport(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // "Wizard.BlankReport" is the counterpart of "Wizard.BlankReportBig" without the
            // suffix. Both are looked up on their own, so either can be resized through size
            // without touching the other.
            return StiReportDesignImages.GetImage("Wizard.BlankReport", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.BlankDashboard.
        /// </summary>
        public static Image BlankDashboard(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.BlankDashboard", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.UsingReportWizard.
        /// </summary>
        public static Image UsingReportWizard(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.UsingReportWizard", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.FromReportTemplate.
        /// </summary>
        public static Image FromReportTemplate(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.FromReportTemplate", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.OpenExistingFile.
        /// </summary>
        public static Image OpenExistingFile(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.OpenExistingFile", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.ReportTemplate.
        /// </summary>
        public static Image ReportTemplate(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.ReportTemplate", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.LabelFolder.
        /// </summary>
        public static Image LabelFolder(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // LabelFolder and LabelItem are two distinct keys. Whichever of them a caller picks,
            // only the string decides which image is loaded.
            return StiReportDesignImages.GetImage("Wizard.LabelFolder", size, allowCache);
        }
        /// <summary>
        /// Get the image, Wizard.LabelItem.
        /// </summary>
        public static Image LabelItem(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Wizard.LabelItem", size, allowCache);
        }
    }
	#endregion

    #region Condition

    #region Alignment

    public static partial class Condition
    {
        /// <summary>
        /// Get the image, Condition.TopLeft.
        /// </summary>
        public static Image TopLeft(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // The Condition keys take the "Condition." prefix instead of "Tasks." or "Wizard.", so
            // alignment images with the same short names as other groups do not collide in the
            // shared lookup.
            return StiReportDesignImages.GetImage("Condition.TopLeft", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.TopCenter.
        /// </summary>
        public static Image TopCenter(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.TopCenter", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.TopRight.
        /// </summary>
        public static Image TopRight(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.TopRight", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.MiddleLeft.
        /// </summary>
        public static Image MiddleLeft(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.MiddleLeft", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.MiddleCenter.
        /// </summary>
        public static Image MiddleCenter(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // MiddleCenter is the key that combines both axes. CenterHorizontal and CenterVertical
            // below are separate keys with their own images, so one cannot stand in for another.
            return StiReportDesignImages.GetImage("Condition.MiddleCenter", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.MiddleRight.
        /// </summary>
        public static Image MiddleRight(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.MiddleRight", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.BottomLeft.
        /// </summary>
        public static Image BottomLeft(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.BottomLeft", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.BottomCenter.
        /// </summary>
        public static Image BottomCenter(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.BottomCenter", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.BottomRight.
        /// </summary>
        public static Image BottomRight(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.BottomRight", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.Left.
        /// </summary>
        public static Image Left(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // Left, CenterHorizontal and Right carry no vertical part in their keys. They are
            // different entries from MiddleLeft, MiddleCenter and MiddleRight, even where the two
            // groups may look alike.
            return StiReportDesignImages.GetImage("Condition.Left", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.CenterHorizontal.
        /// </summary>
        public static Image CenterHorizontal(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.CenterHorizontal", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.Right.
        /// </summary>
        public static Image Right(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.Right", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.Top.
        /// </summary>
        public static Image Top(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            // "Condition.Top" is a different key from TopLeft, TopCenter and TopRight. Changing
            // one of them has no effect on the others.
            return StiReportDesignImages.GetImage("Condition.Top", size, allowCache);
        }
        /// <summary>
        /// Get the image, Condition.CenterVertical.
        /// </summary>
        public static Image CenterVertical(StiImageSize size = StiImageSize.Auto, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Condition.CenterVertical", size, allowCache);
        }
    }
    #endregion

    #endregion
}
