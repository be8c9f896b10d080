/*
 * Exposes named accessors for the report designer's task, wizard and condition images, grouped
 * into the nested static classes Tasks, Wizard and Condition. Every accessor passes a fixed lookup
 * key, plus its size and allowCache arguments, unchanged to the enclosing class's static GetImage
 * and returns that call's Image. Each key is the nested class name, a dot and the method name, so
 * Wizard.LabelItem() calls GetImage("Wizard.LabelItem", default, true). The accessors keep no
 * state and need no call order.
 */
#region Using

using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region Images

        public static partial class Tasks
        {
            #region Method
            /// <summary>
            /// Tasks is declared partial, so its accessors can be spread over several declarations
            /// of the class; each one shown here uses the "Tasks." prefix. Omitting size passes
            /// default(StiImageSize), and omitting allowCache passes true; GetImage decides what
            /// both mean. For example, Tasks.DesignerOptionAutoSave() becomes
            /// GetImage("Tasks.DesignerOptionAutoSave", default, true).
            /// </summary>
            public static Image DesignerOptionAutoSave(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.DesignerOptionAutoSave", size, allowCache);
            }

            /// <summary>
            /// The lookup depends only on the string literal, not the method name: renaming this
            /// method leaves the key "Tasks.DesignerOptionGrid" unchanged, while editing the
            /// literal changes which image GetImage is asked for.
            /// </summary>
            public static Image DesignerOptionGrid(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.DesignerOptionGrid", size, allowCache);
            }

            public static Image DesignerOptionMain(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.DesignerOptionMain", size, allowCache);
            }

            public static Image DesignerOptionQuickInfo(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.DesignerOptionQuickInfo", size, allowCache);
            }

            /// <summary>
            /// The key keeps the plural "DesignerOptionsGui" while the four accessors above use
            /// "DesignerOption" without the s, so copying a neighbouring key would request a
            /// different name.
            /// </summary>
            public static Image DesignerOptionsGui(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.DesignerOptionsGui", size, allowCache);
            }

            /// <summary>
            /// The three Group accessors differ only in their key suffix (DataColumn, Expression,
            /// Summary); each forwards size and allowCache as given.
            /// </summary>
            public static Image GroupDataColumn(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.GroupDataColumn", size, allowCache);
            }

            public static Image GroupExpression(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.GroupExpression", size, allowCache);
            }

            public static Image GroupSummary(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.GroupSummary", size, allowCache);
            }

            /// <summary>
            /// Six Image accessors follow, one per key suffix; ImageImage's key is
            /// "Tasks.ImageImage", with the word repeated, exactly as the method name is.
            /// </summary>
            public static Image ImageDataColumn(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ImageDataColumn", size, allowCache);
            }

            public static Image ImageExpression(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ImageExpression", size, allowCache);
            }

            public static Image ImageFile(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ImageFile", size, allowCache);
            }

            public static Image ImageHyperlink(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ImageHyperlink", size, allowCache);
            }

            public static Image ImageIcon(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ImageIcon", size, allowCache);
            }

            public static Image ImageImage(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ImageImage", size, allowCache);
            }

            /// <summary>
            /// The four Interaction keys share the "Tasks.Interaction" prefix.
            /// InteractionDrillDownParameters is a separate key, not a variant of
            /// InteractionDrillDown.
            /// </summary>
            public static Image InteractionCommon(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.InteractionCommon", size, allowCache);
            }

            public static Image InteractionDrillDown(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.InteractionDrillDown", size, allowCache);
            }

            public static Image InteractionDrillDownParameters(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.InteractionDrillDownParameters", size, allowCache);
            }

            public static Image InteractionSort(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.InteractionSort", size, allowCache);
            }

            /// <summary>
            /// Calling MapChoropleth(size, false) passes allowCache as false to GetImage together
            /// with the key "Tasks.MapChoropleth".
            /// </summary>
            public static Image MapChoropleth(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.MapChoropleth", size, allowCache);
            }

            public static Image MapOnline(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.MapOnline", size, allowCache);
            }

            /// <summary>
            /// The three PageOption accessors follow the same pattern, keyed
            /// "Tasks.PageOptionColumns", "Tasks.PageOptionPaper" and "Tasks.PageOptionWatermark".
            /// </summary>
            public static Image PageOptionColumns(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.PageOptionColumns", size, allowCache);
            }

            public static Image PageOptionPaper(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.PageOptionPaper", size, allowCache);
            }

            public static Image PageOptionWatermark(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.PageOptionWatermark", size, allowCache);
            }

            /// <summary>
            /// The key "Tasks.Report" is the whole key, not a prefix shared with the ReportOption
            /// keys below.
            /// </summary>
            public static Image Report(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.Report", size, allowCache);
            }

            public static Image ReportOptionDescription(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ReportOptionDescription", size, allowCache);
            }

            public static Image ReportOptionMain(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.ReportOptionMain", size, allowCache);
            }

            /// <summary>
            /// Declaration order has no effect on lookup: RichTextExpression sits after
            /// RichTextHyperlink here, but each accessor resolves only through its own string.
            /// </summary>
            public static Image RichTextDataColumn(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.RichTextDataColumn", size, allowCache);
            }

            public static Image RichTextFile(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.RichTextFile", size, allowCache);
            }

            public static Image RichTextHyperlink(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.RichTextHyperlink", size, allowCache);
            }

            public static Image RichTextExpression(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.RichTextExpression", size, allowCache);
            }

            /// <summary>
            /// The four SubReport accessors are keyed by suffix (File, Hyperlink, Page,
            /// Parameters), so a new variant needs both a new method and a matching key string.
            /// </summary>
            public static Image SubReportFile(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.SubReportFile", size, allowCache);
            }

            public static Image SubReportHyperlink(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.SubReportHyperlink", size, allowCache);
            }

            public static Image SubReportPage(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.SubReportPage", size, allowCache);
            }

            public static Image SubReportParameters(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.SubReportParameters", size, allowCache);
            }

            /// <summary>
            /// The Text accessors close the Tasks group. Like every other accessor, TextDataColumn
            /// returns GetImage's result as is, with no check or change.
            /// </summary>
            public static Image TextDataColumn(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.TextDataColumn", size, allowCache);
            }

            public static Image TextExpression(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.TextExpression", size, allowCache);
            }

            public static Image TextSummary(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.TextSummary", size, allowCache);
            }

            public static Image TextSystemVariable(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Tasks.TextSystemVariable", size, allowCache);
            }

            #endregion
        }

        /// <summary>
        /// Wizard is not declared partial, so all of its accessors are in this one declaration,
        /// each using the "Wizard." key prefix.
        /// </summary>
        public static class Wizard
        {
            #region Method

            /// <summary>
            /// "Big" belongs to the key and is separate from the size argument:
            /// BlankDashboardBig(size) requests "Wizard.BlankDashboardBig" at whatever size the
            /// caller passes.
            /// </summary>
            public static Image BlankDashboardBig(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.BlankDashboardBig", size, allowCache);
            }

            public static Image BlankFormBig(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.BlankFormBig", size, allowCache);
            }

            public static Image BlankReportBig(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.BlankReportBig", size, allowCache);
            }

            public static Image BlankScreenBig(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.BlankScreenBig", size, allowCache);
            }

            /// <summary>
            /// BlankReport and BlankReportBig call GetImage with different keys, so they are two
            /// separate lookups even when given the same size.
            /// </summary>
            public static Image BlankReport(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.BlankReport", size, allowCache);
            }

            /// <summary>
            /// BlankDashboard likewise differs from BlankDashboardBig only by its key string; both
            /// forward size and allowCache unchanged.
            /// </summary>
            public static Image BlankDashboard(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.BlankDashboard", size, allowCache);
            }

            /// <summary>
            /// The three accessors from here on are keyed by a full phrase each:
            /// "Wizard.UsingReportWizard", "Wizard.FromReportTemplate" and
            /// "Wizard.OpenExistingFile".
            /// </summary>
            public static Image UsingReportWizard(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.UsingReportWizard", size, allowCache);
            }

            public static Image FromReportTemplate(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.FromReportTemplate", size, allowCache);
            }

            public static Image OpenExistingFile(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.OpenExistingFile", size, allowCache);
            }

            /// <summary>
            /// "Wizard.ReportTemplate" and "Wizard.FromReportTemplate" are different keys, so each
            /// accessor asks GetImage for its own name.
            /// </summary>
            public static Image ReportTemplate(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.ReportTemplate", size, allowCache);
            }

            /// <summary>
            /// LabelFolder and LabelItem are the only "Wizard.Label" keys and follow the same
            /// forwarding pattern.
            /// </summary>
            public static Image LabelFolder(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.LabelFolder", size, allowCache);
            }

            public static Image LabelItem(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Wizard.LabelItem", size, allowCache);
            }

            #endregion
        }

        /// <summary>
        /// Condition is not declared partial, so all fifteen of its accessors are in this
        /// declaration, each using the "Condition." key prefix.
        /// </summary>
        public static class Condition
        {
            #region Method
            /// <summary>
            /// The first nine keys pair a row word (Top, Middle, Bottom) with a column word (Left,
            /// Center, Right); for example, TopLeft requests "Condition.TopLeft" and BottomRight
            /// requests "Condition.BottomRight".
            /// </summary>
            public static Image TopLeft(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.TopLeft", size, allowCache);
            }

            public static Image TopCenter(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.TopCenter", size, allowCache);
            }

            public static Image TopRight(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.TopRight", size, allowCache);
            }

            public static Image MiddleLeft(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.MiddleLeft", size, allowCache);
            }

            /// <summary>
            /// MiddleCenter is the key that pairs Middle with Center; no other Condition key
            /// repeats that pair.
            /// </summary>
            public static Image MiddleCenter(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.MiddleCenter", size, allowCache);
            }

            public static Image MiddleRight(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.MiddleRight", size, allowCache);
            }

            public static Image BottomLeft(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.BottomLeft", size, allowCache);
            }

            public static Image BottomCenter(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.BottomCenter", size, allowCache);
            }

            public static Image BottomRight(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.BottomRight", size, allowCache);
            }

            /// <summary>
            /// The last six keys name one direction each. Left, CenterHorizontal and Right come
            /// first, then Top, CenterVertical and Bottom.
            /// </summary>
            public static Image Left(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.Left", size, allowCache);
            }

            /// <summary>
            /// "Condition.CenterHorizontal" is separate from "Condition.CenterVertical" and from
            /// "Condition.MiddleCenter", so the three return different lookups.
            /// </summary>
            public static Image CenterHorizontal(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.CenterHorizontal", size, allowCache);
            }

            public static Image Right(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.Right", size, allowCache);
            }

            /// <summary>
            /// Top requests "Condition.Top", which is separate from TopLeft, TopCenter and
            /// TopRight; GetImage is called only with this exact string.
            /// </summary>
            public static Image Top(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.Top", size, allowCache);
            }

            public static Image CenterVertical(StiImageSize size = default, bool allowCache = true)
            {
                return GetImage("Condition.CenterVertical", size, allowCache);
            }

            public static Image Bottom(StiImageSize size = default, bool allowCache = true)
            {
                // As in every accessor here, GetImage's result is returned directly, with no
                // fallback added for this key.
                return GetImage("Condition.Bottom", size, allowCache);
            }

            #endregion
        }

        #endregion
    }
}
