/*
 * Loads dashboard icons embedded in this assembly. Every accessor passes a relative path to
 * GetImage, which adds the shared root and asks StiScaledImagesHelper for the image at the
 * requested size. The nested Actions class groups the action icons, and names ending in "-white"
 * select a second variant of the same icon.
 */
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Dashboard.Images
{
    public static class StiDashboardImages
    {
        /// <summary>
        /// Prefix joined with a dot to each relative path, so "Actions.Edit" becomes
        /// "Stimulsoft.Dashboard.Images.Actions.Edit".
        /// </summary>
        private const string RootPath = "Stimulsoft.Dashboard.Images";

        /// <summary>
        /// Callers that omit size get StiImageSize.Small; the path is relative to RootPath and uses
        /// dots as separators.
        /// </summary>
        public static Image GetImage(string path, StiImageSize size = StiImageSize.Small)
        {
            // Resources are looked up in the assembly that contains this class, not in the
            // caller's assembly.
            var assemblyImages = typeof(StiDashboardImages).Assembly;

            return StiScaledImagesHelper.GetImage(assemblyImages, $"{RootPath}.{path}", size);
        }

        /// <summary>
        /// None of these methods passes a size, so every one of them returns the Small image.
        /// </summary>
        public static class Actions
        {
            public static Image DataFilter()
            {
                return GetImage("Actions.DataFilter");
            }

            public static Image DropDownArrowMouseOver()
            {
                return GetImage("Actions.DropDownArrowMouseOver");
            }

            public static Image DropDownArrowMouseOverWhite()
            {
                return GetImage("Actions.DropDownArrowMouseOver-white");
            }

            public static Image DropDownFilter()
            {
                return GetImage("Actions.DropDownFilter");
            }

            public static Image DropDownFilterWhite()
            {
                return GetImage("Actions.DropDownFilter-white");
            }

            public static Image DropDownFilterMouseOver()
            {
                return GetImage("Actions.DropDownFilterMouseOver");
            }

            public static Image DropDownFilterMouseOverWhite()
            {
                return GetImage("Actions.DropDownFilterMouseOver-white");
            }

            public static Image Edit()
            {
                return GetImage("Actions.Edit");
            }

            public static Image SortArrowAsc()
            {
                return GetImage("Actions.SortArrowAsc");
            }

            public static Image SortArrowAscWhite()
            {
                return GetImage("Actions.SortArrowAsc-white");
            }

            public static Image SortArrowDesc()
            {
                return GetImage("Actions.SortArrowDesc");
            }

            public static Image SortArrowDescWhite()
            {
                return GetImage("Actions.SortArrowDesc-white");
            }
        }
    }
}
