using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Controls.Wpf.Images
{
    /// <summary>
    /// The icons that the WPF designers' panels, trees, tool bars and windows ask for (dictionary, actions,
    /// toolbox, layout, editor, animation, meters, schedules); none ships, each is a blank placeholder of its size.
    /// </summary>
    public static partial class StiControlsWpfImages
    {
        /// <summary>
        /// The loader's form for icons that follow the colors of the theme (the designer's images): the icon of
        /// the path, marked as a theme icon and, when a paint color is given (white on the dark theme), painted in
        /// that color with its own transparency; cached by path, size, theme and color.
        /// </summary>
        public static StiScaleImage GetImageInternal(Assembly assembly, string rootPath, string rootLightPath, string rootDarkPath,
            ref Dictionary<string, StiScaleImage> cache, string path, int defaultWidth, int defaultHeight, StiImageSize size,
            bool isThemeIcon, System.Drawing.Color? paintColor)
        {
            var scaleImage = GetImageInternal(assembly, rootPath, rootLightPath, rootDarkPath, ref cache, path, defaultWidth, defaultHeight, size);
            if (scaleImage?.StreamBuffer == null || (!isThemeIcon && paintColor == null))
                return scaleImage;

            var key = $"{path}.{size}.{StiUXTheme.ActualAppTheme}.Theme.{paintColor?.ToArgb()}";
            StiScaleImage themeImage;
            if (cache.TryGetValue(key, out themeImage))
                return themeImage;

            using (var source = new MemoryStream(scaleImage.StreamBuffer))
            using (var bitmap = new System.Drawing.Bitmap(source))
            using (var result = new MemoryStream())
            {
                if (paintColor != null)
                {
                    var color = paintColor.Value;
                    for (var x = 0; x < bitmap.Width; x++)
                    for (var y = 0; y < bitmap.Height; y++)
                        bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(bitmap.GetPixel(x, y).A, color));
                }

                bitmap.Save(result, ImageFormat.Png);
                themeImage = new StiScaleImage(path, scaleImage.OriginalWidth, scaleImage.OriginalHeight, scaleImage.Width, scaleImage.Height, isThemeIcon, result.ToArray());
            }

            cache[key] = themeImage;
            return themeImage;
        }

        public static partial class Actions
        {
        }

        public static partial class Animation
        {
            public static StiScaleImage MoveLeft(StiImageSize size = StiImageSize.Default) => GetImage("Animation.MoveLeft", 16, size);
        }

        public static partial class Dictionary
        {
            public static StiScaleImage CalcColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnBinary", 16, size);
            public static StiScaleImage CalcColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnBool", 16, size);
            public static StiScaleImage CalcColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnChar", 16, size);
            public static StiScaleImage CalcColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnDateTime", 16, size);
            public static StiScaleImage CalcColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnDecimal", 16, size);
            public static StiScaleImage CalcColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnFloat", 16, size);
            public static StiScaleImage CalcColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnImage", 16, size);
            public static StiScaleImage CalcColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnInt", 16, size);
            public static StiScaleImage CalcColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumnString", 16, size);
            public static StiScaleImage LockedCalcColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnBinary", 16, size);
            public static StiScaleImage LockedCalcColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnBool", 16, size);
            public static StiScaleImage LockedCalcColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnChar", 16, size);
            public static StiScaleImage LockedCalcColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnDateTime", 16, size);
            public static StiScaleImage LockedCalcColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnDecimal", 16, size);
            public static StiScaleImage LockedCalcColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnFloat", 16, size);
            public static StiScaleImage LockedCalcColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnImage", 16, size);
            public static StiScaleImage LockedCalcColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnInt", 16, size);
            public static StiScaleImage LockedCalcColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCalcColumnString", 16, size);
            public static StiScaleImage LockedDataColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnBinary", 16, size);
            public static StiScaleImage LockedDataColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnBool", 16, size);
            public static StiScaleImage LockedDataColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnChar", 16, size);
            public static StiScaleImage LockedDataColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnDateTime", 16, size);
            public static StiScaleImage LockedDataColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnDecimal", 16, size);
            public static StiScaleImage LockedDataColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnFloat", 16, size);
            public static StiScaleImage LockedDataColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnImage", 16, size);
            public static StiScaleImage LockedDataColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnInt", 16, size);
            public static StiScaleImage LockedDataColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataColumnString", 16, size);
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
            public static StiScaleImage Primary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Primary", 16, size);
            public static StiScaleImage SystemVariablePageCopyNumber(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageCopyNumber", 16, size);
            public static StiScaleImage SystemVariablePageLine(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageLine", 16, size);
            public static StiScaleImage UserFunction(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.UserFunction", 16, size);
            public static StiScaleImage VariableBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableBinary", 16, size);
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
        }

        public static partial class Editor
        {
        }

        public static partial class Guid
        {
        }

        public static partial class Layout
        {
        }

        public static partial class Meters
        {
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default) => GetImage("Meters." + name, 16, size);

            /// <summary>
            /// The meter's icon and its white variant (for a selected item).
            /// </summary>
            public static void GetByName(Stimulsoft.Controls.Wpf.Designer.StiMeterItemImage? image, out StiScaleImage icon, out StiScaleImage iconWhite)
            {
                icon = GetImage("Meters." + image, 16, StiImageSize.Default);
                iconWhite = GetImage("Meters." + image + "White", 16, StiImageSize.Default);
            }
        }

        public static partial class MetersCharts
        {
            public static StiScaleImage GetByEnum(StiImageSize size = StiImageSize.Default) => GetImage("MetersCharts.GetByEnum", 16, size);

            /// <summary>
            /// The chart meter's icon and its white variant (for a selected item).
            /// </summary>
            public static void GetByEnum(Stimulsoft.Controls.Wpf.Designer.StiMeterItemImage? image, out StiScaleImage icon, out StiScaleImage iconWhite)
            {
                icon = GetImage("MetersCharts." + image, 16, StiImageSize.Default);
                iconWhite = GetImage("MetersCharts." + image + "White", 16, StiImageSize.Default);
            }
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
        }

        public static partial class SystemParts
        {
        }

        public static partial class Toolbox
        {
            public static StiScaleImage ChildBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ChildBand", 16, size);
            public static StiScaleImage Clone(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Clone", 16, size);
            public static StiScaleImage ColumnFooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ColumnFooterBand", 16, size);
            public static StiScaleImage ColumnHeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ColumnHeaderBand", 16, size);
            public static StiScaleImage DataBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.DataBand", 16, size);
            public static StiScaleImage ElectronicSignature(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ElectronicSignature", 16, size);
            public static StiScaleImage EmptyBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.EmptyBand", 16, size);
            public static StiScaleImage FooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.FooterBand", 16, size);
            public static StiScaleImage GroupFooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.GroupFooterBand", 16, size);
            public static StiScaleImage GroupHeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.GroupHeaderBand", 16, size);
            public static StiScaleImage HeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.HeaderBand", 16, size);
            public static StiScaleImage HierarchicalBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.HierarchicalBand", 16, size);
            public static StiScaleImage OverlayBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.OverlayBand", 16, size);
            public static StiScaleImage PageFooterBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.PageFooterBand", 16, size);
            public static StiScaleImage PageHeaderBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.PageHeaderBand", 16, size);
            public static StiScaleImage Panel(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Panel", 16, size);
            public static StiScaleImage ReportSummaryBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ReportSummaryBand", 16, size);
            public static StiScaleImage ReportTitleBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ReportTitleBand", 16, size);
            public static StiScaleImage SubReport(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.SubReport", 16, size);
            public static StiScaleImage VerticalLinePrimitive(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.VerticalLinePrimitive", 16, size);
            public static StiScaleImage catBands(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catBands", 16, size);
            public static StiScaleImage catComponents(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catComponents", 16, size);
            public static StiScaleImage catCrossBands(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catCrossBands", 16, size);
            public static StiScaleImage catSignatures(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.catSignatures", 16, size);
        }
    }
}
