using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Viewer.Avalonia.Images;

/// <summary>
/// The viewer's pictures by group and name. No part holds them: each is a blank placeholder of the asked size
/// (16 pixels normal, 12 small, 32 large; the 64-pixel warning of the exception window), kept until ClearCache.
/// </summary>
public static class StiReportViewerImages
{
    private static readonly Dictionary<string, StiAvaloniaScaleImage> cache = new Dictionary<string, StiAvaloniaScaleImage>();

    public static void ClearCache()
    {
        cache.Clear();
    }

    internal static StiAvaloniaScaleImage GetImage(string path, StiImageSize size, double pixels = 0)
    {
        if (pixels == 0)
            pixels = size == StiImageSize.Large ? 32 : size == StiImageSize.Small ? 12 : 16;

        var key = path + ":" + pixels;
        if (!cache.TryGetValue(key, out var image))
            cache[key] = image = new StiAvaloniaScaleImage(path, pixels, pixels);
        return image;
    }

    public static class Actions
    {
        public static StiAvaloniaScaleImage Error(StiImageSize size = StiImageSize.Normal) => GetImage("Actions.Error", size);

        public static StiAvaloniaScaleImage Information(StiImageSize size = StiImageSize.Normal) => GetImage("Actions.Information", size);

        public static StiAvaloniaScaleImage Question(StiImageSize size = StiImageSize.Normal) => GetImage("Actions.Question", size);

        public static StiAvaloniaScaleImage Remove(StiImageSize size = StiImageSize.Normal) => GetImage("Actions.Remove", size);

        public static StiAvaloniaScaleImage SaveFile(StiImageSize size = StiImageSize.Normal) => GetImage("Actions.SaveFile", size);

        public static StiAvaloniaScaleImage Warning(StiImageSize size = StiImageSize.Normal) => GetImage("Actions.Warning", size);

        public static StiAvaloniaScaleImage Warning64() => GetImage("Actions.Warning", StiImageSize.Normal, 64);

        public static StiAvaloniaScaleImage WarningWhite(StiImageSize size = StiImageSize.Normal) => GetImage("Actions.WarningWhite", size);
    }

    public static class ComponentsPainters
    {
        public static StiAvaloniaScaleImage Collapsed(StiImageSize size = StiImageSize.Normal) => GetImage("ComponentsPainters.Collapsed", size);

        public static StiAvaloniaScaleImage Expanded(StiImageSize size = StiImageSize.Normal) => GetImage("ComponentsPainters.Expanded", size);

        public static StiAvaloniaScaleImage SortAsc(StiImageSize size = StiImageSize.Normal) => GetImage("ComponentsPainters.SortAsc", size);

        public static StiAvaloniaScaleImage SortDesc(StiImageSize size = StiImageSize.Normal) => GetImage("ComponentsPainters.SortDesc", size);
    }

    public static class Editor
    {
        public static StiAvaloniaScaleImage ClipboardCopy(StiImageSize size = StiImageSize.Normal) => GetImage("Editor.ClipboardCopy", size);

        public static StiAvaloniaScaleImage FontStyleBold(StiImageSize size = StiImageSize.Normal) => GetImage("Editor.FontStyleBold", size);

        public static StiAvaloniaScaleImage FontStyleItalic(StiImageSize size = StiImageSize.Normal) => GetImage("Editor.FontStyleItalic", size);

        public static StiAvaloniaScaleImage FontStyleUnderline(StiImageSize size = StiImageSize.Normal) => GetImage("Editor.FontStyleUnderline", size);
    }

    public static class Export
    {
        public static StiAvaloniaScaleImage ResourceData(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceData", size);

        public static StiAvaloniaScaleImage ResourceExcel(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceExcel", size);

        public static StiAvaloniaScaleImage ResourceHtml(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceHtml", size);

        public static StiAvaloniaScaleImage ResourceImage(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceImage", size);

        public static StiAvaloniaScaleImage ResourceOdc(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceOdc", size);

        public static StiAvaloniaScaleImage ResourceOdt(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceOdt", size);

        public static StiAvaloniaScaleImage ResourcePdf(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourcePdf", size);

        public static StiAvaloniaScaleImage ResourcePowerPoint(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourcePowerPoint", size);

        public static StiAvaloniaScaleImage ResourceRtf(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceRtf", size);

        public static StiAvaloniaScaleImage ResourceTxt(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceTxt", size);

        public static StiAvaloniaScaleImage ResourceWord(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceWord", size);

        public static StiAvaloniaScaleImage ResourceXps(StiImageSize size = StiImageSize.Normal) => GetImage("Export.ResourceXps", size);
    }

    public static class Layout
    {
        public static StiAvaloniaScaleImage ContentAlignCenter(StiImageSize size = StiImageSize.Normal) => GetImage("Layout.ContentAlignCenter", size);

        public static StiAvaloniaScaleImage ContentAlignLeft(StiImageSize size = StiImageSize.Normal) => GetImage("Layout.ContentAlignLeft", size);

        public static StiAvaloniaScaleImage ContentAlignRight(StiImageSize size = StiImageSize.Normal) => GetImage("Layout.ContentAlignRight", size);
    }

    public static class SystemParts
    {
        public static StiAvaloniaScaleImage Information(StiImageSize size = StiImageSize.Normal) => GetImage("SystemParts.Information", size);

        public static StiAvaloniaScaleImage SmallRefresh(StiImageSize size = StiImageSize.Normal) => GetImage("SystemParts.SmallRefresh", size);

        public static StiAvaloniaScaleImage Time(StiImageSize size = StiImageSize.Normal) => GetImage("SystemParts.Time", size);
    }

    public static class Trial
    {
        public static StiAvaloniaScaleImage Expired(StiImageSize size = StiImageSize.Normal) => GetImage("Trial.Expired", size);
    }

    public static class Viewer
    {
        public static StiAvaloniaScaleImage BookmarkItem(StiImageSize size = StiImageSize.Normal) => GetImage("Viewer.BookmarkItem", size);

        public static StiAvaloniaScaleImage BookmarkItems(StiImageSize size = StiImageSize.Normal) => GetImage("Viewer.BookmarkItems", size);

        public static StiAvaloniaScaleImage BookmarkRoot(StiImageSize size = StiImageSize.Normal) => GetImage("Viewer.BookmarkRoot", size);

        public static StiAvaloniaScaleImage Open(StiImageSize size = StiImageSize.Normal) => GetImage("Viewer.Open", size);
    }
}
