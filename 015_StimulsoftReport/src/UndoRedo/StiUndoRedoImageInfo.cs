using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiImage component.
    /// </summary>
    public class StiUndoRedoImageInfo : StiUndoRedoComponentInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets a horizontal alignment of an output image in the rendered report.
        /// </summary>
        public Base.Drawing.StiHorAlignment HorAlignment;

        /// <summary>
        /// Gets or sets a vertical alignment of an output image in the rendered report.
        /// </summary>
        public Base.Drawing.StiVertAlignment VertAlignment;

        /// <summary>
        /// Gets or sets a value of the component's border.
        /// </summary>
        public StiBorderInfo Border;

        /// <summary>
        /// Gets or sets a value of the control's inner fill.
        /// </summary>
        public StiBrushInfo Brush;

        /// <summary>
        /// Gets or sets a value which indicates whether image should be smoothed when it is showed.
        /// </summary>
        public bool Smoothing;

        /// <summary>
        /// Gets or sets value which indicates whether image is cached.
        /// </summary>
        public bool IsCachedImage;

        /// <summary>
        /// Gets or sets the image to render on the report.
        /// </summary>
        public System.Drawing.Image ImageToDraw;

        /// <summary>
        /// Gets or sets value which indicates whether image should be stretched.
        /// </summary>
        public bool Stretch;

        /// <summary>
        /// Gets or sets multiple factor for the image.
        /// </summary>
        public double MultipleFactor;

        /// <summary>
        /// Gets or sets value which indicates whether image should keep apsect ratio.
        /// </summary>
        public bool AspectRatio;

        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        public string ImageURL;

        /// <summary>
        /// Gets or sets image data.
        /// </summary>
        public string ImageData;

        /// <summary>
        /// Gets or sets a type of image duplicates processing.
        /// </summary>
        public Components.StiImageProcessingDuplicatesType ProcessingDuplicates;

        /// <summary>
        /// Gets or sets a rotation of an image.
        /// </summary>
        public Components.StiImageRotation ImageRotation;

        /// <summary>
        /// Gets or sets an image object.
        /// </summary>
        public System.Drawing.Image Image;

        /// <summary>
        /// Gets or sets name of the image file.
        /// </summary>
        public string File;

        /// <summary>
        /// Gets or sets an image data column.
        /// </summary>
        public string DataColumn;

        /// <summary>
        /// Gets or sets name of an image resource.
        /// </summary>
        public string GlobalizedName;

        /// <summary>
        /// Gets or sets a value which indicates whether a component can be broken when showing on the
        /// next report page.
        /// </summary>
        public bool CanBreak;
        #endregion

        /// <summary>
        /// Rebuilds a new image component from this snapshot, and each call returns a separate
        /// instance.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            // The image is constructed with its defaults before the saved values are put in place.
            Components.StiImage component = new Components.StiImage();
            // Image and ImageToDraw are references, so the restored component receives the same
            // image objects the snapshot holds, not new ones.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
