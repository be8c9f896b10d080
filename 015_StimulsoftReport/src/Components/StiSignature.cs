using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base of the signature components (the electronic signature, the PDF digital signature and its element):
    /// a field with a border and a background. The toolbox shows them together in the signatures category.
    /// </summary>
    public abstract class StiSignature : StiComponent, IStiBorder, IStiBrush
    {
        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBrush Brush { get; set; } = new StiSolidBrush(System.Drawing.Color.Transparent);

        /// <summary>
        /// The signatures stand in their own category of the toolbox.
        /// </summary>
        public override string LocalizedCategory => StiLocalization.Get("Components", "StiSignature");
        #endregion

        protected StiSignature(RectangleD rect) : base(rect)
        {
        }
    }
}
