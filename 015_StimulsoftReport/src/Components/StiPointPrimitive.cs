using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the base class of the point primitives: the invisible points which hold the start and the
    /// end of a cross-line primitive in the bands of a page.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiPointPrimitiveDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfPointPrimitiveDesigner, Stimulsoft.Report.WpfDesign")]
    public abstract class StiPointPrimitive : StiPrimitive
    {
        #region Properties
        /// <summary>
        /// Gets or sets the guid of the cross-line primitive to which the point belongs.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public virtual string ReferenceToGuid { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the cross-line primitive to which the point belongs, from the page of the point.
        /// </summary>
        public virtual StiCrossLinePrimitive GetCrossLinePrimitive()
        {
            if (Page == null || string.IsNullOrEmpty(ReferenceToGuid))
                return null;

            foreach (StiComponent comp in Page.GetComponents())
            {
                var primitive = comp as StiCrossLinePrimitive;
                if (primitive != null && primitive.Guid == ReferenceToGuid)
                    return primitive;
            }
            return null;
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(ReferenceToGuid), ReferenceToGuid);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ReferenceToGuid):
                        this.ReferenceToGuid = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region this
        protected StiPointPrimitive() : this(RectangleD.Empty)
        {
        }

        protected StiPointPrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
