/*
 * Declares an image meter for text components, a dimension meter that implements the value-meter
 * interface and is identified as ImageMeter.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Text
{
    public class StiImageMeter : StiDimensionMeter, IStiValueMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.GetMain("Image");

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.ImageMeter;
        #endregion

        #region StiImageMeter
        /// <summary>
        /// The constructors only forward to the base. The localized name comes from the main
        /// "Image" entry and is excluded from Json.NET output.
        /// </summary>
        public StiImageMeter()
        {
        }

        public StiImageMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiImageMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
