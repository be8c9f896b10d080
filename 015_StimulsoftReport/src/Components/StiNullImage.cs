#region Using directives
using System.Drawing;
#endregion

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The placeholder picture that the image editor of the property grid gives back where it has put the picture
    /// on the selected image components itself: a component takes it as no change of its picture.
    /// </summary>
    public static class StiNullImage
    {
        #region Properties
        public static Image Null { get; } = new Bitmap(1, 1);
        #endregion
    }
}
