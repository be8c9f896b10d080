using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base class of the bands which are printed as the data asks (data, headers, footers, groups):
    /// they can break across pages and can start a new page or column before or after them.
    /// </summary>
    public abstract class StiDynamicBand : StiBand, IStiBreakable, IStiPrintAtBottom
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool("CanBreak", CanBreak);
            jObject.AddPropertyBool("NewPageBefore", NewPageBefore);
            jObject.AddPropertyBool("NewPageAfter", NewPageAfter);
            jObject.AddPropertyBool("NewColumnBefore", NewColumnBefore);
            jObject.AddPropertyBool("NewColumnAfter", NewColumnAfter);
            jObject.AddPropertyFloat("BreakIfLessThan", BreakIfLessThan, 100f);
            jObject.AddPropertyBool("SkipFirst", SkipFirst, true);
            jObject.AddPropertyBool("PrintAtBottom", PrintAtBottom);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "CanBreak":
                        this.CanBreak = jProp.Value.ToObject<bool>();
                        break;

                    case "NewPageBefore":
                        this.NewPageBefore = jProp.Value.ToObject<bool>();
                        break;

                    case "NewPageAfter":
                        this.NewPageAfter = jProp.Value.ToObject<bool>();
                        break;

                    case "NewColumnBefore":
                        this.NewColumnBefore = jProp.Value.ToObject<bool>();
                        break;

                    case "NewColumnAfter":
                        this.NewColumnAfter = jProp.Value.ToObject<bool>();
                        break;

                    case "BreakIfLessThan":
                        this.BreakIfLessThan = jProp.Value.ToObject<float>();
                        break;

                    case "SkipFirst":
                        this.SkipFirst = jProp.Value.ToObject<bool>();
                        break;

                    case "PrintAtBottom":
                        this.PrintAtBottom = jProp.Value.ToObject<bool>();
                        break;
                }
            }
        }
        #endregion

        #region IStiBreakable
        /// <summary>
        /// Gets or sets a value which indicates whether the band can be broken across pages.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool CanBreak { get; set; }

        /// <summary>
        /// Breaks the band at the divide line; see StiContainer.Break.
        /// </summary>
        public override bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            return base.Break(dividedComponent, devideFactor, ref divideLine, ref haveBreaked);
        }
        #endregion

        #region IStiPrintAtBottom
        /// <summary>
        /// Gets or sets a value which indicates that the band is printed at the bottom of the page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool PrintAtBottom { get; set; }
        #endregion

        #region Page and column breaks
        /// <summary>
        /// Gets or sets a value which indicates that a new page starts before the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool NewPageBefore { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that a new page starts after the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool NewPageAfter { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that a new column starts before the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool NewColumnBefore { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that a new column starts after the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool NewColumnAfter { get; set; }

        /// <summary>
        /// Gets or sets the share of the page (in percent) below which a new page or column is started.
        /// </summary>
        [StiSerializable]
        [DefaultValue(100f)]
        [StiCategory("PageColumnBreak")]
        public virtual float BreakIfLessThan { get; set; } = 100f;

        /// <summary>
        /// Gets or sets a value which indicates that no new page or column is started for the first printing of the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("PageColumnBreak")]
        public virtual bool SkipFirst { get; set; } = true;
        #endregion

        #region Constructors
        protected StiDynamicBand() : this(RectangleD.Empty)
        {
        }

        protected StiDynamicBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
