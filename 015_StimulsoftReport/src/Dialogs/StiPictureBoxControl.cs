using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a picture box of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiPictureBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiPictureBoxControl : StiReportControl, IStiPictureBoxControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the image of the picture box.
        /// </summary>
        [StiSerializable]
        public System.Drawing.Image Image { get; set; }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiPictureBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiPictureBoxControl();
        }

        public StiPictureBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiPictureBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}
