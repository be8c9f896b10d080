using System;
using System.IO;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The watermark image commands of the ribbon on the current page: load the image from a file, its place on
        /// the page and whether it is drawn behind the components.
        /// </summary>
        public sealed class WatermarkImage
        {
            #region Methods
            private static void Run(StiSLDesignerControl designer, string undoName, Action<StiWatermark> action)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null || page is StiForm) return;
                try
                {
                    designer.UndoRedoSave(undoName);
                    if (page.Watermark == null) page.Watermark = new StiWatermark();
                    action(page.Watermark);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeLoadImage(StiSLDesignerControl designer)
            {
                if (designer?.Report?.GetCurrentPage() == null) return;
                var dialog = new OpenFileDialog
                {
                    Filter = "Images (*.png;*.jpg;*.jpeg;*.gif;*.bmp)|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files (*.*)|*.*"
                };
                if (dialog.ShowDialog() != true) return;

                byte[] bytes;
                using (var stream = dialog.OpenFile())
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    bytes = memory.ToArray();
                }
                Run(designer, StiLocalization.Get("PropertyMain", "Image"), watermark => watermark.ImageBytes = bytes);
            }

            public static void InvokeImageAlignment(StiSLDesignerControl designer, System.Drawing.ContentAlignment alignment) =>
                Run(designer, StiLocalization.Get("PropertyMain", "ImageAlignment"), watermark => watermark.ImageAlignment = alignment);

            public static void InvokeShowImageBehind(StiSLDesignerControl designer, bool isChecked) =>
                Run(designer, StiLocalization.Get("PropertyMain", "ShowImageBehind"), watermark => watermark.ShowImageBehind = isChecked);
            #endregion

            #region States
            public sealed class States
            {
                private static StiWatermark GetWatermark(StiSLDesignerControl designer)
                {
                    var page = designer?.Report?.GetCurrentPage();
                    return page is StiForm ? null : page?.Watermark;
                }

                private static bool IsAlignment(StiSLDesignerControl designer, System.Drawing.ContentAlignment alignment) =>
                    GetWatermark(designer)?.ImageAlignment == alignment;

                public static bool GetLoadImageEnabled(StiSLDesignerControl designer)
                {
                    var page = designer?.Report?.GetCurrentPage();
                    return page != null && !(page is StiForm);
                }

                /// <summary>
                /// The place and the drawing behind matter once the watermark has an image.
                /// </summary>
                public static bool GetImageAlignmentEnabled(StiSLDesignerControl designer) => GetWatermark(designer)?.Image != null;

                public static bool GetShowImageBehindEnabled(StiSLDesignerControl designer) => GetWatermark(designer)?.Image != null;

                public static bool GetShowImageBehindChecked(StiSLDesignerControl designer) => GetWatermark(designer)?.ShowImageBehind == true;

                public static bool GetImageAlignmentTopLeftChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.TopLeft);

                public static bool GetImageAlignmentTopCenterChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.TopCenter);

                public static bool GetImageAlignmentTopRightChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.TopRight);

                public static bool GetImageAlignmentMiddleLeftChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.MiddleLeft);

                public static bool GetImageAlignmentMiddleCenterChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.MiddleCenter);

                public static bool GetImageAlignmentMiddleRightChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.MiddleRight);

                public static bool GetImageAlignmentBottomLeftChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.BottomLeft);

                public static bool GetImageAlignmentBottomCenterChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.BottomCenter);

                public static bool GetImageAlignmentBottomRightChecked(StiSLDesignerControl designer) => IsAlignment(designer, System.Drawing.ContentAlignment.BottomRight);
            }
            #endregion
        }
    }
}
