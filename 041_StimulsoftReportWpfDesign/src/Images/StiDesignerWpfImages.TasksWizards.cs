/*
 * Supplies named accessors for designer images in three groups: task panels, viewer page
 * navigation and report wizards. Each method forwards a literal "Group.Name" key and one or two
 * numbers to GetImage, which belongs to the enclosing StiDesignerWpfImages partial class. Tasks
 * methods pass 16 plus the caller's optional size, Viewer methods pass 20, and Wizards methods
 * pass either 32 or a fixed pair of numbers. Viewer and Wizards methods take no size argument.
 * None of these methods holds state, so they can be called in any order.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        public static partial class Tasks
        {
            /// <summary>
            /// When the caller omits size, default(StiImageSize) is passed through to GetImage
            /// unchanged, as in every Tasks accessor.
            /// </summary>
            public static StiScaleImage PageOptionColumns(StiImageSize size = default(StiImageSize))
            {
                // The key is a string literal that does not depend on the method name, so renaming
                // a method leaves its lookup key as it was.
                return GetImage("Tasks.PageOptionColumns", 16, size);
            }

            public static StiScaleImage PageOptionPaper(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.PageOptionPaper", 16, size);
            }

            public static StiScaleImage PageOptionWatermark(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.PageOptionWatermark", 16, size);
            }

            /// <summary>
            /// Inside Tasks, the simple name Report binds to this method rather than to the
            /// Stimulsoft.Report namespace, so any code added to this class must fully qualify that
            /// namespace.
            /// </summary>
            public static StiScaleImage Report(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.Report", 16, size);
            }

            public static StiScaleImage ReportOptionDescription(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.ReportOptionDescription", 16, size);
            }

            public static StiScaleImage ReportOptionMain(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.ReportOptionMain", 16, size);
            }

            /// <summary>
            /// The RichText accessors follow the same pattern, each with its own
            /// "Tasks.RichText..." key and the value 16.
            /// </summary>
            public static StiScaleImage RichTextDataColumn(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.RichTextDataColumn", 16, size);
            }

            public static StiScaleImage RichTextFile(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.RichTextFile", 16, size);
            }

            public static StiScaleImage RichTextHyperlink(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.RichTextHyperlink", 16, size);
            }

            public static StiScaleImage RichTextExpression(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.RichTextExpression", 16, size);
            }

            /// <summary>
            /// SubReport keys follow the same naming scheme: the literal "Tasks." followed by the
            /// method name.
            /// </summary>
            public static StiScaleImage SubReportFile(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.SubReportFile", 16, size);
            }

            public static StiScaleImage SubReportHyperlink(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.SubReportHyperlink", 16, size);
            }

            public static StiScaleImage SubReportPage(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.SubReportPage", 16, size);
            }

            public static StiScaleImage SubReportParameters(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.SubReportParameters", 16, size);
            }

            /// <summary>
            /// The Text accessors close the Tasks group, and all of them pass 16 together with the
            /// caller's size.
            /// </summary>
            public static StiScaleImage TextDataColumn(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.TextDataColumn", 16, size);
            }

            public static StiScaleImage TextExpression(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.TextExpression", 16, size);
            }

            public static StiScaleImage TextSummary(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.TextSummary", 16, size);
            }

            public static StiScaleImage TextSystemVariable(StiImageSize size = default(StiImageSize))
            {
                return GetImage("Tasks.TextSystemVariable", 16, size);
            }
        }

        /// <summary>
        /// Unlike Tasks, these accessors take no size parameter, so every call uses GetImage's
        /// two-argument form with the fixed value 20.
        /// </summary>
        public static class Viewer
        {
            public static StiScaleImage PageFirst()
            {
                return GetImage("Viewer.PageFirst", 20);
            }

            public static StiScaleImage PageLast()
            {
                return GetImage("Viewer.PageLast", 20);
            }

            public static StiScaleImage PageNext()
            {
                return GetImage("Viewer.PageNext", 20);
            }

            public static StiScaleImage PagePrevious()
            {
                return GetImage("Viewer.PagePrevious", 20);
            }
        }

        public static class Wizards
        {
            /// <summary>
            /// The BigReport accessors use the two-argument form with 32, the same as the Highlight
            /// accessors below.
            /// </summary>
            public static StiScaleImage BigReport()
            {
                return GetImage("Wizards.BigReport", 32);
            }

            public static StiScaleImage BigReportBlank()
            {
                return GetImage("Wizards.BigReportBlank", 32);
            }

            public static StiScaleImage BigReportWizard()
            {
                return GetImage("Wizards.BigReportWizard", 32);
            }

            public static StiScaleImage BigReportTemplate()
            {
                return GetImage("Wizards.BigReportTemplate", 32);
            }

            public static StiScaleImage BigReportOpen()
            {
                return GetImage("Wizards.BigReportOpen", 32);
            }

            /// <summary>
            /// ChartReport passes a pair of numbers instead of one. CrossTabReport's pair, 144 and
            /// 203, is exactly half of this 288 and 406.
            /// </summary>
            public static StiScaleImage ChartReport()
            {
                return GetImage("Wizards.ChartReport", 288, 406);
            }

            public static StiScaleImage CrossTabReport()
            {
                return GetImage("Wizards.CrossTabReport", 144, 203);
            }

            /// <summary>
            /// BlankDashboard's pair has the larger number first, 520 then 288, which is the
            /// reverse of the report preview pairs around it.
            /// </summary>
            public static StiScaleImage BlankDashboard()
            {
                return GetImage("Wizards.BlankDashboard", 520, 288);
            }

            /// <summary>
            /// BlankReport, LabelReport, MasterDetailReport and StandardReport all pass the same
            /// pair, 140 and 200, so changing one and not the others makes this group inconsistent.
            /// </summary>
            public static StiScaleImage BlankReport()
            {
                return GetImage("Wizards.BlankReport", 140, 200);
            }

            public static StiScaleImage LabelReport()
            {
                return GetImage("Wizards.LabelReport", 140, 200);
            }

            public static StiScaleImage MasterDetailReport()
            {
                return GetImage("Wizards.MasterDetailReport", 140, 200);
            }

            public static StiScaleImage StandardReport()
            {
                return GetImage("Wizards.StandardReport", 140, 200);
            }

            /// <summary>
            /// The four Highlight accessors pass only 32, so they share one form with the BigReport
            /// accessors.
            /// </summary>
            public static StiScaleImage HighlightComponentAddContentLeft()
            {
                return GetImage("Wizards.HighlightComponentAddContentLeft", 32);
            }

            public static StiScaleImage HighlightComponentAddContentNewLine()
            {
                return GetImage("Wizards.HighlightComponentAddContentNewLine", 32);
            }

            public static StiScaleImage HighlightComponentAddContentRight()
            {
                return GetImage("Wizards.HighlightComponentAddContentRight", 32);
            }

            public static StiScaleImage HighlightComponentReplaceContent()
            {
                return GetImage("Wizards.HighlightComponentReplaceContent", 32);
            }

            /// <summary>
            /// PlacementLeft and PlacementRight both pass the pair 32 and 20, and they differ only
            /// in their key.
            /// </summary>
            public static StiScaleImage PlacementLeft()
            {
                return GetImage("Wizards.PlacementLeft", 32, 20);
            }

            public static StiScaleImage PlacementRight()
            {
                return GetImage("Wizards.PlacementRight", 32, 20);
            }
        }
    }
}
