using System.Drawing;
using System.Drawing.Text;

namespace Stimulsoft.Base.Context
{
    #region StiStringFormatGeom
    /// <summary>
    /// Snapshot of a StringFormat's settings, kept so that text drawing can be replayed without
    /// holding the original object.
    /// </summary>
    public class StiStringFormatGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.StringFormat;
            }
        }

        /// <summary>
        /// True when the snapshot was taken from StringFormat.GenericDefault.
        /// </summary>
        public bool IsGeneric { get; set; }

        public StringAlignment Alignment { get; set; }

        public StringFormatFlags FormatFlags { get; set; }

        public HotkeyPrefix HotkeyPrefix { get; set; }

        public StringAlignment LineAlignment { get; set; }

        public StringTrimming Trimming { get; set; }
        #endregion

        /// <summary>
        /// Copies the values from sf at construction time, so later changes to sf are not seen.
        /// </summary>
        public StiStringFormatGeom(StringFormat sf)
        {
            this.Alignment = sf.Alignment;
            this.FormatFlags = sf.FormatFlags;
            this.HotkeyPrefix = sf.HotkeyPrefix;
            this.LineAlignment = sf.LineAlignment;
            this.Trimming = sf.Trimming;
        }
    }
    #endregion
}
