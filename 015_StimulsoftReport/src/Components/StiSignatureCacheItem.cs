using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.SignatureFonts;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A signature that the user saved to be used again: the parts of an electronic signature
    /// (typed name and style, text, image and drawing) at the time it was saved.
    /// </summary>
    public class StiSignatureCacheItem
    {
        #region Properties
        public StiSignatureMode SignatureType { get; set; }

        public string TextText { get; set; }

        public Font TextFont { get; set; }

        public Color TextColor { get; set; }

        public StiTextHorAlignment TextHorAlignment { get; set; }

        public StiVertAlignment TextVertAlignment { get; set; }

        public bool ImageStretch { get; set; }

        public bool ImageAspectRatio { get; set; }

        public StiHorAlignment ImageHorAlignment { get; set; }

        public StiVertAlignment ImageVertAlignment { get; set; }

        public byte[] ImageImage { get; set; }

        public string SelectStyleFullName { get; set; }

        public string SelectStyleInitials { get; set; }

        public StiSignatureStyle SelectStyleStyle { get; set; }

        public string SelectStyleCustomFont { get; set; }

        /// <summary>
        /// Gets or sets the drawing of the signature (PNG).
        /// </summary>
        public byte[] SignatureImageBytes { get; set; }
        #endregion

        public StiSignatureCacheItem()
        {
        }

        public StiSignatureCacheItem(StiElectronicSignature signature)
        {
            this.SignatureType = signature.Mode;

            this.TextText = signature.Text.Text;
            this.TextFont = StiFontUtils.CloneFont(signature.Text.Font);
            this.TextColor = signature.Text.Color;
            this.TextHorAlignment = signature.Text.HorAlignment;
            this.TextVertAlignment = signature.Text.VertAlignment;

            this.ImageStretch = signature.Image.Stretch;
            this.ImageAspectRatio = signature.Image.AspectRatio;
            this.ImageHorAlignment = signature.Image.HorAlignment;
            this.ImageVertAlignment = signature.Image.VertAlignment;
            this.ImageImage = signature.Image.Image;

            this.SelectStyleFullName = signature.Type.FullName;
            this.SelectStyleInitials = signature.Type.Initials;
            this.SelectStyleStyle = signature.Type.Style;
            this.SelectStyleCustomFont = signature.Type.CustomFont;

            this.SignatureImageBytes = signature.Draw.Image;
        }
    }
}
