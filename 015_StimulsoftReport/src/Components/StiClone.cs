using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the clone: a container which shows a copy of the components of another container.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiCloneDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfCloneDesigner, Stimulsoft.Report.WpfDesign")]
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiCloneWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiClone :
        StiContainer,
        IStiClone
    {
        #region IStiClone
        /// <summary>
        /// Gets or sets the container whose components the clone shows.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Reference)]
        [DefaultValue(null)]
        [Description("Gets or sets a cloned container.")]
        public virtual StiContainer Container
        {
            get
            {
                if (container == null && !string.IsNullOrEmpty(containerName) && Report != null)
                {
                    foreach (StiComponent comp in Report.GetComponents())
                    {
                        if (comp is StiContainer cont && comp.Name == containerName)
                        {
                            container = cont;
                            break;
                        }
                    }
                }
                return container;
            }
            set
            {
                container = value;
                containerName = null;
            }
        }

        private StiContainer container;

        /// <summary>
        /// The name of the cloned container read from a json object; the container is found by it once the clone is in a report.
        /// </summary>
        private string containerName;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value which indicates that the cloned container is scaled to the width of the clone.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates that the content is scaled horizontally.")]
        public virtual bool ScaleHor { get; set; }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiClone;

        public override string LocalizedName => StiLocalization.Get("Components", "StiClone");

        public override StiComponent CreateNew()
        {
            return new StiClone();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool(nameof(ScaleHor), ScaleHor);
            jObject.AddPropertyStringNullOrEmpty(nameof(Container), Container?.Name);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Container):
                        this.container = null;
                        this.containerName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(ScaleHor):
                        this.ScaleHor = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoCloneInfo info)
        {
            base.SetUndoRedoState(info);

            this.ScaleHor = info.ScaleHor;
        }
        #endregion

        #region this
        public StiClone() : this(RectangleD.Empty)
        {
        }

        public StiClone(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
