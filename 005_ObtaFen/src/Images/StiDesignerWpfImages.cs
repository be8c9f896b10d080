/*
 * Gives named accessors for the designer's task and wizard images, grouped into nested Tasks and
 * Wizards classes of a partial static class. Each accessor passes a fixed resource key, made of
 * the group name, a dot and the image name, plus fixed numeric arguments to the shared GetImage
 * method, and returns its StiScaleImage. Tasks accessors also forward a size choice that defaults
 * to small, while Wizards accessors take no parameters.
 */
using Stimulsoft.Base;

namespace ObtaFen.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region Classes.Tasks

        public static partial class Tasks
        {
            /// <summary>
            /// Every Tasks accessor passes the same 16 and forwards the caller's size argument,
            /// which defaults to StiImageSize.Small.
            /// </summary>
            public static StiScaleImage ReportOptionDescription(StiImageSize size = StiImageSize.Small)
            {
                // The key is a string literal, so renaming the method does not change which
                // resource it loads; the key must keep the Tasks. prefix to match.
                return GetImage("Tasks.ReportOptionDescription", 16, size);
            }

            public static StiScaleImage ReportOptionMain(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.ReportOptionMain", 16, size);
            }

            //RichText

            public static StiScaleImage RichTextDataColumn(StiImageSize size = StiImageSize.Small)
            {
                // The RichText accessors differ from those above only in their key.
                return GetImage("Tasks.RichTextDataColumn", 16, size);
            }

            public static StiScaleImage RichTextFile(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.RichTextFile", 16, size);
            }

            public static StiScaleImage RichTextHyperlink(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.RichTextHyperlink", 16, size);
            }

            public static StiScaleImage RichTextExpression(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.RichTextExpression", 16, size);
            }

            //SubReport

            public static StiScaleImage SubReportFile(StiImageSize size = StiImageSize.Small)
            {
                // The SubReport accessors use the same 16 and size forwarding; only the key
                // changes.
                return GetImage("Tasks.SubReportFile", 16, size);
            }

            public static StiScaleImage SubReportHyperlink(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.SubReportHyperlink", 16, size);
            }

            public static StiScaleImage SubReportPage(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.SubReportPage", 16, size);
            }

            public static StiScaleImage SubReportParameters(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.SubReportParameters", 16, size);
            }

            //Text

            public static StiScaleImage TextDataColumn(StiImageSize size = StiImageSize.Small)
            {
                // The Text accessors follow the same pattern, with keys that share the Tasks.Text
                // prefix.
                return GetImage("Tasks.TextDataColumn", 16, size);
            }

            public static StiScaleImage TextExpression(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.TextExpression", 16, size);
            }

            public static StiScaleImage TextSummary(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.TextSummary", 16, size);
            }

            public static StiScaleImage TextSystemVariable(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Tasks.TextSystemVariable", 16, size);
            }
        }

        #endregion Classes.Tasks

        #region Classes.Wizards

        public static partial class Wizards
        {
            /// <summary>
            /// Wizard accessors take no size argument; this one passes 520 and 288, while the four
            /// report template images below pass 140 and 200.
            /// </summary>
            public static StiScaleImage BlankDashboard()
            {
                return GetImage("Wizards.BlankDashboard", 520, 288);
            }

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
            /// The four highlight images pass a single 32, while the two placement images below
            /// pass 32 and 20.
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
            /// The key here must match the resource name exactly, because a literal that does not
            /// match is not caught when the code compiles.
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

        #endregion Classes.Wizards
    }
}
