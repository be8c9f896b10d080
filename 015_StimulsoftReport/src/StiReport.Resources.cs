using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The pictures a compiled report keeps in the resources of its assembly: the compiler
    /// moves big pictures out of the code (StiReportResourcesHelper), and the compiled report
    /// puts them back into its components when it is created.
    /// </summary>
    public partial class StiReport
    {
        #region Properties
        /// <summary>
        /// Gets or sets the pictures kept in the resources of the assembly of the compiled report.
        /// </summary>
        [Browsable(false)]
        public StiReportResourcesCollection ReportResources { get; set; } = new StiReportResourcesCollection();
        #endregion

        #region Methods
        /// <summary>
        /// Reads each picture listed in ReportResources from the assembly of this report class
        /// and puts it into its page watermark, image component or variable.
        /// </summary>
        public void ProcessReportResources()
        {
            if (ReportResources == null) return;

            var assembly = GetType().Assembly;
            foreach (var resource in ReportResources)
            {
                using (var stream = assembly.GetManifestResourceStream(resource.FileName))
                {
                    if (stream == null) continue;

                    var picture = ReadResourcePicture(stream, resource.ResourceType);

                    switch (resource.PropertyName)
                    {
                        case StiReportResourcesHelper.IdentResourceWatermark:
                            var page = Pages[resource.ComponentName];
                            if (page != null) page.Watermark.Image = picture;
                            break;

                        case StiReportResourcesHelper.IdentResourceImage:
                            var image = GetComponentByName(resource.ComponentName) as StiImage;
                            if (image != null) image.Image = picture;
                            break;

                        case StiReportResourcesHelper.IdentResourceVariable:
                            var variable = Dictionary.Variables[resource.ComponentName];
                            if (variable != null) variable.ValueObject = picture;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the picture into memory, so it does not depend on the resource stream.
        /// </summary>
        private static Image ReadResourcePicture(Stream stream, StiReportResourceType resourceType)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;

            if (resourceType == StiReportResourceType.Metafile)
                return new Metafile(buffer);

            using (var bitmap = new Bitmap(buffer))
            {
                return new Bitmap(bitmap);
            }
        }
        #endregion
    }
}
