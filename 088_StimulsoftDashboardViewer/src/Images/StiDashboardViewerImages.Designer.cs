using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;
using System.Drawing;
using System.Reflection;

namespace Stimulsoft.Dashboard.Viewer.Images
{
    public static class StiDashboardViewerImages
    {
        public delegate Image GetImageDelegate(
            StiDashboardViewerUIIconSet? iconSet = null,
            StiControlTheme? controlTheme = null);


        private const string RootPath = "Stimulsoft.Dashboard.Viewer.Images";

        private const string Monoline = ".Monoline.";
        private const string Fluent = ".Fluent.";


        private const string Light = "Light.";
        private const string Dark = "Dark.";

        internal static Image GetImage(
            string path,
            StiImageSize size = StiImageSize.Small,
            StiDashboardViewerUIIconSet? iconSet = null,
            StiControlTheme? controlTheme = null)
        {
            var fullFluentDarkPath = GetImageFullPath(path, iconSet, controlTheme);
            var fullFlowDarkPath = RootPath + Monoline + Light + path;

            var assembly = typeof(StiDashboardViewerImages).Assembly;

            var image = StiScaledImagesHelper.GetImage(
                assembly,
                fullFluentDarkPath,
                size);

            image ??= StiScaledImagesHelper.GetImage(
                assembly,
                fullFlowDarkPath,
                size);

            return image;
        }

        private static string GetImageFullPath(
            string imageIdPathSegment,
            StiDashboardViewerUIIconSet? iconSet = null,
            StiControlTheme? controlTheme = null)
        {
            iconSet ??= StiUXTheme.IconSet switch
            {
                StiUIIconSet.Default => StiDashboardViewerUIIconSet.Monoline,
                _ => StiDashboardViewerUIIconSet.Fluent,
            };

            controlTheme ??= StiUX.IsDark ? StiControlTheme.Dark : StiControlTheme.Light;

            var iconSetPathSegment = iconSet switch
            {
                StiDashboardViewerUIIconSet.Monoline => Monoline,
                StiDashboardViewerUIIconSet.Fluent => Fluent,
                _ => Fluent,
            };

            var controlThemePathSegment = controlTheme switch
            {
                StiControlTheme.Light => Light,
                StiControlTheme.Dark => Dark,
                _ => Light,
            };

            var fullPath = RootPath + iconSetPathSegment + controlThemePathSegment + imageIdPathSegment;

            return fullPath;
        }

        public static class Actions
        {

            public static Image CloseFullScreen(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.CloseFullScreen", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image ColumnSelection(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.ColumnSelection", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image DrillUp(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.DrillUp", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image DrillDown(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.DrillDown", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image Edit(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.Edit", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image FullScreen(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.FullScreen", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image Filter(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.Filter", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image FilterMultiOptionOff(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.FilterMultiOptionOff", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image FilterMultiOptionOn(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.FilterMultiOptionOn", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image Open(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.Open", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image Parameters(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.Parameters", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image Refresh(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.Refresh", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image RemoveFilter(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.RemoveFilter", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image Save(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.Save", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image Sort(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.Sort", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image ViewData(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.ViewData", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image CollapseAll(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.CollapseAll", iconSet: iconSet, controlTheme: controlTheme);
            
            public static Image ExpandAll(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.ExpandAll", iconSet: iconSet, controlTheme: controlTheme);

            public static Image ZoomPlus(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.ZoomPlus", iconSet: iconSet, controlTheme: controlTheme);

            public static Image ZoomMinus(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.ZoomMinus", iconSet: iconSet, controlTheme: controlTheme);

            public static Image ZoomReset(StiDashboardViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null) => GetImage("Actions.ResetZoom", iconSet: iconSet, controlTheme: controlTheme);


        }


        public static class Editors
        {
            public static Image EditSmall() => GetImage("Editors.EditSmall");
            
            public static Image MoveDown() => GetImage("Editors.MoveDown");
            
            public static Image MoveUp() => GetImage("Editors.MoveUp");

            public static Image NewFilter() => GetImage("Editors.NewFilter");

            public static Image Remove() => GetImage("Editors.Remove");
        }

        public static class NoResult
        {
            public static Image Dashboard_ExplicitlyScaled(
                string scalePathSegment,
                StiDashboardViewerUIIconSet? iconSet = null,
                StiControlTheme? controlTheme = null)
            {
                var fluentPathSegment = "NoResult.Dashboard";
                var fullFluentDarkPath = GetImageFullPath(fluentPathSegment, iconSet, controlTheme);
                var fullFlowDarkPath = RootPath + Monoline + Light + fluentPathSegment;

                var assembly = typeof(StiDashboardViewerImages).Assembly;

                var image = StiImageUtils.GetImage(
                    assembly,
                    fullFluentDarkPath + scalePathSegment + ".png");

                image ??= StiScaledImagesHelper.GetImage(
                    assembly,
                    fullFlowDarkPath,
                    StiImageSize.Small);

                return image;
            }
        }

        public static class Controls
        {
            public static Image Remove() => GetImage("Controls.Remove");
        }

        public static class System
        {
            public static Image Warning(StiImageSize size = StiImageSize.Small) => GetImage("System.Warning", size);
        }
    }
}
