using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// The members of this version of the report editing that its files call in their own form and that the mobile
    /// designer's report editing (Stimulsoft.Report.MobileDesign.StiReportEdit, whose members these files call where
    /// they hold none) has in another form.
    /// </summary>
    internal partial class StiReportEdit
    {
        /// <summary>
        /// Sets the rectangle of the component of the report (aligned to the grid of its page, unless alignToGrid is off).
        /// </summary>
        public static void SetComponentRect(StiReport report, StiComponent component, RectangleD rect, bool alignToGrid = true)
        {
            MobileDesign.StiReportEdit.SetComponentRect(component, rect, alignToGrid);
        }

        /// <summary>
        /// Reads a number as the client writes it (see the mobile designer's StrToDouble).
        /// </summary>
        public static double StrToDouble(string value)
        {
            return MobileDesign.StiReportEdit.StrToDouble(value);
        }

        /// <summary>
        /// Returns the image in the format as Base64 (without the data URL's prefix, which the callers add).
        /// </summary>
        public static string ImageToBase64(Image image, ImageFormat format)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, format);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
