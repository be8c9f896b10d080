/*
 * Exposes designer icons as static accessor methods, grouped into nested classes, that each return
 * a System.Drawing.Image. Every accessor is a one-line forward to a shared helper on
 * StiReportDesignImages. Chart icons go to GetChartImage with a bare chart name, while the Check,
 * Dashboards, Dictionary and Editor icons go to GetImage with a dotted key formed as group, dot,
 * icon name. Each method passes its size and allowCache arguments through unchanged, so those two
 * helpers decide lookup, sizing and any caching. No state is held in this code, and the accessors
 * can be called in any order.
 */
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Images;

/// <summary>
///     Provides common icons for the report designer.
/// </summary>
public static partial class StiReportDesignImages
{
    public static partial class Charts
    {
        /// <summary>
        /// Passes the bare chart name "StackedBar" with no group prefix, unlike the GetImage keys
        /// further down. Both parameters are optional: StackedBar() is the same call as
        /// StackedBar(default, true), so the helper gets the default StiImageSize value with
        /// caching allowed.
        /// </summary>
        public static Image StackedBar(StiImageSize size = default, bool allowCache = true)
        {
            // The string literal is the only thing that tells one chart accessor from another, so
            // a typo here fetches a different image or none, and the compiler cannot catch it.
            return StiReportDesignImages.GetChartImage("StackedBar", size, allowCache);
        }

        /// <summary>
        /// Same pattern as StackedBar; only the chart name passed to GetChartImage changes.
        /// </summary>
        public static Image StackedColumn(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("StackedColumn", size, allowCache);
        }

        /// <summary>
        /// The 3D look is picked by a separate chart name, "StackedColumn3D", not by any flag on
        /// StackedColumn, so each variant needs its own accessor.
        /// </summary>
        public static Image StackedColumn3D(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("StackedColumn3D", size, allowCache);
        }

        /// <summary>
        /// The stacked line and spline accessors differ only in their name strings; the shape an
        /// icon shows depends on what GetChartImage returns for that name.
        /// </summary>
        public static Image StackedLine(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("StackedLine", size, allowCache);
        }

        public static Image StackedSpline(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("StackedSpline", size, allowCache);
        }

        /// <summary>
        /// "StackedSplineArea" is passed as one name, not built from "StackedSpline" plus a suffix,
        /// so each string must match a chart name exactly as written.
        /// </summary>
        public static Image StackedSplineArea(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("StackedSplineArea", size, allowCache);
        }

        /// <summary>
        /// The stepped chart accessors (area, line, range) follow the same forward with their own
        /// names.
        /// </summary>
        public static Image SteppedArea(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("SteppedArea", size, allowCache);
        }

        public static Image SteppedLine(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("SteppedLine", size, allowCache);
        }

        public static Image SteppedRange(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("SteppedRange", size, allowCache);
        }

        /// <summary>
        /// Forwards "Stock" unchanged. The size argument is passed as received, so a caller asking
        /// for a non-default size gets whatever GetChartImage makes of that value.
        /// </summary>
        public static Image Stock(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("Stock", size, allowCache);
        }

        /// <summary>
        /// Forwards "Sunburst"; like every chart accessor it adds no group prefix, so the name is
        /// handed on exactly as written.
        /// </summary>
        public static Image Sunburst(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("Sunburst", size, allowCache);
        }

        /// <summary>
        /// The method name and the chart name differ here: Surface asks GetChartImage for
        /// "WireframeSurface3D". Renaming this method leaves the fetched image unchanged, and a
        /// search for a "Surface" name string will not find this icon.
        /// </summary>
        public static Image Surface(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("WireframeSurface3D", size, allowCache);
        }

        /// <summary>
        /// Treemap and Heatmap forward their own names unchanged; casing in the string is kept as
        /// written.
        /// </summary>
        public static Image Treemap(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("Treemap", size, allowCache);
        }

        public static Image Heatmap(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("Heatmap", size, allowCache);
        }

        /// <summary>
        /// Last chart accessor; like the others it forwards allowCache, so a caller passing false
        /// gets the same name lookup with caching turned off for that call.
        /// </summary>
        public static Image Waterfall(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetChartImage("Waterfall", size, allowCache);
        }
    }

