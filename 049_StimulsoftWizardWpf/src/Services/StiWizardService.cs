using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Wizards;

namespace Stimulsoft.Wizard.Wpf.Services
{
    /// <summary>
    /// Base of the wizards of this assembly: a name, the pictures of its tile (a pack path for WPF, a
    /// second one for scaled screens, a third for Windows Forms) and the run that makes the report.
    /// </summary>
    public abstract class StiWizardService : IStiWizardService
    {
        #region Fields.Static
        /// <summary>
        /// The wizards that the start screen and the store search offer beside the built-in ones.
        /// </summary>
        public static List<StiWizardService> Wizards { get; } = new List<StiWizardService>();
        #endregion

        #region Properties
        public abstract string ServiceName { get; }

        public virtual string ImagePath => null;

        public virtual string ImagePath_x2 => null;

        public virtual string ImageWinFormsPath => null;

        public virtual StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Report;

        /// <summary>
        /// The words that the store search matches.
        /// </summary>
        public virtual List<string> Tags => new List<string> { ServiceName };
        #endregion

        #region Methods
        public abstract object Run(object designer, object owner, object baseReport = null);

        object IStiWizardService.Run(dynamic designer, dynamic owner, dynamic baseReport)
        {
            return Run((object)designer, (object)owner, (object)baseReport);
        }

        /// <summary>
        /// The picture of the tile: ImagePath on a screen of the base scale, else ImagePath_x2. Null when the
        /// assembly holds no such picture.
        /// </summary>
        public virtual BitmapImage GetImage()
        {
            return LoadImage(StiScaleUI.IconId == SystemScaleIconID.x100 ? ImagePath : ImagePath_x2 ?? ImagePath);
        }

        private static BitmapImage LoadImage(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            var uri = path.StartsWith("pack:", StringComparison.Ordinal)
                ? new Uri(path, UriKind.Absolute)
                : new Uri(path, UriKind.Relative);

            try
            {
                var info = Application.GetResourceStream(uri);
                if (info == null)
                    return null;

                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = info.Stream;
                image.EndInit();
                return image;
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }

        public object GetWpfImage()
        {
            return new System.Windows.Controls.Image { Source = GetImage() };
        }

        /// <summary>
        /// The Windows Forms picture: the embedded resource or the pack path that ImageWinFormsPath
        /// names.
        /// </summary>
        public virtual System.Drawing.Image GetWinFormsImage()
        {
            var path = ImageWinFormsPath;
            if (string.IsNullOrEmpty(path))
                return null;

            var stream = GetType().Assembly.GetManifestResourceStream(path);
            if (stream != null)
                return System.Drawing.Image.FromStream(stream);

            var image = LoadImage(path);
            if (image == null)
                return null;

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            var memory = new System.IO.MemoryStream();
            encoder.Save(memory);
            memory.Position = 0;
            return System.Drawing.Image.FromStream(memory);
        }
        #endregion
    }
}