    /// <summary>
    /// Icons keyed under the "Check." prefix. Unlike the chart accessors, these call GetImage and
    /// fill its last two arguments explicitly: default(StiErrorProcessing) gives that type's
    /// default value, and default(StiControlTheme?) gives null, so no theme is passed from here.
    /// </summary>
    public static class Check
    {
        /// <summary>
        /// Worked example: NoErrors(size) calls GetImage("Check.NoErrors", size, true,
        /// default(StiErrorProcessing), null). The "Check." part of the key must match the group,
        /// or a different entry is requested.
        /// </summary>
        public static Image NoErrors(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Check.NoErrors", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// FirstPage, LastPage, PrevPage and NextPage differ only in the text after "Check."; the
        /// other four arguments are passed the same way in each.
        /// </summary>
        public static Image FirstPage(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Check.FirstPage", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image LastPage(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Check.LastPage", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image PrevPage(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Check.PrevPage", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image NextPage(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Check.NextPage", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }
    }

    /// <summary>
    /// Icons keyed under the "Dashboards." prefix, fetched through GetImage with the same default
    /// error-processing and null theme arguments as the Check group.
    /// </summary>
    public static class Dashboards
    {
        /// <summary>
        /// Forwards "Dashboards.Edit"; the method name is the text after the dot, as in the rest of
        /// this group.
        /// </summary>
        public static Image Edit(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dashboards.Edit", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image FullScreen(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dashboards.FullScreen", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Save and Open take keys that differ only after the dot, so swapping the two literals
        /// would swap the icons without any build error.
        /// </summary>
        public static Image Save(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dashboards.Save", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image Open(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dashboards.Open", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The key "Dashboards.Parameters" is a literal; the method takes no argument that could
        /// change which icon is requested.
        /// </summary>
        public static Image Parameters(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dashboards.Parameters", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// "Dashboards.ResetAllFilters" is passed as written; the key text after the dot matches
        /// the method name exactly, casing included.
        /// </summary>
        public static Image ResetAllFilters(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dashboards.ResetAllFilters", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Refresh is the last accessor in this group and follows the same five-argument GetImage
        /// forward.
        /// </summary>
        public static Image Refresh(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dashboards.Refresh", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }
    }

    /// <summary>
    /// Icons keyed under the "Dictionary." prefix, fetched through GetImage with the same default
    /// error-processing and null theme arguments as the other GetImage groups.
    /// </summary>
    public static class Dictionary
    {
        /// <summary>
        /// "Dictionary.BigNuGet" and "Dictionary.NuGet" are separate keys. The size argument does
        /// not choose between them, so a caller picks the large one by calling this method, not by
        /// passing a bigger size.
        /// </summary>
        public static Image BigNuGet(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dictionary.BigNuGet", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Forwards "Dictionary.NuGet" with the caller's size and allowCache unchanged.
        /// </summary>
        public static Image NuGet(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dictionary.NuGet", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The key adds "Sti" after the dot, so the method name and the key text differ, as with
        /// Surface above. Renaming the method is harmless, but editing the literal changes which
        /// image is requested.
        /// </summary>
        public static Image SybaseAdsDatabase(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Dictionary.StiSybaseAdsDatabase", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }
    }

    public static partial class Editor
    {
        /// <summary>
        /// Icons keyed under the "Editor." prefix, fetched through GetImage with default error
        /// processing and a null theme. Every key here is "Editor." plus the method name, so
        /// AlignBottom() passes "Editor.AlignBottom" with the default size and caching allowed.
        /// </summary>
        public static Image AlignBottom(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.AlignBottom", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The Align accessors come in horizontal (Left, Center, Right, Justify) and vertical (Top,
        /// Middle, Bottom) sets, each a separate key, so no accessor combines two alignments.
        /// </summary>
        public static Image AlignCenter(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.AlignCenter", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image AlignJustify(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.AlignJustify", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image AlignLeft(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.AlignLeft", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image AlignMiddle(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.AlignMiddle", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image AlignRight(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.AlignRight", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image AlignTop(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.AlignTop", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The Border accessors each fetch one image per key; BorderAll and BorderNone are their
        /// own keys, not built from the single-side ones.
        /// </summary>
        public static Image BorderAll(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.BorderAll", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Blockquote sits among the Border accessors, but order inside the class has no effect on
        /// lookup; each method stands alone.
        /// </summary>
        public static Image Blockquote(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Blockquote", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image BorderBottom(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.BorderBottom", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image BorderLeft(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.BorderLeft", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image BorderNone(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.BorderNone", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image BorderRight(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.BorderRight", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// BorderShadow forwards its own key like the other Border accessors; "Shadow" is not
        /// handled apart from "Top" or "Bottom" in this code.
        /// </summary>
        public static Image BorderShadow(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.BorderShadow", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image BorderTop(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.BorderTop", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Brush, Color, Fill and FontColor are four separate keys, so each can have its own image
        /// even if they look alike on screen.
        /// </summary>
        public static Image Brush(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Brush", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image Bullets(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Bullets", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// ClearContent forwards "Editor.ClearContent" with the same five-argument call as every
        /// Editor accessor.
        /// </summary>
        public static Image ClearContent(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.ClearContent", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The three clipboard accessors share the "Editor.Clipboard" stem; only Copy, Cut or Paste
        /// after it tells their keys apart.
        /// </summary>
        public static Image ClipboardCopy(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.ClipboardCopy", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image ClipboardCut(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.ClipboardCut", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image ClipboardPaste(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.ClipboardPaste", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image Color(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Color", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The six DockStyle accessors cover Bottom, Fill, Left, None, Right and Top, each with its
        /// own key, so one image per dock value can be requested.
        /// </summary>
        public static Image DockStyleBottom(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.DockStyleBottom", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image DockStyleFill(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.DockStyleFill", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image DockStyleLeft(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.DockStyleLeft", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image DockStyleNone(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.DockStyleNone", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image DockStyleRight(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.DockStyleRight", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image DockStyleTop(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.DockStyleTop", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// DropDown forwards "Editor.DropDown"; casing in the key matches the method name exactly.
        /// </summary>
        public static Image DropDown(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.DropDown", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// ExportSignature forwards its key like the rest; it takes the same size and allowCache
        /// arguments as every Editor accessor.
        /// </summary>
        public static Image ExportSignature(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.ExportSignature", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image Fill(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Fill", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image Font(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Font", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image FontColor(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontColor", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// FontSizeDecrease and FontSizeIncrease are distinct keys; neither takes a step or amount,
        /// only the size and caching arguments shared by every accessor.
        /// </summary>
        public static Image FontSizeDecrease(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontSizeDecrease", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image FontSizeIncrease(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontSizeIncrease", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The FontStyle accessors (Bold, Italic, Strikethrough, Underline) each fetch one image,
        /// so a combined style needs several calls and the caller decides how to show them
        /// together.
        /// </summary>
        public static Image FontStyleBold(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontStyleBold", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image FontStyleItalic(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontStyleItalic", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image FontStyleStrikethrough(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontStyleStrikethrough", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image FontStyleUnderline(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontStyleUnderline", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// FontSubscript and FontSuperscript drop the "Style" part used by the FontStyle keys, so
        /// their key text is "Editor.FontSubscript" and "Editor.FontSuperscript".
        /// </summary>
        public static Image FontSubscript(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontSubscript", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image FontSuperscript(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.FontSuperscript", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Function forwards "Editor.Function"; like all Editor keys it is a literal with no
        /// runtime parts.
        /// </summary>
        public static Image Function(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Function", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Heading1 to Heading3 are three separate keys, not one accessor with a level parameter,
        /// so a new level would need its own method and key.
        /// </summary>
        public static Image Heading1(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Heading1", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image Heading2(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Heading2", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image Heading3(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.Heading3", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// The IconAlignment keys are separate from the plain Align keys: IconAlignmentBottom asks
        /// for "Editor.IconAlignmentBottom", not "Editor.AlignBottom", so the two sets can differ.
        /// </summary>
        public static Image IconAlignmentBottom(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.IconAlignmentBottom", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image IconAlignmentCenter(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.IconAlignmentCenter", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image IconAlignmentLeft(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.IconAlignmentLeft", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// IconAlignmentNone has no counterpart among the Align accessors; it forwards its own key
        /// like the others.
        /// </summary>
        public static Image IconAlignmentNone(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.IconAlignmentNone", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        public static Image IconAlignmentRight(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.IconAlignmentRight", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }

        /// <summary>
        /// Last accessor in the Editor group; like every method in this code it returns whatever
        /// GetImage returns for its key without checking the result.
        /// </summary>
        public static Image IconAlignmentTop(StiImageSize size = default, bool allowCache = true)
        {
            return StiReportDesignImages.GetImage("Editor.IconAlignmentTop", size, allowCache, default(StiErrorProcessing), default(StiControlTheme?));
        }
    }
}
